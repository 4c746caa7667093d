// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): Mono has no OleDb and there is
// no Jet engine here. Only the System.Data.OleDb members that the data classes call, handing on to
// SQLite through Mono.Data.Sqlite; student.mdb is an SQLite file made from src/student.sql.
namespace System.Data.OleDb
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Mono.Data.Sqlite;

    /// <summary>
    /// Opens the file named by Data Source, with its backslashes turned into '/'. Like Jet, it
    /// fails on a file that is not there.
    /// </summary>
    public class OleDbConnection
    {
        #region Internal Fields

        internal readonly SqliteConnection Inner;

        #endregion Internal Fields

        #region Public Constructors

        public OleDbConnection(string connectionString)
        {
            string source = connectionString.Split(';')
                .Select(part => part.Split(new[] { '=' }, 2))
                .First(pair => string.Equals(pair[0].Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))[1];
            this.Inner = new SqliteConnection("Data Source=" + source.Trim().Replace('\\', '/') + ";FailIfMissing=True");
        }

        #endregion Public Constructors

        #region Public Methods

        public void Close()
        {
            this.Inner.Close();
        }

        public void Open()
        {
            this.Inner.Open();
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Keeps the text and the parameters, and runs them on SQLite when asked.
    /// </summary>
    public class OleDbCommand
    {
        #region Public Properties

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        #endregion Public Properties

        #region Public Methods

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = this.ToSqlite())
            {
                return command.ExecuteNonQuery();
            }
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Turns Jet's "delete * from" into "delete from" and binds the values by position, as Jet
        /// does, their names left unused.
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            string text = Regex.Replace(this.CommandText, @"^\s*delete\s+\*\s+from\b", "delete from", RegexOptions.IgnoreCase);
            SqliteCommand command = new SqliteCommand(text, this.Connection.Inner);
            foreach (object value in this.Parameters.Values)
            {
                command.Parameters.Add(new SqliteParameter { Value = value });
            }
            return command;
        }

        #endregion Internal Methods
    }

    /// <summary>
    /// The values of a command in the order they were added.
    /// </summary>
    public class OleDbParameterCollection
    {
        #region Internal Fields

        internal readonly List<object> Values = new List<object>();

        #endregion Internal Fields

        #region Public Methods

        public void AddWithValue(string parameterName, object value)
        {
            this.Values.Add(value);
        }

        public void Clear()
        {
            this.Values.Clear();
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Fills a table of a DataSet from a select command, opening and closing its connection.
    /// </summary>
    public class OleDbDataAdapter
    {
        #region Private Fields

        private readonly OleDbCommand selectCommand;

        #endregion Private Fields

        #region Public Constructors

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        #endregion Public Constructors

        #region Public Methods

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (SqliteCommand command = this.selectCommand.ToSqlite())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                return adapter.Fill(dataSet, srcTable);
            }
        }

        #endregion Public Methods
    }
}
