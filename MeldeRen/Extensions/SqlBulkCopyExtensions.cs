/*
 * Writes a DataTable built by SqlBulk.CopyToDataTable to its destination table (SQL Server only).
 * BulkInsert copies every row. BulkMerge copies the rows into a temporary table on the same
 * connection, updates the destination rows whose primary key (DataTable.PrimaryKey) is already
 * there and inserts the others. Values travel only through the bulk copy; the SQL text holds table
 * and column names alone.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace MeldeRen.Extensions
{
    public static class SqlBulkCopyExtensions
    {
        public static void BulkInsert(this SqlBulkCopy bulkCopy, DataTable table)
        {
            bulkCopy.WriteToServer(table);
        }

        public static void BulkMerge(this SqlBulkCopy bulkCopy, DataTable table)
        {
            if (table.PrimaryKey.Length == 0)
            {
                bulkCopy.BulkInsert(table);
                return;
            }

            // SqlBulkCopy keeps its connection private; the merge runs on that same connection.
            var connection = (SqlConnection)typeof(SqlBulkCopy)
                .GetField("_connection", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(bulkCopy);

            var destino = Nome(bulkCopy.DestinationTableName);
            var temporaria = "[#BulkMerge_" + table.TableName.Replace("]", "").Replace(".", "_") + "]";
            var mapeamentos = bulkCopy.ColumnMappings.Cast<SqlBulkCopyColumnMapping>().ToList();
            var colunas = mapeamentos.Select(m => Nome(m.DestinationColumn)).ToList();
            var chaves = table.PrimaryKey.Select(c => Nome(mapeamentos.First(m => m.SourceColumn == c.ColumnName).DestinationColumn)).ToList();
            var demais = colunas.Except(chaves).ToList();
            var juncao = string.Join(" AND ", chaves.Select(c => "d." + c + " = s." + c));
            var lista = string.Join(", ", colunas);

            Executar(connection, "SELECT TOP 0 " + lista + " INTO " + temporaria + " FROM " + destino
                                 + " UNION ALL SELECT TOP 0 " + lista + " FROM " + destino);
            try
            {
                using (var copia = new SqlBulkCopy(connection) { DestinationTableName = temporaria, BatchSize = bulkCopy.BatchSize })
                {
                    foreach (var mapping in mapeamentos)
                        copia.ColumnMappings.Add(mapping.SourceColumn, mapping.DestinationColumn);
                    copia.WriteToServer(table);
                }

                if (demais.Any())
                    Executar(connection, "UPDATE d SET " + string.Join(", ", demais.Select(c => "d." + c + " = s." + c))
                                         + " FROM " + destino + " d INNER JOIN " + temporaria + " s ON " + juncao);

                Executar(connection, "INSERT INTO " + destino + " (" + lista + ") SELECT " + string.Join(", ", colunas.Select(c => "s." + c))
                                     + " FROM " + temporaria + " s WHERE NOT EXISTS (SELECT 1 FROM " + destino + " d WHERE " + juncao + ")");
            }
            finally
            {
                Executar(connection, "DROP TABLE " + temporaria);
            }
        }

        private static string Nome(string nome)
        {
            return "[" + nome.Trim('[', ']').Replace("]", "]]") + "]";
        }

        private static void Executar(SqlConnection connection, string sql)
        {
            using (var command = new SqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
