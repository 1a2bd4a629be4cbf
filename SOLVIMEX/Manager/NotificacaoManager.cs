/*
 * Reads and writes user notifications through the Entity Framework context. ObterNotificacoes
 * joins each notification to its type row to pick up the type and icon, sorts the newest first and
 * formats the date for display. SalvarNotificacao inserts one row stamped with the server's local
 * time. Each method opens and disposes its own context, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using SOLVIMEX.Models;
using MeldeRen;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    public class NotificacaoManager
    {
        public List<NotificacaoVM> ObterNotificacoes()
        {
            using (var db = new DatabaseContext())
            {
                var notificacoes = new List<NotificacaoVM>();

                // This is an inner join, so a notification whose type ID matches no S004 row is
                // left out of the list. The query runs on the database only when ToList is called
                // below.
                var select = from s003 in db.S003_Notificacoes
                             join s004 in db.S004_Tipo_Notificacao on s003.S004_Tipo_Notificacao_ID equals s004.S004_ID
                             select new
                             {
                                 Id = s003.S003_ID,
                                 Titulo = s003.S003_Titulo,
                                 Conteudo = s003.S003_Conteudo,
                                 TipoNotificacao = s004.S004_Tipo,
                                 IconeNotificacao = s004.S004_Icone,
                                 DataNotificacao = s003.S003_Data_Notificacao
                             };

                // Sorting happens on the raw date before it is formatted, which keeps true
                // chronological order. Sorting the dd/MM strings would not.
                foreach (var n in select.OrderByDescending(a => a.DataNotificacao).ToList())
                {
                    notificacoes.Add(new NotificacaoVM()
                    {
                        Id = n.Id,
                        Titulo = n.Titulo,
                        Conteudo = n.Conteudo,
                        DataNotificacao = n.DataNotificacao.ToString("dd/MM/yyyy HH:mm"),
                        IconeNotificacao = n.IconeNotificacao,
                        TipoNotificacao = n.TipoNotificacao
                    });
                }

                return notificacoes;
            }
        }

        public void SalvarNotificacao(NotificacaoVM notificacao)
        {
            using (var db = new DatabaseContext())
            {
                // TipoNotificacao is read here as the type ID. Convert.ToInt16 throws if it cannot
                // become a 16-bit integer, and then nothing is saved. DateTime.Now is server local
                // time, not UTC.
                var notificacoes = new S003_Notificacoes()
                {
                    S003_Titulo = notificacao.Titulo,
                    S004_Tipo_Notificacao_ID = Convert.ToInt16(notificacao.TipoNotificacao),
                    S003_Conteudo = notificacao.Conteudo,
                    S003_Data_Notificacao = DateTime.Now
                };

                db.S003_Notificacoes.Add(notificacoes);
                // Nothing reaches the database before SaveChanges; if it throws, the notification
                // is not stored.
                db.SaveChanges();
            }
        }
    }
}
