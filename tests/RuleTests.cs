/*
 * Calls the data classes directly or through the window to pin down how lookups treat field names
 * and what a failed query does to the grid.
 */
namespace StudentManagerSys
{
    using System.IO;
    using Xunit;

    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : WindowTest
    {
        #region Public Methods

        [Fact]
        public void CourseLookupComparesTheTextFieldsAsTextWhateverTheCaseOfTheirName()
        {
            this.Fill("课程信息", "courseno", "101", "coursename", "数据库");
            this.Click("课程信息", "添加");

            // The field name is padded and differently cased, yet the text column still matches
            // "101".
            Assert.Single(new Course().select(" CourseNo ", "101").Tables["infom"].Rows);
        }

        [Fact]
        public void ScoreSelectOfAnyOtherTypeGivesNullWithoutAMessage()
        {
            // The window only passes types "0" and "1"; "2" is expected to give null and show no
            // message.
            Assert.Empty(Dialogs.Closing(() => Assert.Null(new Score().select("2", "s1", "c1"))));
        }

        [Fact]
        public void SelectOnAnUnknownFieldGivesNullAfterItsMessage()
        {
            Assert.Equal(new[] { "查询失败！", "查询失败！", "查询失败！" }, Dialogs.Closing(() =>
            {
                // None of these fields is a column of its table: an expression, a missing name,
                // and a student column on classes.
                Assert.Null(new Student().select("studentno=studentno or 1", "x"));
                Assert.Null(new Course().select("nosuch", "x"));
                Assert.Null(new Classinfo().select("studentno", "x"));
            }));
        }

        [Fact]
        public void AFailedQueryLeavesTheGridAsItWas()
        {
            this.Fill("学生信息", "studentno", "s1");
            this.Click("学生信息", "添加");
            this.Click("学生信息", "显示全部");
            // Once the file is gone, the connection, built with FailIfMissing, cannot open, and
            // AddQuery leaves the grid on its last rows.
            File.Delete(Database.FilePath);

            Assert.Equal(new[] { "查询失败！" }, this.Click("学生信息", "显示全部"));
            Assert.Equal(new[] { "s1||0|||" }, this.Rows("学生信息"));
        }

        #endregion Public Methods
    }
}
