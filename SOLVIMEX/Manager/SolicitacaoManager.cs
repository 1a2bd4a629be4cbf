/*
 * Lists and deletes clients' backup requests from L004_Solicitacoes_Download.
 * ObterListaBackupUpload joins requests to clients and turns each row into a display-ready
 * BackupUploadVM. ExcluirSolicitacao removes one request and, in the same save, clears that
 * client's pending new-backup fields in L001_Log_Restauracao. Each method uses its own short-lived
 * DatabaseContext.
 */
using System.Collections.Generic;
using System.Linq;
using SOLVIMEX.Models;
using MeldeRen;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    public class SolicitacaoManager
    {
        public List<BackupUploadVM> ObterListaBackupUpload()
        {
            using (var c = new DatabaseContext())
            {
                List<BackupUploadVM> listagem = new List<BackupUploadVM>();
                
                // This is an inner join, so a request whose C001_Cliente_ID has no client row is
                // left out. Rows are sorted by CNPJ, then by name.
                var listaBackupUpload = from c001 in c.C001_Clientes
                                        join l004 in c.L004_Solicitacoes_Download
                                        on c001.C001_ID equals l004.C001_Cliente_ID
                                        orderby c001.C001_Cnpj, c001.C001_Nome
                                        select new
                                        {
                                            Id = l004.L004_ID,
                                            ClienteCNPJ = c001.C001_Cnpj,
                                            ClienteNome = c001.C001_Nome,
                                            DataHora = l004.L001_Data_Hora,
                                            Tipo = l004.L004_Tipo,
                                            Informacao = l004.L004_Informacao,
                                            Erro = l004.L004_StackTrace
                                        };

                // ToList runs the query first, so the formatting below happens in memory rather
                // than in the database query.
                foreach (var item in listaBackupUpload.ToList())
                {
                    listagem.Add(new BackupUploadVM
                    {
                        Id = item.Id,
                        ClienteCNPJ = System.Convert.ToUInt64(item.ClienteCNPJ).ToString(@"00\.000\.000\/0000\-00"),
                        ClienteNome = item.ClienteNome,
                        Informacao = !string.IsNullOrEmpty(item.Informacao) ? item.Informacao : string.Empty,
                        DataHora = item.DataHora.ToString("dd/MM/yyyy HH:mm"),
                        Erro = item.Erro,
                        Tipo = item.Tipo == 1 ? "Mestre" : "Diferencial"
                    });
                }

                return listagem;
            }
        }

        public void ExcluirSolicitacao(int solicitacaoId)
        {
            using (var c = new DatabaseContext())
            {
                // If no request has this id, the method does nothing.
                L004_Solicitacoes_Download solicitacao = c.L004_Solicitacoes_Download.FirstOrDefault(l => l.L004_ID == solicitacaoId);

                if (solicitacao != null)
                {
                    // Only the first log row found for the client is cleared, and only if one
                    // exists.
                    L001_Log_Restauracao logRestauracao = c.L001_Log_Restauracao.FirstOrDefault(l => l.C001_Cliente_ID == solicitacao.C001_Cliente_ID);
                    if (logRestauracao != null)
                    {
                        logRestauracao.L001_Solicitacao_Novo_Backup = null;
                        logRestauracao.L001_Data_Solicitacao_Novo_Backup = null;

                        c.Entry(logRestauracao).State = System.Data.Entity.EntityState.Modified;
                    }

                    c.Entry(solicitacao).State = System.Data.Entity.EntityState.Deleted;

                    // A single SaveChanges applies the log update and the deletion together.
                    c.SaveChanges();
                }
            }
        }
    }
}
