namespace StudentManagerSys
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: a page each for students, courses, classes and scores, whose buttons call
    /// that page's class and show the table it returns.
    /// </summary>
    internal class MainForm : Form
    {
        #region Private Fields

        private readonly Classinfo classinfo = new Classinfo();

        private readonly Course course = new Course();

        private readonly Score score = new Score();

        private readonly Student student = new Student();

        private readonly TabControl tabs = new TabControl();

        #endregion Private Fields

        #region Public Constructors

        public MainForm()
        {
            this.Text = "学生管理系统";
            this.ClientSize = new Size(860, 560);
            this.tabs.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabs);

            // Sex is a 男/女 choice: insert stores its text as it is, update writes 0 for "true",
            // so 男 goes to insert as "0" and to update as "true".
            Control[] s = this.AddPage("学生信息", new[] { "学号", "姓名", "性别", "出生日期", "籍贯", "家庭住址" },
                new[] { "studentno", "studentname", "studentsex", "studentbirth", "studentnative", "studentaddress" });
            this.AddButton(s, "添加", () => this.student.insert(s[0].Text, s[1].Text, s[2].Text == "男" ? "0" : "1", s[3].Text, s[4].Text, s[5].Text));
            this.AddButton(s, "修改", () => this.student.update(s[0].Text, s[1].Text, s[2].Text == "男" ? "true" : "false", s[3].Text, s[4].Text, s[5].Text));
            this.AddButton(s, "删除", () => this.student.delete(s[0].Text));
            this.AddLookup(s, this.student.select);
            this.AddQuery(s, "显示全部", this.student.selectAll, "infom");

            Control[] c = this.AddPage("课程信息", new[] { "课程号", "课程名", "课程类型", "开课学期", "学时", "学分" },
                new[] { "courseno", "coursename", "coursetype", "courseopenteam", "coursehours", "coursecredi" });
            this.AddButton(c, "添加", () => this.course.insert(c[0].Text, c[1].Text, c[2].Text, c[3].Text, c[4].Text, c[5].Text));
            this.AddButton(c, "修改", () => this.course.update(c[0].Text, c[1].Text, c[2].Text, c[3].Text, c[4].Text, c[5].Text));
            this.AddButton(c, "删除", () => this.course.delete(c[0].Text));
            this.AddLookup(c, this.course.select);
            this.AddQuery(c, "显示全部", this.course.selectAll, "infom");

            Control[] k = this.AddPage("班级信息", new[] { "班级号", "院系", "专业", "学制", "入学时间" },
                new[] { "classno", "classdepart", "special", "studyyears", "entertime" });
            this.AddButton(k, "添加", () => this.classinfo.insert(k[0].Text, k[1].Text, k[2].Text, k[3].Text, k[4].Text));
            this.AddButton(k, "修改", () => this.classinfo.update(k[0].Text, k[1].Text, k[2].Text, k[3].Text, k[4].Text));
            this.AddButton(k, "删除", () => this.classinfo.delete(k[0].Text));
            this.AddLookup(k, this.classinfo.select);
            this.AddQuery(k, "显示全部", this.classinfo.selectAll, "infom");

            Control[] r = this.AddPage("成绩信息", new[] { "学号", "课程号", "成绩" }, new[] { "studentno", "courseno", "coursescore" });
            this.AddButton(r, "添加", () => this.score.insert(r[0].Text, r[1].Text, r[2].Text));
            this.AddButton(r, "修改", () => this.score.update(r[0].Text, r[1].Text, r[2].Text));
            this.AddButton(r, "删除", () => this.score.delete(r[0].Text, r[1].Text));
            this.AddQuery(r, "查询", () => this.score.select("1", r[0].Text, r[1].Text), "infom");
            this.AddQuery(r, "成绩总表", () => this.score.select("0", r[0].Text, r[1].Text), "allinfom");
            this.AddQuery(r, "显示全部", this.score.selectAll, "infom");
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Adds a button to the page's row that runs action.
        /// </summary>
        private void AddButton(Control[] fields, string text, Action action)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) => action();
            fields[0].Parent.Controls["buttons"].Controls.Add(button);
        }

        /// <summary>
        /// Adds 查询 with a ComboBox of the page's column names for the field and a TextBox for
        /// the value.
        /// </summary>
        private void AddLookup(Control[] fields, Func<string, string, DataSet> select)
        {
            ComboBox field = new ComboBox { Name = "field", DropDownStyle = ComboBoxStyle.DropDownList, Width = 130 };
            field.Items.AddRange(fields.Select(f => f.Name).ToArray());
            field.SelectedIndex = 0;
            TextBox value = new TextBox { Name = "value", Width = 150 };
            fields[0].Parent.Controls["buttons"].Controls.AddRange(new Control[] { field, value });
            this.AddQuery(fields, "查询", () => select(field.Text, value.Text), "infom");
        }

        /// <summary>
        /// Adds a page with one labelled box per column, a row for the buttons and a grid, and
        /// returns the boxes in column order.
        /// </summary>
        private Control[] AddPage(string title, string[] labels, string[] columns)
        {
            TabPage page = new TabPage(title) { Padding = new Padding(12, 110, 12, 12) };
            this.tabs.TabPages.Add(page);
            Control[] fields = new Control[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                Point at = new Point(12 + i % 3 * 280, 12 + i / 3 * 30);
                page.Controls.Add(new Label { Text = labels[i], Location = new Point(at.X, at.Y + 4), AutoSize = true });
                fields[i] = columns[i] == "studentsex"
                    ? new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Items = { "男", "女" }, SelectedIndex = 0 }
                    : (Control)new TextBox();
                fields[i].Name = columns[i];
                fields[i].SetBounds(at.X + 75, at.Y, 180, 23);
                page.Controls.Add(fields[i]);
            }
            page.Controls.Add(new FlowLayoutPanel { Name = "buttons", Location = new Point(8, 72), Size = new Size(836, 34) });
            page.Controls.Add(new DataGridView
            {
                Name = "grid",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
            });
            return fields;
        }

        /// <summary>
        /// Adds a button that shows the named table of the DataSet that query returns. A null
        /// DataSet, after the class's own message, leaves the grid as it was.
        /// </summary>
        private void AddQuery(Control[] fields, string text, Func<DataSet> query, string table)
        {
            this.AddButton(fields, text, () =>
            {
                DataSet ds = query();
                if (ds != null)
                {
                    ((DataGridView)fields[0].Parent.Controls["grid"]).DataSource = ds.Tables[table];
                }
            });
        }

        #endregion Private Methods
    }
}
