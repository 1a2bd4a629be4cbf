/*
 * Turns a list of entities into a DataTable shaped by their mapped columns. It hands that table to
 * a SqlBulkCopy aimed at the table named in the type's Table attribute. sqlBulkCopy opens its own
 * connection from the connection string and chooses BulkMerge or BulkInsert from bIsUpdate.
 */
#region

using System;
using System.Collections;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MeldeRen.Extensions;

#endregion

namespace MeldeRen.Utils
{
    /// <summary>
    ///     Classe estatica de auxilio para gravação em massa.
    /// </summary>
    public static class SqlBulk
    {
        public static DataTable CopyToDataTable(string Name, IEnumerable objectQry, ref SqlBulkCopy blkCopy)
        {
            var myTable = new DataTable(Name);
            var pkList = new System.Collections.Generic.List<DataColumn>();

            //Construindo Coluna
            var props = objectQry
                .Cast<object>()
                .Select(item => item.GetType().GetProperties());

            // Columns come from the first item only, since both paths end in break, so every item
            // must share that item's property set. An empty list gives a table with no columns.
            foreach (var item in props)
            {
                foreach (var pi in item.Where(t => t.IsDbColumn()))
                {
                    DataColumn column;

                    // DataColumn cannot take a Nullable type, so the underlying type is read from
                    // the property's text. For example, "System.Nullable`1[System.Int32]
                    // L001_Quantidade_Total_Chuncks" splits on the brackets to "System.Int32".
                    if (pi.PropertyType.Name == "Nullable`1")
                        column = new DataColumn(pi.ColumnName(), Type.GetType(pi.ToString().Split('[', ']')[1]));
                    else
                        column = new DataColumn(pi.ColumnName(), pi.PropertyType);

                    myTable.Columns.Add(column);

                    // Only columns passing both IsDbColumnPK and IsDbColmunIdentity become part of
                    // the DataTable's PrimaryKey.
                    if (pi.IsDbColumnPK() && pi.IsDbColmunIdentity())
                        pkList.Add(column);

                    // Source and destination use the same name, so each DataTable column name must
                    // equal the database column name.
                    blkCopy.ColumnMappings.Add(pi.ColumnName(), pi.ColumnName());
                }

                if (!pkList.Any())
                    break;

                myTable.PrimaryKey = pkList.ToArray();
                break;
            }

            //Construindo Linha:
            foreach (var item in objectQry)
            {
                var values = item.GetType().GetProperties();
                var row = myTable.NewRow();

                for (var i = 0; i < values.Length; i++)
                {
                    // Null values become DBNull, which a DataRow needs for an empty cell.
                    // Properties that are not database columns are read but not stored.
                    var value = values[i].GetValue(item, null) ?? DBNull.Value;

                    if (values[i].IsDbColumn())
                        row[values[i].ColumnName()] = value;
                }

                myTable.Rows.Add(row);
            }

            return myTable;
        }

        public static void sqlBulkCopy<T>(System.Collections.Generic.IEnumerable<T> entities, string szConnectionString, bool bIsUpdate)
        {
            var t = typeof(T); //Extructure T object
            using (var conn = new SqlConnection(szConnectionString))
            {
                conn.Open();

                //Table Name
                var table = (TableAttribute) t.GetCustomAttributes(typeof(TableAttribute), false).Single();

                //Objeto de Cópia
                var blk = new SqlBulkCopy(conn)
                {
                    DestinationTableName = table.Name
                };


                var MyTable = CopyToDataTable(table.Name, entities, ref blk); //DataTable para Gravação

                // Rows are sent to the server in batches of 2000.
                blk.BatchSize = 2000; //Atualização a cada...
                blk.NotifyAfter = 50000; // 50.000 registros

                if (bIsUpdate)
                    blk.BulkMerge(MyTable);
                else
                    blk.BulkInsert(MyTable);

                conn.Close();
            }
        }
    }
}
