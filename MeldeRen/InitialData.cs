/*
 * Seeds the fixed lookup rows and the first administrator account through a DatabaseContext. The
 * profile and notification-type methods upsert rows whose keys come from enum values, so rerunning
 * them updates names instead of adding copies. The user method inserts the administrator only when
 * no user with that login and e-mail exists. The administrator points at the Administrador profile
 * through a required foreign key, so InsertU002Data must run before InsertU001Data. All three
 * methods print entity validation errors to the console and rethrow every failure as a plain
 * Exception built from FullMessage.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Migrations;
using System.Linq;
using TechShop.Framework.Infra.Extensions;
using TechShop.Framework.Security;
using MeldeRen.POCO;
using MeldeRen.POCO.Enum;

#endregion

namespace MeldeRen
{
    /// <summary>
    /// Holds no state; each method takes the context and calls SaveChanges itself, so each call
    /// commits on its own.
    /// </summary>
    public static class InitialData
    {
        /// <summary>
        ///     Insere informações do Perfil no banco de dados
        /// </summary>
        /// <param name="context"></param>
        public static void InsertU002Data(DatabaseContext context)
        {
            try
            {
                // Keys are taken from U002_Perfil_Usuario_ENUM, so code comparing U002_Perfil_ID
                // against that enum matches these rows. A new profile needs both an enum member
                // and an entry here.
                var U002 = new List<U002_Perfil_Usuario>
                {
                    new U002_Perfil_Usuario
                    {
                        U002_ID = (int)U002_Perfil_Usuario_ENUM.Administrador,
                        U002_Nome = "Administrador"
                    },
                    new U002_Perfil_Usuario
                    {
                        U002_ID = (int)U002_Perfil_Usuario_ENUM.Gerente,
                        U002_Nome = "Gerente"
                    },
                    new U002_Perfil_Usuario
                    {
                        U002_ID = (int)U002_Perfil_Usuario_ENUM.Supervisor,
                        U002_Nome = "Supervisor"
                    },
                    new U002_Perfil_Usuario
                    {
                        U002_ID = (int)U002_Perfil_Usuario_ENUM.Suporte,
                        U002_Nome = "Suporte"
                    }
                };

                // AddOrUpdate without an identifier expression matches on the primary key. An
                // existing U002_ID gets its name overwritten; a missing one is inserted.
                foreach (var u002 in U002)
                    context.U002_Perfil_Usuario.AddOrUpdate(u002);
                context.SaveChanges();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // SaveChanges raises DbEntityValidationException when the attribute checks fail.
                // Each failing entity and property is written out before the rethrow, because the
                // new exception keeps only the FullMessage text.
                foreach (var eve in e.EntityValidationErrors)
                {
                    Console.WriteLine(@"Entity of type ""{0}"" in state ""{1}"" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                        Console.WriteLine(@"- Property: ""{0}"", Error: ""{1}""", ve.PropertyName, ve.ErrorMessage);
                }

                throw new Exception(e.FullMessage());
            }
            catch (Exception e)
            {
                throw new Exception(e.FullMessage());
            }
        }

        /// <summary>
        ///     Insere informações do Tipo de Notificação no banco de dados
        /// </summary>
        /// <param name="context"></param>
        public static void InsertS004Data(DatabaseContext context)
        {
            try
            {
                // Uses the same upsert-by-key scheme as the profiles, with the four keys taken
                // from S004_Tipo_Notificacao_ENUM.
                var S004 = new List<S004_Tipo_Notificacao>
                {
                    new S004_Tipo_Notificacao {S004_ID = (int)S004_Tipo_Notificacao_ENUM.Dica, S004_Tipo = "info", S004_Icone = "fa fa-graduation-cap"},
                    new S004_Tipo_Notificacao
                        {S004_ID = (int)S004_Tipo_Notificacao_ENUM.Alerta, S004_Tipo = "warning", S004_Icone = "fa fa-exclamation-triangle"},
                    new S004_Tipo_Notificacao {S004_ID = (int)S004_Tipo_Notificacao_ENUM.Erro, S004_Tipo = "danger", S004_Icone = "fa fa-bomb"},
                    new S004_Tipo_Notificacao {S004_ID = (int)S004_Tipo_Notificacao_ENUM.Novidade, S004_Tipo = "success", S004_Icone = "fa fa-save"}
                };

                foreach (var s004 in S004)
                    context.S004_Tipo_Notificacao.AddOrUpdate(s004);
                context.SaveChanges();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                foreach (var eve in e.EntityValidationErrors)
                {
                    Console.WriteLine(@"Entity of type ""{0}"" in state ""{1}"" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                        Console.WriteLine(@"- Property: ""{0}"", Error: ""{1}""", ve.PropertyName, ve.ErrorMessage);
                }

                throw new Exception(e.FullMessage());
            }
            catch (Exception e)
            {
                throw new Exception(e.FullMessage());
            }
        }

        /// <summary>
        ///     Insere informações do Usuario Administrador no banco de dados, com a senha da
        ///     configuração SenhaAdministrador (appSettings) ou, sem ela, a senha padrão.
        /// </summary>
        /// <param name="context"></param>
        public static void InsertU001Data(DatabaseContext context)
        {
            try
            {
                // The password is stored after Cripto.DoEncryption. The plain value comes from the
                // SenhaAdministrador appSetting or, when that key is absent, from the built-in
                // default.
                var insert = new U001_Usuarios
                {
                    U001_Nome = "Administrador",
                    U001_Usuario = "Administrador",
                    U001_Senha = Cripto.DoEncryption(ConfigurationManager.AppSettings["SenhaAdministrador"] ?? "<ADMIN_PASSWORD>"),
                    U001_Email = "admin@company.example",
                    U001_Data_Cadastro = DateTime.Now,
                    U001_Desativado = false,
                    U002_Perfil_ID = (int)U002_Perfil_Usuario_ENUM.Administrador
                };
                // A row counts as existing only when both login and e-mail match. When one is
                // found nothing is updated, so changing the SenhaAdministrador setting later does
                // not reset the stored password.
                var param =
                    context.U001_Usuarios.FirstOrDefault(u => u.U001_Usuario == insert.U001_Usuario && u.U001_Email == insert.U001_Email);

                if (param == null)
                {
                    context.U001_Usuarios.Add(insert);
                    context.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                foreach (var eve in e.EntityValidationErrors)
                {
                    Console.WriteLine(@"Entity of type ""{0}"" in state ""{1}"" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                        Console.WriteLine(@"- Property: ""{0}"", Error: ""{1}""", ve.PropertyName, ve.ErrorMessage);
                }

                throw new Exception(e.FullMessage());
            }
            catch (Exception e)
            {
                throw new Exception(e.FullMessage());
            }
        }
    }
}
