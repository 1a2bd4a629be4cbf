/*
 * Builds a restore-status list for each client by joining the restore log with the client table,
 * optionally narrowing it by a numeric status code, and formatting fields for display. Two methods
 * set and read the pending new-backup request on a client's log row, matched by CNPJ. Uploaded
 * file pieces are decoded from base64 and written to a per-client "chuncks" subfolder under the
 * restore folder read from the parameters table. Each method opens and disposes its own
 * DatabaseContext, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using TechShop.Framework.Infra.DataContracts;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Models;
using MeldeRen;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    public class RestauracaoManager
    {
        /// <summary>
        /// Returns one entry per joined log row. A null tipo, or a value outside 1 to 5, leaves the
        /// list unfiltered.
        /// </summary>
        public List<RestauracaoVM> ObterRestauracoes(int? tipo = null)
        {
            using (var ctx = new DatabaseContext())
            {
                var listaAux = new List<RestauracaoVM>();

                // The join is materialised with ToList, so the status filters below run in memory,
                // not in SQL.
                var lstLog = (from l001 in ctx.L001_Log_Restauracao.AsNoTracking()
                              join c001 in ctx.C001_Clientes.AsNoTracking()
                              on l001.C001_Cliente_ID equals c001.C001_ID
                              select new
                              {
                                  c001.C001_Cnpj,
                                  c001.C001_Nome,
                                  c001.C001_Cidade,
                                  c001.C001_UF,
                                  c001.C001_Versao,
                                  c001.C001_Desativado,
                                  l001.L001_Mensagem,
                                  l001.L001_Informacao,
                                  l001.L001_Data_Hora,
                                  l001.L001_Erro,
                                  l001.L001_StackTrace,
                                  l001.L001_Data_Hora_Comunicacao,
                                  l001.L001_Solicitacao_Novo_Backup,
                                  l001.L001_Data_Solicitacao_Novo_Backup,
                                  l001.L001_Data_Ultimo_Mestre,
                                  l001.L001_Tempo_Mestre_Backup,
                                  l001.L001_Tempo_Mestre_Compressao,
                                  l001.L001_Tempo_Mestre_Upload,
                                  l001.L001_Tempo_Ultima_Restauracao,
                                  l001.L001_MD5_Ultima_Compressao
                              }).OrderBy(q => q.C001_Cnpj).ToList();

                if (tipo.HasValue)
                {
                    switch (tipo.Value)
                    {
                        // Code 1 keeps rows whose error flag is clear and whose message is exactly
                        // "OK". Code 2 keeps a row when either the flag or the message marks an
                        // error.
                        case 1:
                            lstLog = lstLog.Where(q => !q.L001_Erro && q.L001_Mensagem.Equals("OK")).ToList();
                            break;
                        case 2:
                            lstLog = lstLog.Where(q => q.L001_Erro || q.L001_Mensagem.Equals("ERRO")).ToList();
                            break;
                        case 3:
                            lstLog = lstLog.Where(q => q.L001_Mensagem.Equals("ALERTA")).ToList();
                            break;
                        // Codes 4 and 5 match case-sensitive substrings, in the information field
                        // and the message field respectively.
                        case 4:
                            lstLog = lstLog.Where(q => q.L001_Informacao != null && q.L001_Informacao.Contains("Downloading")).ToList();
                            break;
                        case 5:
                            lstLog = lstLog.Where(q => q.L001_Mensagem.Contains("Aguardando")).ToList();
                            break;
                    }
                }

                // This sort by date replaces the earlier CNPJ order. Because LINQ's OrderBy is
                // stable, rows with equal dates stay in CNPJ order.
                foreach (var item in lstLog.OrderBy(a => a.L001_Data_Hora))
                {
                    // The CNPJ is parsed as a number and then masked, so "01222333000144" becomes
                    // 1222333000144 and then "01.222.333/0001-44". The mask's zero digits restore
                    // the leading zero lost in parsing.
                    listaAux.Add(new RestauracaoVM
                    {
                        Cnpj = Convert.ToUInt64(item.C001_Cnpj).ToString(@"00\.000\.000\/0000\-00"),
                        Nome = item.C001_Nome,
                        Cidade = $"{item.C001_Cidade}/{item.C001_UF}",
                        Versao = item.C001_Versao,
                        Desativado = item.C001_Desativado,

                        Mensagem = item.L001_Mensagem,
                        Informacao = !string.IsNullOrEmpty(item.L001_Informacao) ? item.L001_Informacao : string.Empty,
                        DataHora = item.L001_Data_Hora.ToString("MM/dd/yyyy HH:mm"),
                        Erro = item.L001_Erro,
                        StackTrace = !string.IsNullOrEmpty(item.L001_StackTrace) ? item.L001_StackTrace : string.Empty,
                        DataHoraComunicacao = item.L001_Data_Hora_Comunicacao.HasValue ? item.L001_Data_Hora_Comunicacao.Value.ToString("dd/MM/yyyy HH:mm") : string.Empty,
                        Solicitacao = item.L001_Solicitacao_Novo_Backup,
                        DataSolicitacao = item.L001_Data_Solicitacao_Novo_Backup.HasValue ? item.L001_Data_Solicitacao_Novo_Backup.Value.ToString("dd/MM/yyyy HH:mm") : string.Empty,
                        DataUltimoMestre = item.L001_Data_Ultimo_Mestre.HasValue ? item.L001_Data_Ultimo_Mestre.Value.ToString("MM/dd/yyyy HH:mm") : string.Empty,
                        TempoMetreBackup = item.L001_Tempo_Mestre_Backup,
                        TempoMetreCompactacao = item.L001_Tempo_Mestre_Compressao,
                        TempoMetreUpload = item.L001_Tempo_Mestre_Upload,
                        TempoUltimaRestauracao = item.L001_Tempo_Ultima_Restauracao,
                        Sha256MetreZip = item.L001_MD5_Ultima_Compressao
                    });
                }

                return listaAux;
            }
        }

        /// <summary>
        /// Stores tipo as the pending request on the first log row found for the client and stamps
        /// it with local time. If the client has no log row, nothing is written.
        /// </summary>
        public void GravarSolicitacaoBackup(string cnpj, int tipo)
        {
            using (var ctx = new DatabaseContext())
            {
                // Only this method normalises the CNPJ. ObterSolicitacaoBackup compares its
                // argument exactly as given.
                cnpj = cnpj.RemoveIlegalChars();

                // This query is tracked, so the same context can save the change made below.
                var l001 = (from c001 in ctx.C001_Clientes
                            join l in ctx.L001_Log_Restauracao
                            on c001.C001_ID equals l.C001_Cliente_ID
                            where c001.C001_Cnpj == cnpj
                            select new { l001 = l, c001 }).FirstOrDefault()?.l001;

                if (l001 != null)
                {
                    l001.L001_Solicitacao_Novo_Backup = tipo;
                    l001.L001_Data_Solicitacao_Novo_Backup = DateTime.Now;

                    ctx.Entry(l001).State = EntityState.Modified;
                    ctx.SaveChanges();
                }
            }
        }

        public int ObterSolicitacaoBackup(string cnpj)
        {
            using (var ctx = new DatabaseContext())
            {
                // Returns the request code from the first matching log row, or 0 when no client or
                // log row matches.
                return (from l in ctx.L001_Log_Restauracao
                        join c001 in ctx.C001_Clientes
                        on l.C001_Cliente_ID equals c001.C001_ID
                        where c001.C001_Cnpj == cnpj
                        select new { l001 = l, c001 }).FirstOrDefault()?.l001.L001_Solicitacao_Novo_Backup ?? 0;
            }
        }

        /// <summary>
        /// Stores one piece of an upload. It returns false for a null piece or for a path outside
        /// the expected folders, and true once the piece is on disk, including when it was already
        /// there.
        /// </summary>
        public bool TransferenciaChuncks(FileChunck chunck)
        {
            if (chunck == null)
                return false;

            var pasta = string.Empty;
            using (var ctx = new DatabaseContext())
            {
                // Only the first parameters row supplies the base folder.
                pasta = ctx.S001_Parametros.FirstOrDefault().S001_Caminho_Restauracao;
            }

            var caminhoCompleto = $@"{pasta}\{chunck.ClientId}\chuncks";
            // The client folder must resolve inside the base folder, so a ClientId that climbs out
            // with ".." or is a rooted path is rejected.
            if (!EstaDentroDaPasta(caminhoCompleto, $@"{pasta}\"))
                return false;

            // In the same way, the piece name must resolve inside the client's chuncks folder.
            if (!EstaDentroDaPasta(System.IO.Path.Combine(caminhoCompleto, chunck.Name), caminhoCompleto))
                return false;

            if (!System.IO.Directory.Exists(caminhoCompleto))
            {
                System.IO.Directory.CreateDirectory(caminhoCompleto);
            }

            // A name containing ".txt" first deletes every file already in the folder, so pieces
            // from an earlier upload are gone before this piece is stored.
            if (chunck.Name.Contains(".txt"))
            {
                var dir = new System.IO.DirectoryInfo(caminhoCompleto);
                foreach (var file in dir.GetFiles("*.*").Select(file => $@"{dir}\{file.Name}").ToList())
                {
                    System.IO.File.Delete(file);
                }
            }

            // An existing piece is left untouched and reported as success, so resending the same
            // name never overwrites it.
            if (System.IO.File.Exists(System.IO.Path.Combine(caminhoCompleto, chunck.Name)))
                return true;
            // Convert.FromBase64String throws FormatException on invalid input, and nothing here
            // catches it.
            var data = Convert.FromBase64String(chunck.Data);

            System.IO.File.WriteAllBytes(System.IO.Path.Combine(caminhoCompleto, chunck.Name), data);
            return true;
        }

        /// <summary>
        /// True when caminho, once fully resolved, lies inside pastaBase.
        /// </summary>
        private static bool EstaDentroDaPasta(string caminho, string pastaBase)
        {
            // Trailing separators are trimmed and exactly one is added back. For example,
            // "D:\rest" becomes "D:\rest\", so "D:\restore\x" does not pass as a prefix match.
            var baseCompleta = System.IO.Path.GetFullPath(pastaBase)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            // The comparison ignores case. For example, "D:\REST\a\..\b" resolves to "D:\REST\b"
            // and passes, while "D:\rest\..\x" resolves to "D:\x" and fails.
            return System.IO.Path.GetFullPath(caminho).StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase);
        }
    }
}
