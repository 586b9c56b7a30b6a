/*
 * Builds a command on the given connection, gives it the supplied SQL text and attaches each
 * supplied parameter to it.
 */
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.Common;

namespace Keeper_2._0
{
    class DB
    {
        public static void SQLInsert(SqlCeConnection connection, string sqlCommand, SqlCeParameter[] parameters)
        {
            SqlCeCommand cmd = connection.CreateCommand();
            cmd.CommandText = sqlCommand;
            
            // A null array throws here; an empty array leaves the command with no parameters.
            foreach (SqlCeParameter p in parameters)
            {
                cmd.Parameters.Add(p);
            }
        }

    }
}
