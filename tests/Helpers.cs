[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace StudentManagerSys
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Mono.Data.Sqlite;

    /// <summary>
    /// Makes a fresh student.mdb beside the test exe from src/student.sql.
    /// </summary>
    internal static class Database
    {
        #region Public Properties

        public static string FilePath
        {
            get { return Path.Combine(Application.StartupPath, "student.mdb"); }
        }

        #endregion Public Properties

        #region Public Methods

        public static void Fresh()
        {
            File.Delete(FilePath);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + FilePath))
            using (SqliteCommand command = new SqliteCommand(File.ReadAllText(Path.Combine(Application.StartupPath, "student.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Closes the modal message boxes that a call shows, with a timer that ticks while the call
    /// runs, and returns their texts.
    /// </summary>
    internal static class Dialogs
    {
        #region Public Methods

        public static List<string> Closing(Action action)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Mono's message box is a Form that keeps its text in this field.
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Opens the main window on a fresh database and drives its pages as a user does.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        #region Private Fields

        private readonly MainForm form;

        #endregion Private Fields

        #region Protected Constructors

        protected WindowTest()
        {
            Database.Fresh();
            this.form = new MainForm();
            this.form.Show();
        }

        #endregion Protected Constructors

        #region Public Methods

        public void Dispose()
        {
            this.form.Dispose();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Clicks the page's button and returns the messages it showed.
        /// </summary>
        protected List<string> Click(string page, string button)
        {
            Button target = this.Page(page).Controls["buttons"].Controls.OfType<Button>().First(b => b.Text == button);
            return Dialogs.Closing(target.PerformClick);
        }

        /// <summary>
        /// Types each value into the page's box named before it: name, value, name, value...
        /// </summary>
        protected void Fill(string page, params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                this.Page(page).Controls.Find(pairs[i], true).Single().Text = pairs[i + 1];
            }
        }

        /// <summary>
        /// The page whose tab has this title, selected.
        /// </summary>
        protected TabPage Page(string title)
        {
            TabControl tabs = this.form.Controls.OfType<TabControl>().Single();
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == title);
            return tabs.SelectedTab;
        }

        /// <summary>
        /// The rows that the page's grid shows, each as its cells joined by '|'.
        /// </summary>
        protected string[] Rows(string page)
        {
            DataGridView grid = (DataGridView)this.Page(page).Controls["grid"];
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value))))
                .ToArray();
        }

        #endregion Protected Methods
    }
}
