// Замена поставщика SQL Server Compact (System.Data.SqlServerCe) поверх SQLite (Mono.Data.Sqlite).
// Только те члены, которые вызывает программа; файл DataBase.sdf здесь — база SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// соединение с базой; "Data Source=путь" (обратная косая черта — разделитель папок)
    /// </summary>
    public class SqlCeConnection
    {
        internal SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            // Everything after the first '=' is taken as the file path, so a connection string
            // with any keyword besides Data Source is not parsed the way SQL CE parses it.
            string path = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim();
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            // как SQL CE: файла нет — ошибка, а не новая пустая база
            connection = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
        }

        public void Open()
        {
            connection.Open();
            // SQL CE сбрасывает данные на диск в фоне: вставки не ждут синхронизации
            using (SqliteCommand c = new SqliteCommand("PRAGMA synchronous = OFF; PRAGMA journal_mode = MEMORY;", connection))
                c.ExecuteNonQuery();
        }

        public void Close()
        {
            connection.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }
    }

    public class SqlCeParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }

        public SqlCeParameter() { }

        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }
    }

    public class SqlCeParameterCollection : List<SqlCeParameter>
    {
        public SqlCeParameter AddWithValue(string name, object value)
        {
            SqlCeParameter p = new SqlCeParameter(name, value);
            Add(p);
            return p;
        }
    }

    public class SqlCeCommand
    {
        public string CommandText { get; set; }
        public SqlCeConnection Connection { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        internal SqliteCommand Prepare()
        {
            SqliteCommand c = new SqliteCommand(CommandText, Connection.connection);
            foreach (SqlCeParameter p in Parameters)
                c.Parameters.AddWithValue(p.ParameterName, p.Value);
            return c;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = Prepare())
                return c.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// заполнение таблицы по тексту команды на момент Fill; типы столбцов — как у SQL CE
    /// </summary>
    public class SqlCeDataAdapter
    {
        private readonly SqlCeCommand command;

        public SqlCeDataAdapter(SqlCeCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable table)
        {
            // The library's adapter opens a closed connection for Fill and closes it again
            // afterwards; here the connection must already be open, or the SQLite command fails.
            using (SqliteCommand c = command.Prepare())
            using (SqliteDataReader reader = c.ExecuteReader())
            {
                Type[] types = new Type[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    types[i] = ClrType(reader.GetDataTypeName(i));
                    // Columns are always added, so filling a table that already has these columns
                    // throws DuplicateNameException, whereas the library's adapter maps rows onto
                    // the existing columns by name.
                    table.Columns.Add(reader.GetName(i), types[i]);
                }
                int n = 0;
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        object v = reader.GetValue(i);
                        values[i] = v is DBNull || types[i] == typeof(object) ? v : Convert.ChangeType(v, types[i]);
                    }
                    table.Rows.Add(values);
                    n++;
                }
                return n;
            }
        }

        // объявленный тип столбца -> тип .NET, который дает SQL CE
        private static Type ClrType(string declared)
        {
            string t = (declared ?? "").ToLowerInvariant();
            int k = t.IndexOf('(');
            if (k >= 0) t = t.Substring(0, k);
            switch (t.Trim())
            {
                case "int": case "integer": return typeof(int);
                case "bigint": return typeof(long);
                case "real": return typeof(float);
                case "float": return typeof(double);
                case "datetime": return typeof(DateTime);
                case "nvarchar": case "ntext": return typeof(string);
                default: return typeof(object);
            }
        }
    }
}
