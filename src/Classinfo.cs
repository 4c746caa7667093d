/*
 * Reads and writes the classinfo table of the Access database student.mdb in the application's
 * startup folder, for a Windows Forms caller. Each instance owns one connection and one command.
 * Every method overwrites the command's text, clears and refills its positional parameters, points
 * it at the connection, runs it and closes the connection. Errors are caught, reported in a
 * message box and swallowed, so write methods give the caller no signal and the read methods
 * return null.
 */
namespace StudentManagerSys
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Windows.Forms;

    internal class Classinfo
    {
        #region Private Fields

        /// <summary>
        /// These are the column names that select may splice into its SQL text. ColumnName matches
        /// against this list case-insensitively and returns the spelling stored here.
        /// </summary>
        private static readonly string[] ColumnNames = { "classno", "classdepart", "special", "studyyears", "entertime" };

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// Every method shares this command, so calls on one instance must not overlap. Each call
        /// replaces the command's text and parameters before it runs.
        /// </summary>
        public OleDbCommand cmd;

        public OleDbConnection conn;

        public string strCon;

        #endregion Public Fields

        #region Public Constructors

        public Classinfo()
        {
            this.strCon = " Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source =" + Application.StartupPath + "\\student.mdb";

            this.conn = new OleDbConnection(this.strCon);

            this.cmd = new OleDbCommand();
        }

        #endregion Public Constructors

        #region Public Methods

        public void delete(string classno)
        {
            // OLE DB binds ? placeholders by position, not by their @ names. Success is shown
            // whenever the statement runs, because the affected-row count is not checked, so a
            // classno that matches nothing still reports success.
            this.cmd.CommandText = "delete * from classinfo where classno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@classno", classno);

            this.cmd.Connection = this.conn;

            try
            {
                this.conn.Open();
                this.cmd.ExecuteNonQuery();

                MessageBox.Show("删除成功！");
                this.conn.Close();
            }
            catch
            {
                // If Open itself threw, closing a connection that is already closed does nothing,
                // so this Close is harmless either way.
                this.conn.Close();
                MessageBox.Show("删除失败！");
            }
        }

        public void insert(string classno, string classdepart, string special, string studyyears, string entertime)
        {
            // With no column list, the five values fill the table's columns in their defined
            // order, so the parameters must be added in that same order.
            this.cmd.CommandText = "insert into classinfo values(?,?,?,?,?)";
            this.cmd.Parameters.Clear();
            this.AddParameter("@classno", classno);
            this.AddParameter("@classdepart", classdepart);
            this.AddParameter("@special", special);
            this.AddParameter("@studyyears", studyyears);
            this.AddParameter("@entertime", entertime);

            this.cmd.Connection = this.conn;

            try
            {
                this.conn.Open();

                this.cmd.ExecuteNonQuery();
                MessageBox.Show("添加成功");

                this.conn.Close();
            }
            catch
            {
                this.conn.Close();

                MessageBox.Show("添加失败！");
            }
        }

        public DataSet select(String selectype, String item)
        {
            try
            {
                // Only the column name is spliced into the SQL, and the search value travels as a
                // parameter. An unknown selectype makes ColumnName throw, which lands in the catch
                // below and returns null.
                this.cmd.CommandText = "select * from classinfo where " + ColumnName(selectype) + "=?";
                this.cmd.Parameters.Clear();
                this.AddParameter("@item", item);

                this.cmd.Connection = this.conn;

                OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again, which is why there
                // is no Open call here. The result table is named infom.
                da.Fill(ds, "infom");

                this.conn.Close();

                return ds;
            }
            catch
            {
                this.conn.Close();

                MessageBox.Show("查询失败！");
            }
            return null;
        }

        public DataSet selectAll()
        {
            try
            {
                this.cmd.CommandText = "select * from classinfo ";
                this.cmd.Parameters.Clear();

                this.cmd.Connection = this.conn;

                OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                DataSet ds = new DataSet();
                da.Fill(ds, "infom");

                this.conn.Close();

                return ds;
            }
            catch
            {
                this.conn.Close();
                MessageBox.Show("查询失败！");
            }
            return null;
        }

        public void update(string classno, string classdepart, string special, string studyyears, string entertime)
        {
            // Parameters follow the ? order: the four new values first, then classno for the where
            // clause.
            this.cmd.CommandText = " update classinfo set classdepart=?, special=?, studyyears=?, entertime=? where classno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@classdepart", classdepart);
            this.AddParameter("@special", special);
            this.AddParameter("@studyyears", studyyears);
            this.AddParameter("@entertime", entertime);
            this.AddParameter("@classno", classno);

            this.cmd.Connection = this.conn;

            try
            {
                this.conn.Open();

                this.cmd.ExecuteNonQuery();
                MessageBox.Show("修改成功！");

                this.conn.Close();
            }
            catch
            {
                this.conn.Close();

                MessageBox.Show("修改失败！");
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void AddParameter(string name, string value)
        {
            // A null argument is sent as an empty string rather than as null.
            this.cmd.Parameters.AddWithValue(name, value ?? string.Empty);
        }

        private static string ColumnName(string name)
        {
            // For example, " ClassDepart " is trimmed and matches classdepart. A null name becomes
            // an empty string, matches nothing and throws.
            string wanted = (name ?? string.Empty).Trim();
            string column = ColumnNames.FirstOrDefault(c => string.Equals(c, wanted, StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                throw new ArgumentException("未知的查询字段", "name");
            }
            return column;
        }

        #endregion Private Methods
    }
}
