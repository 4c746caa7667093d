/*
 * Reads and writes the score table of student.mdb, where a row is identified by the pair studentno
 * and courseno. Each instance shares one connection and command, and every call resets the
 * command's text and positional parameters before running. select joins student, score and course
 * to show names beside scores, either for every row or for one student and course pair, depending
 * on a type code. Failures are reported in a message box and swallowed, and reads then return
 * null.
 */
namespace StudentManagerSys
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Windows.Forms;

    internal class Score
    {
        #region Public Fields

        public OleDbCommand cmd;

        public OleDbConnection conn;

        public string strCon;

        #endregion Public Fields

        #region Public Constructors

        public Score()
        {
            this.strCon = " Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source =" + Application.StartupPath + "\\student.mdb";

            this.conn = new OleDbConnection(this.strCon);

            this.cmd = new OleDbCommand();
        }

        #endregion Public Constructors

        #region Public Methods

        public void delete(string studentno, string courseno)
        {
            // Both keys are needed to pick one score row. The parameters must be added in the same
            // order as the placeholders: studentno, then courseno.
            this.cmd.CommandText = "delete * from score where studentno = ? AND courseno = ?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@studentno", studentno);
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

        public void insert(string studentno, string courseno, string coursescore)
        {
            // The explicit column list means only these three columns are filled, in this order,
            // whatever the table's full layout is.
            this.cmd.CommandText = "insert into score(studentno,courseno,coursescore) values(?,?,?)";
            this.cmd.Parameters.Clear();
            this.AddParameter("@studentno", studentno);
            this.AddParameter("@courseno", courseno);
            this.AddParameter("@coursescore", coursescore);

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

        public DataSet select(string type, string studentno, string courseno)
        {
            try
            {
                // Type "0" ignores studentno and courseno and returns every score joined with its
                // student and course names. The rows go into a table named allinfom.
                if (type == "0")
                {
                    String strcmd = "SELECT student.studentno, studentname, course.courseno, coursename, coursescore";
                    strcmd = strcmd + " FROM student, score, course";
                    // The joins are written as where conditions over a three-table from list, so a
                    // score row without a matching student or course is left out.
                    strcmd = strcmd + " WHERE (student.studentno = score.studentno) AND (course.courseno = score.courseno)";

                    this.cmd.CommandText = strcmd;
                    this.cmd.Parameters.Clear();
                    this.cmd.Connection = this.conn;

                    OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                    DataSet ds = new DataSet();
                    da.Fill(ds, "allinfom");

                    this.conn.Close();

                    return ds;
                }
                else if (type == "1")
                {
                    // Type "1" narrows the same join to one student and one course and fills a
                    // table named infom. The parameters bind in the order studentno, then
                    // courseno.
                    String strcmd = "SELECT student.studentno, studentname, course.courseno, coursename, coursescore";
                    strcmd = strcmd + " FROM student, score, course";
                    strcmd = strcmd + " where student.studentno = ? And score.courseno = ?";
                    strcmd = strcmd + " AND(student.studentno = score.studentno) AND (course.courseno = score.courseno)";

                    this.cmd.CommandText = strcmd;
                    this.cmd.Parameters.Clear();
                    this.AddParameter("@studentno", studentno);
                    this.AddParameter("@courseno", courseno);

                    this.cmd.Connection = this.conn;

                    OleDbDataAdapter da = new OleDbDataAdapter(this.cmd);

                    DataSet ds = new DataSet();
                    da.Fill(ds, "infom");

                    this.conn.Close();

                    return ds;
                }
            }
            catch
            {
                this.conn.Close();

                MessageBox.Show("查询失败！");
            }
            // This is reached after a failure, and also when type is neither "0" nor "1". In that
            // case no query runs and no message appears.
            return null;
        }

        public DataSet selectAll()
        {
            try
            {
                // This returns the raw score rows, without the student and course names that
                // select adds.
                this.cmd.CommandText = "select * from score";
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

        public void update(string studentno, string courseno, string coursescore)
        {
            // The placeholders bind in the order coursescore, studentno, courseno, which is the
            // order of the AddParameter calls below.
            this.cmd.CommandText = " update score set coursescore=? where studentno=? AND courseno = ?";
            this.cmd.Parameters.Clear();
            this.AddParameter("@coursescore", coursescore);
            this.AddParameter("@studentno", studentno);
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

        #endregion Private Methods
    }
}
