/*
 * Reads and writes the course table of student.mdb, following the same pattern as the other table
 * classes: one shared connection and command per instance, positional parameters refilled on every
 * call, and failures shown in a message box and swallowed. Searching differs: select whitelists
 * the column, and for columns other than the first three it sends a search value that parses as a
 * number as a double. A value that does not parse is sent as text.
 */
namespace StudentManagerSys
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Windows.Forms;

    internal class Course
    {
        #region Private Fields

        /// <summary>
        /// These are the only columns select accepts. The first three are always searched as text,
        /// and the rest are searched numerically when the value parses.
        /// </summary>
        private static readonly string[] ColumnNames = { "courseno", "coursename", "coursetype", "courseopenteam", "coursehours", "coursecredi" };

        #endregion Private Fields

        #region Public Fields

        public OleDbCommand cmd;

        public OleDbConnection conn;

        public string strCon;

        #endregion Public Fields

        #region Public Constructors

        public Course()
        {
            this.strCon = " Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source =" + Application.StartupPath + "\\student.mdb";

            this.conn = new OleDbConnection(this.strCon);

            this.cmd = new OleDbCommand();
        }

        #endregion Public Constructors

        #region Public Methods

        public void delete(string courseno)
        {
            // The course is matched by courseno alone, bound positionally to the single ?. Success
            // shows even when no row had that number, because the row count is not checked.
            this.cmd.CommandText = "delete * from course where courseno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@courseno", courseno);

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

        public void insert(string courseno, string coursename, string coursetype, string courseopenteam, string coursehours, string coursecredi)
        {
            // The six values fill the table's columns in their defined order, so the parameter
            // order must follow the table layout.
            this.cmd.CommandText = "insert into course values(?,?,?,?,?,?)";
            this.cmd.Parameters.Clear();
            this.AddParameter("@courseno", courseno);
            this.AddParameter("@coursename", coursename);
            this.AddParameter("@coursetype", coursetype);
            this.AddParameter("@courseopenteam", courseopenteam);
            this.AddParameter("@coursehours", coursehours);
            this.AddParameter("@coursecredi", coursecredi);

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

        public DataSet select(string selectype, string item)
        {
            try
            {
                this.cmd.Parameters.Clear();

                // ColumnName returns the canonical spelling, which is why the exact comparisons
                // below work. An unknown name throws into the catch, and the method returns null
                // after the failure message.
                string column = ColumnName(selectype);

                // Text columns always receive the search value as a string.
                if (column == "courseno" || column == "coursename" || column == "coursetype")
                {
                    this.cmd.CommandText = "select * from course where " + column + "=?";
                    this.AddParameter("@item", item);
                }
                else
                {
                    // The SQL is the same as in the text branch. Only the type of the parameter
                    // differs.
                    this.cmd.CommandText = "select * from course where " + column + "=?";

                    double number;
                    // For example, coursehours with item "48" sends the double 48. Item "abc"
                    // fails to parse and is sent as the string "abc". A null item also fails and
                    // goes through AddParameter as an empty string. Parsing follows the current
                    // culture.
                    if (double.TryParse(item, out number))
                    {
                        // This is added directly, because AddParameter only accepts strings.
                        this.cmd.Parameters.AddWithValue("@item", number);
                    }
                    else
                    {
                        this.AddParameter("@item", item);
                    }
                }

                this.cmd.Connection = this.conn;

                OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself, so no Open precedes it. The rows
                // land in a table named infom.
                da.Fill(ds, "infom");

                this.conn.Close();

                return ds;
            }
            catch
            {
                // The catch also covers the ArgumentException from ColumnName, so a bad column
                // name shows the same message as a database error.
                this.conn.Close();

                MessageBox.Show("查询失败！");
            }
            return null;
        }

        public DataSet selectAll()
        {
            try
            {
                this.cmd.CommandText = "select * from course ";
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

        public void update(string courseno, string coursename, string coursetype, string courseopenteam, string coursehours, string coursecredi)
        {
            // courseno goes last to match the where clause's ?. The five new values precede it in
            // the order of the set list.
            this.cmd.CommandText = " update course set coursename=?, coursetype=?, courseopenteam=?, coursehours=?, coursecredi=? where courseno=?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@coursename", coursename);
            this.AddParameter("@coursetype", coursetype);
            this.AddParameter("@courseopenteam", courseopenteam);
            this.AddParameter("@coursehours", coursehours);
            this.AddParameter("@coursecredi", coursecredi);
            this.AddParameter("@courseno", courseno);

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
            // A null argument is sent as an empty string.
            this.cmd.Parameters.AddWithValue(name, value ?? string.Empty);
        }

        private static string ColumnName(string name)
        {
            // For example, "CourseHours " is trimmed and matches coursehours. An empty or null
            // name throws.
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
