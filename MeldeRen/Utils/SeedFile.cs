/*
 * Loads a table's rows from a JSON file in App_Data named after the entity type. SqlBulk writes
 * them only when the file's version is newer than the one recorded in L003_Log_Tabela. The log row
 * is then updated and saved through the context, so the recorded version advances only after the
 * bulk copy has run on its own connection.
 */
#region

using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using MeldeRen.POCO;

#endregion

namespace MeldeRen.Utils
{
    /// <summary>
    ///     Classe estatica de carregamento dos arquivos de Seed contendo informações para serem gravadas no banco.
    /// </summary>
    public static class SeedFile
    {
        /// <summary>
        ///     Função que realiza a gravação das informações em massa.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context">Context do Banco De Dados</param>
        /// <param name="bIsTableRelationship">Diz se existe relacionamento na tabela ou não</param>
        public static void SeedBulk<T>(DatabaseContext context, bool bIsTableRelationship) where T : class
        {
            try
            {
                var t = typeof(T); //Extructure T object

                //Se o Arquivo existir...
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "App_Data\\" + typeof(T).Name + ".json"))
                {
                    //Importando Elementos
                    var objDeserealizado = Deserializer.DeserializerJsonFile<T>(
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "App_Data\\" + typeof(T).Name + ".json"));

                    // The log is looked up by the Table name given inside the JSON, not by the
                    // type name. A missing entry means version 0, so any file with version 1 or
                    // more is loaded.
                    var log = context.L003_Log_Tabela.FirstOrDefault(l => l.L003_Tabela_Atualizada.Equals(objDeserealizado.Table));
                    var nVersionAnterior = 0;

                    if (log == null)
                        log = new L003_Log_Tabela();
                    else
                        nVersionAnterior = Convert.ToInt16(log.L003_Versao_Atualizada);


                    // Versions are compared as Int16 numbers, so a file version "10" beats a
                    // logged "9". An equal version skips the import.
                    if (Convert.ToInt16(objDeserealizado.Version) > nVersionAnterior && objDeserealizado.Table != null)
                    {
                        //Table Name
                        var table = (TableAttribute) t.GetCustomAttributes(typeof(TableAttribute), false).Single();


                        // For tables flagged as related, all existing rows are deleted first, so
                        // the count below is 0 and the data is inserted. Otherwise a non-empty
                        // table makes SqlBulk merge instead of insert.
                        if (bIsTableRelationship)
                            context.Database.ExecuteSqlCommand("DELETE FROM [" + table.Name + "]");

                        var nQuantidade = context.Database.SqlQuery<int>("SELECT COUNT(*) FROM [" + table.Name + "]").ToList();
                        SqlBulk.sqlBulkCopy(objDeserealizado.Data, context.Database.Connection.ConnectionString,
                            nQuantidade[0] > 0);

                        log.L003_Data_Hora = objDeserealizado.Publish;
                        log.L003_Tabela_Atualizada = objDeserealizado.Table;
                        // The previous version is kept so the log shows which version each load
                        // replaced.
                        log.L003_Versao_Anterior = nVersionAnterior.ToString();
                        log.L003_Versao_Atualizada = objDeserealizado.Version;
                        log.L003_Mensagem = "Atualizado com Sucesso";

                        // Matched on L003_ID: a log read above is updated in place, and a newly
                        // created one is added.
                        context.L003_Log_Tabela.AddOrUpdate(l => l.L003_ID, log);
                    }
                }
                else
                {
                    var log = new L003_Log_Tabela();
                    var objDeserealizado = Deserializer.DeserializerJsonFile<T>(
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "App_Data\\" + typeof(T).Name + ".json"));
                    if (objDeserealizado.Table != null)
                    {
                        log.L003_Data_Hora = DateTime.Now;
                        log.L003_Tabela_Atualizada = objDeserealizado.Table;
                        log.L003_Versao_Anterior = "INEXISTENTE";
                        log.L003_Versao_Atualizada = "INEXISTENTE";
                        log.L003_Mensagem = "ARQUIVO INEXISTENTE";

                        context.L003_Log_Tabela.AddOrUpdate(l => l.L003_ID, log);
                    }
                }

                context.SaveChanges();
            }
            catch (Exception e)
            {
                // The new exception carries only the original message, prefixed with "Erro:".
                throw new Exception("Erro:" + e.Message);
            }
        }
    }
}
