// STAND-IN for System.Data.OleDb with Visual FoxPro's OLE DB provider (VFPOLEDB), which exists
// only on Windows; Mono's OleDb throws "not implemented". It is compiled into the program (its
// types win over the framework's: CS0436 is silenced in the csproj) and holds only the members
// JalsaVan calls. The work is handed to PostgreSQL through Npgsql:
// - the server, user and password come from the environment setting JALSAVAN_DB (an Npgsql
//   connection string; by default the PostgreSQL of this machine that run.sh sets up);
// - the last folder name of "Data Source" picks the schema (DATA2223\ZGM2223 -> zgm2223); a
//   folder with no schema of its name, such as the main folder, reads the firm master in public;
// - the given VFP SQL runs as written: backquotes are stripped and each ? marker becomes a
//   parameter bound by position. The VFP functions it uses are created by stubs/sql/vfp.sql.
using System.Collections.Generic;
using System.Text;
using Npgsql;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        /// <summary>Opens a PostgreSQL connection whose search path is the data folder's schema.</summary>
        internal NpgsqlConnection OpenServer()
        {
            string server = Environment.GetEnvironmentVariable("JALSAVAN_DB");
            if (string.IsNullOrWhiteSpace(server))
                server = "Host=localhost;Username=jalsavan;Password=jalsavan;Database=jalsavan";
            string folder = "";
            foreach (string part in ConnectionString.Split(';'))
                if (part.Trim().StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                    folder = part.Substring(part.IndexOf('=') + 1).Trim().TrimEnd('\\', '/');
            string schema = folder.Substring(folder.LastIndexOfAny(new[] { '\\', '/' }) + 1).ToLowerInvariant();

            NpgsqlConnection connection = new NpgsqlConnection(server);
            connection.Open();
            using (NpgsqlCommand setPath = new NpgsqlCommand("SELECT set_config('search_path', COALESCE((SELECT nspname FROM pg_namespace WHERE nspname = @schema), 'public') || ', public', false)", connection))
            {
                setPath.Parameters.AddWithValue("schema", schema);
                setPath.ExecuteNonQuery();
            }
            return connection;
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>The PostgreSQL command: backquotes stripped, ? markers outside quotes made @p1, @p2, ...</summary>
        internal NpgsqlCommand ToServerCommand(NpgsqlConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            bool inText = false;
            int marker = 0;
            foreach (char c in CommandText)
            {
                if (c == '\'')
                    inText = !inText;
                if (c == '`' && !inText)
                    continue;
                if (c == '?' && !inText)
                    sql.Append("@p").Append(++marker);
                else
                    sql.Append(c);
            }
            NpgsqlCommand command = new NpgsqlCommand(sql.ToString(), connection);
            for (int i = 0; i < Parameters.Values.Count; i++)
                command.Parameters.AddWithValue("p" + (i + 1), Parameters.Values[i] ?? DBNull.Value);
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (NpgsqlConnection connection = Connection.OpenServer())
            using (NpgsqlCommand command = ToServerCommand(connection))
                return command.ExecuteNonQuery();
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>OLE DB binds by position: the name is not used.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand _selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (NpgsqlConnection connection = _selectCommand.Connection.OpenServer())
            using (NpgsqlCommand command = _selectCommand.ToServerCommand(connection))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                return adapter.Fill(dataTable);
        }

        public void Dispose()
        {
        }
    }
}
