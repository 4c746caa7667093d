/*
 * Drives each page of the main window through WindowTest by filling boxes by column name, clicking
 * buttons and reading back the dialog texts and grid rows. Fill only changes the boxes it names,
 * so each test relies on values left from the step before: a second record copies the first one's
 * other fields, and update or delete go to whatever number is still in the box. Each test builds a
 * new WindowTest, which makes a fresh database, so the rows it sees are only those it adds itself.
 */
namespace StudentManagerSys
{
    using System.Linq;
    using Xunit;

    /// <summary>
    /// Each job of the main window, done through its pages as a user does.
    /// </summary>
    public class JobTests : WindowTest
    {
        #region Public Methods

        [Fact]
        public void StartShowsFourPagesAndAddsAStudentThatLookupFinds()
        {
            // The tab order follows the order of the constructor's AddPage calls: students,
            // courses, classes, scores.
            Assert.Equal(new[] { "学生信息", "课程信息", "班级信息", "成绩信息" },
                this.Page("学生信息").Parent.Controls.Cast<System.Windows.Forms.TabPage>().Select(p => p.Text));

            // studentsex is left at its default 男, which insert stores as "0", hence the 0 in the
            // expected row.
            this.Fill("学生信息", "studentno", "s1", "studentname", "张三", "studentbirth", "2000-01-02", "studentnative", "北京", "studentaddress", "海淀");
            Assert.Equal(new[] { "添加成功" }, this.Click("学生信息", "添加"));
            // field is the lookup ComboBox, and setting its Text picks the matching column item,
            // so the lookup runs select("studentno", "s1").
            this.Fill("学生信息", "field", "studentno", "value", "s1");
            this.Click("学生信息", "查询");

            Assert.Equal(new[] { "s1|张三|0|2000-01-02|北京|海淀" }, this.Rows("学生信息"));
        }

        [Fact]
        public void StudentRecordsAddChangeAndDeleteByNumber()
        {
            this.Fill("学生信息", "studentno", "s1", "studentname", "张三", "studentsex", "男");
            this.Click("学生信息", "添加");
            this.Fill("学生信息", "studentno", "s2", "studentname", "李四", "studentsex", "女");
            this.Click("学生信息", "添加");
            // The boxes still hold s2, so this third add repeats an existing number and is
            // expected to fail.
            Assert.Equal(new[] { "添加失败！" }, this.Click("学生信息", "添加"));

            // studentno is untouched and still s2, so the change goes to s2, and 男 reaches update
            // as "true", which reads back as 0.
            this.Fill("学生信息", "studentname", "王五", "studentsex", "男");
            Assert.Equal(new[] { "修改成功！" }, this.Click("学生信息", "修改"));
            this.Fill("学生信息", "studentno", "s1");
            Assert.Equal(new[] { "删除成功！" }, this.Click("学生信息", "删除"));
            this.Click("学生信息", "显示全部");

            // Boxes never filled for s2 come back as empty cells.
            Assert.Equal(new[] { "s2|王五|0|||" }, this.Rows("学生信息"));

            this.Fill("学生信息", "studentno", "s2", "studentsex", "女");
            this.Click("学生信息", "修改");
            // The page's 女 update is followed by a direct call with "True", capitalised, and the
            // row is expected back at 0, the same as for "true".
            Dialogs.Closing(() => new Student().update("s2", "王五", "True", "", "", ""));
            this.Click("学生信息", "显示全部");
            Assert.Equal(new[] { "s2|王五|0|||" }, this.Rows("学生信息"));
        }

        [Fact]
        public void StudentLookupComparesTheChosenFieldAsText()
        {
            this.Fill("学生信息", "studentno", "s1", "studentname", "张三");
            this.Click("学生信息", "添加");
            this.Fill("学生信息", "studentno", "s2", "studentname", "李四", "studentsex", "女");
            this.Click("学生信息", "添加");

            // 女 was inserted as "1", so a lookup on studentsex "1" picks only s2.
            this.Fill("学生信息", "field", "studentsex", "value", "1");
            this.Click("学生信息", "查询");
            Assert.Equal(new[] { "s2|李四|1|||" }, this.Rows("学生信息"));
        }

        [Fact]
        public void CourseRecordsAddChangeAndDeleteByNumber()
        {
            this.Fill("课程信息", "courseno", "c1", "coursename", "数据库", "coursetype", "必修", "courseopenteam", "1", "coursehours", "48", "coursecredi", "3");
            this.Click("课程信息", "添加");
            // c2 takes its other four boxes unchanged from c1.
            this.Fill("课程信息", "courseno", "c2", "coursename", "英语");
            this.Click("课程信息", "添加");
            Assert.Equal(new[] { "添加失败！" }, this.Click("课程信息", "添加"));

            // courseno still holds c2, so the change goes to c2, and 4.5 is expected back as
            // written.
            this.Fill("课程信息", "coursehours", "64", "coursecredi", "4.5");
            Assert.Equal(new[] { "修改成功！" }, this.Click("课程信息", "修改"));
            this.Fill("课程信息", "courseno", "c1");
            Assert.Equal(new[] { "删除成功！" }, this.Click("课程信息", "删除"));
            this.Click("课程信息", "显示全部");

            Assert.Equal(new[] { "c2|英语|必修|1|64|4.5" }, this.Rows("课程信息"));
        }

        [Fact]
        public void CourseLookupFindsHoursTypedAsANumber()
        {
            this.Fill("课程信息", "courseno", "c1", "coursename", "数据库", "coursetype", "必修", "courseopenteam", "1", "coursehours", "48", "coursecredi", "3");
            this.Click("课程信息", "添加");
            // c2 shares c1's type, term and credit, so the lookup on 48 must tell the two apart by
            // hours.
            this.Fill("课程信息", "courseno", "c2", "coursename", "英语", "coursehours", "32");
            this.Click("课程信息", "添加");

            this.Fill("课程信息", "field", "coursehours", "value", "48");
            this.Click("课程信息", "查询");
            Assert.Equal(new[] { "c1|数据库|必修|1|48|3" }, this.Rows("课程信息"));
        }

        [Fact]
        public void ClassRecordsAddChangeAndDeleteByNumber()
        {
            this.Fill("班级信息", "classno", "k1", "classdepart", "计算机系", "special", "软件工程", "studyyears", "4", "entertime", "2020-09-01");
            this.Click("班级信息", "添加");
            // k2 copies every other box from k1.
            this.Fill("班级信息", "classno", "k2");
            this.Click("班级信息", "添加");
            Assert.Equal(new[] { "添加失败！" }, this.Click("班级信息", "添加"));

            this.Fill("班级信息", "special", "网络工程", "studyyears", "3");
            Assert.Equal(new[] { "修改成功！" }, this.Click("班级信息", "修改"));
            this.Fill("班级信息", "classno", "k1");
            Assert.Equal(new[] { "删除成功！" }, this.Click("班级信息", "删除"));
            this.Click("班级信息", "显示全部");

            Assert.Equal(new[] { "k2|计算机系|网络工程|3|2020-09-01" }, this.Rows("班级信息"));
        }

        [Fact]
        public void ClassLookupFindsStudyYearsTypedAsText()
        {
            // special is never filled, which gives the empty third cell in the expected row.
            this.Fill("班级信息", "classno", "k1", "classdepart", "计算机系", "studyyears", "4", "entertime", "2020-09-01");
            this.Click("班级信息", "添加");
            this.Fill("班级信息", "classno", "k2", "studyyears", "3");
            this.Click("班级信息", "添加");

            this.Fill("班级信息", "field", "studyyears", "value", "4");
            this.Click("班级信息", "查询");
            Assert.Equal(new[] { "k1|计算机系||4|2020-09-01" }, this.Rows("班级信息"));
        }

        [Fact]
        public void ScoreRecordsAddChangeAndDeleteByThePair()
        {
            this.Fill("成绩信息", "studentno", "s1", "courseno", "c1", "coursescore", "90");
            this.Click("成绩信息", "添加");
            // studentno stays s1, so this adds the pair s1/c2, and the repeat below fails on that
            // same pair.
            this.Fill("成绩信息", "courseno", "c2", "coursescore", "80");
            this.Click("成绩信息", "添加");
            Assert.Equal(new[] { "添加失败！" }, this.Click("成绩信息", "添加"));

            this.Fill("成绩信息", "courseno", "c1", "coursescore", "95");
            Assert.Equal(new[] { "修改成功！" }, this.Click("成绩信息", "修改"));
            // Delete passes both boxes, so only s1/c2 goes and s1/c1 stays.
            this.Fill("成绩信息", "courseno", "c2");
            Assert.Equal(new[] { "删除成功！" }, this.Click("成绩信息", "删除"));
            this.Click("成绩信息", "显示全部");

            Assert.Equal(new[] { "s1|c1|95" }, this.Rows("成绩信息"));
        }

        [Fact]
        public void ScoreLookupJoinsTheNamesAndTheSummaryLeavesOutAScoreWithoutItsStudent()
        {
            this.Fill("学生信息", "studentno", "s1", "studentname", "张三");
            this.Click("学生信息", "添加");
            this.Fill("课程信息", "courseno", "c1", "coursename", "数据库");
            this.Click("课程信息", "添加");
            // s9 has no student record, while s1 and c1 have both been added.
            this.Fill("成绩信息", "studentno", "s9", "courseno", "c1", "coursescore", "70");
            this.Click("成绩信息", "添加");
            this.Fill("成绩信息", "studentno", "s1", "coursescore", "90");
            this.Click("成绩信息", "添加");

            // 查询 passes type "1" with the boxes' current s1 and c1, and its grid adds the student
            // and course names.
            this.Click("成绩信息", "查询");
            Assert.Equal(new[] { "s1|张三|c1|数据库|90" }, this.Rows("成绩信息"));
            this.Click("成绩信息", "显示全部");
            // 显示全部 still lists the score for s9, which 成绩总表 below leaves out.
            Assert.Equal(2, this.Rows("成绩信息").Length);
            this.Click("成绩信息", "成绩总表");
            Assert.Equal(new[] { "s1|张三|c1|数据库|90" }, this.Rows("成绩信息"));
        }

        #endregion Public Methods
    }
}
