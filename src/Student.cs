/*
 * Reads and writes the student table of student.mdb for a Windows Forms caller. One connection and
 * one command per instance are reused by every method, which rewrites the SQL and its positional
 * parameters on each call. select accepts only whitelisted column names before splicing one into
 * its SQL. update writes the sex column as a literal 0 or 1 rather than as a parameter. Errors are
 * caught, shown in a message box and swallowed, and reads then return null.
 */
namespace StudentManagerSys
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Windows.Forms;

    internal class Student
    {
        #region Private Fields

        /// <summary>
        /// These are the only column names select will splice into SQL. A match ignores case and
        /// surrounding spaces.
        /// </summary>
        private static readonly string[] ColumnNames = { "studentno", "studentname", "studentsex", "studentbirth", "studentnative", "studentaddress" };

        #endregion Private Fields

        #region Public Fields

        public OleDbCommand cmd;

        public OleDbConnection conn;

        public string strCon;

        #endregion Public Fields

        #region Public Constructors

        public Student()
        {
            this.strCon = " Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source =" + Application.StartupPath + "\\student.mdb";

            this.conn = new OleDbConnection(this.strCon);

            this.cmd = new OleDbCommand();
        }

        #endregion Public Constructors

        #region Public Methods

        public void delete(string studentno)
        {
            // The student is matched by studentno bound positionally. Success shows whenever the
            // statement runs, even if no row matched, because the row count is not checked.
            this.cmd.CommandText = "delete * from student where studentno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@studentno", studentno);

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
                this.conn.Close();

                MessageBox.Show("删除失败！");
            }
        }

        public void insert(string studentno, string studentname, string studentsex, string studentbirth, string studentnative, string studentaddress)
        {
            // With no column list, the six values fill the table's columns in their defined order,
            // so the AddParameter calls must keep that order.
            this.cmd.CommandText = "insert into student values(?,?,?,?,?,?)";
            this.cmd.Parameters.Clear();
            this.AddParameter("@studentno", studentno);
            this.AddParameter("@studentname", studentname);
            this.AddParameter("@studentsex", studentsex);
            this.AddParameter("@studentbirth", studentbirth);
            this.AddParameter("@studentnative", studentnative);
            this.AddParameter("@studentaddress", studentaddress);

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
                // An unknown selectype makes ColumnName throw before any query runs. The catch
                // then shows the failure message and the method returns null.
                this.cmd.CommandText = "select * from student where " + ColumnName(selectype) + "=?";
                this.cmd.Parameters.Clear();
                this.AddParameter("@item", item);

                this.cmd.Connection = this.conn;

                OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself. The rows land in a table named
                // infom.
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
                this.cmd.CommandText = "select * from student ";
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

        public void update(string studentno, string studentname, string studentsex, string studentbirth, string studentnative, string studentaddress)
        {
            // In update, studentsex is written as a literal number, not a parameter. The text
            // "true", in any case, gives 0, and anything else, including null, gives 1.
            int sex = 0;

            if (string.Equals(studentsex, "true", StringComparison.OrdinalIgnoreCase)) { sex = 0; } else { sex = 1; }

            // Because an int is spliced into the text, only 0 or 1 can appear here. The statement
            // is left with five ? placeholders, not six.
            this.cmd.CommandText = " update student set studentname=?, studentsex=" + sex +
                                     ", studentbirth=?, studentnative=?, studentaddress=? where studentno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@studentname", studentname);
            this.AddParameter("@studentbirth", studentbirth);
            this.AddParameter("@studentnative", studentnative);
            this.AddParameter("@studentaddress", studentaddress);
            // studentno goes last to fill the where clause's ?. No parameter is added for
            // studentsex.
            this.AddParameter("@studentno", studentno);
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
                // If Open failed, the connection is already closed, and this Close does nothing.
                this.conn.Close();

                MessageBox.Show("修改失败！");
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void AddParameter(string name, string value)
        {
            // A null argument is sent as an empty string.
            this.cmd.Parameters.AddWithValue(name, value ?? string.Empty);
        }

        private static string ColumnName(string name)
        {
            // For example, " StudentName" is trimmed and matches studentname. A null name becomes
            // empty, matches nothing and throws.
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
