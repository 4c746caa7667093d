namespace StudentManagerSys
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        #region Private Methods

        /// <summary>
        /// The program's entry point: runs the main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        #endregion Private Methods
    }
}
