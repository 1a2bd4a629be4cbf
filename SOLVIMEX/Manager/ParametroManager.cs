/*
 * Loads and stores the application's operational settings, which are kept as a single row of
 * S001_Parametros. ObterParametros maps that row to a ParametroVM, decrypting the database and
 * e-mail passwords with Cripto, and returns an empty view model when no row exists.
 * SalvarParametros inserts the row when none exists and otherwise overwrites the existing one,
 * encrypting both passwords before they are stored. Each method uses its own short-lived context,
 * so a read followed by a save works on separate snapshots.
 */
using System.Linq;
using TechShop.Framework.Security;
using SOLVIMEX.Models;
using MeldeRen;
using System.Data.Entity;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    /// <summary>
    /// Manipula informações operacionais da aplicação
    /// </summary>
    public class ParametroManager
    {
        /// <summary>
        /// Recupera as informações operacionais
        /// </summary>
        public ParametroVM ObterParametros()
        {
            using (var db = new DatabaseContext())
            {
                // Only the first row is used.
                var parametros = db.S001_Parametros.FirstOrDefault();

                if (parametros != null)
                {
                    return new ParametroVM()
                    {
                        ServidorBanco = parametros.S001_Servidor_Banco,
                        BancoDados = parametros.S001_Banco_Dados,
                        UsuarioBanco = parametros.S001_Usuario_Banco,
                        SenhaBanco = Cripto.DoDecryption(parametros.S001_Senha_Banco),
                        QuantidadeDiretorio = parametros.S001_Quantidade_Diretorio,
                        PermiteDiferencial = parametros.S001_Permite_Diferencial,
                        SubstituirBanco = parametros.S001_Substituir_Banco,
                        CaminhoRestauracao = parametros.S001_Caminho_Restauracao,
                        IntervaloRestauracao = parametros.S001_Intervalo_Restauracao,
                        ProximaExecucao = parametros.S001_Proxima_Execucao,
                        HostEmail = parametros.S001_Host_Email,
                        UsuarioEmail = parametros.S001_Usuario_Email,
                        SenhaEmail = Cripto.DoDecryption(parametros.S001_Senha_Email),
                        PortaEmail = parametros.S001_Porta_Email,
                        SslEmail = parametros.S001_SSL_Email,
                        AutenticEmail = parametros.S001_Autentic_Email,
                        EmailDestinatario1 = parametros.S001_Email_Destinatario1,
                        EmailDestinatario2 = parametros.S001_Email_Destinatario2,
                        EnviarEmail = parametros.S001_Enviar_Email,
                        AzureContainer = parametros.S001_Azure_Container,
                        TipoNuvem = parametros.S001_Tipo_Nuvem,
                        QuantidadeThreads = parametros.S001_Quantidade_Threads
                    };
                }

                // With no settings row, the caller gets a ParametroVM with every property at its
                // default rather than null, so callers need no null check.
                return new ParametroVM();
            }
        }

        /// <summary>
        /// Salva/Atualiza as informações operacionais
        /// </summary>
        public void SalvarParametros(ParametroVM parametros)
        {
            using (var db = new DatabaseContext())
            {
                // The row is fetched as a tracked entity, so the assignments in the update branch
                // are seen by this context.
                var parametro = db.S001_Parametros.FirstOrDefault();

                if (parametro == null)
                {
                    // The insert fills only the listed columns. QuantidadeDiretorio,
                    // ProximaExecucao, AzureContainer and QuantidadeThreads are not copied from
                    // the view model.
                    var parametroInserir = new S001_Parametros()
                    {
                        S001_Servidor_Banco = parametros.ServidorBanco,
                        S001_Banco_Dados = parametros.BancoDados,
                        S001_Usuario_Banco = parametros.UsuarioBanco,
                        S001_Senha_Banco = Cripto.DoEncryption(parametros.SenhaBanco),
                        S001_Permite_Diferencial = parametros.PermiteDiferencial,
                        S001_Substituir_Banco = parametros.SubstituirBanco,
                        S001_Caminho_Restauracao = parametros.CaminhoRestauracao,
                        S001_Intervalo_Restauracao = parametros.IntervaloRestauracao,
                        S001_Host_Email = parametros.HostEmail,
                        S001_Usuario_Email = parametros.UsuarioEmail,
                        S001_Senha_Email = Cripto.DoEncryption(parametros.SenhaEmail),
                        S001_Porta_Email = parametros.PortaEmail,
                        S001_SSL_Email = parametros.SslEmail,
                        S001_Autentic_Email = parametros.AutenticEmail,
                        S001_Email_Destinatario1 = parametros.EmailDestinatario1,
                        S001_Email_Destinatario2 = parametros.EmailDestinatario2,
                        S001_Enviar_Email = parametros.EnviarEmail,
                        S001_Tipo_Nuvem = parametros.TipoNuvem
                    };

                    db.S001_Parametros.Add(parametroInserir);
                }
                else
                {
                    // The update branch writes the same columns as the insert branch. The columns
                    // not assigned here keep the values loaded from the row.
                    parametro.S001_Servidor_Banco = parametros.ServidorBanco;
                    parametro.S001_Banco_Dados = parametros.BancoDados;
                    parametro.S001_Usuario_Banco = parametros.UsuarioBanco;
                    // The password is encrypted again on every save, even when it has not changed.
                    parametro.S001_Senha_Banco = Cripto.DoEncryption(parametros.SenhaBanco);
                    parametro.S001_Permite_Diferencial = parametros.PermiteDiferencial;
                    parametro.S001_Substituir_Banco = parametros.SubstituirBanco;
                    parametro.S001_Caminho_Restauracao = parametros.CaminhoRestauracao;
                    parametro.S001_Intervalo_Restauracao = parametros.IntervaloRestauracao;
                    parametro.S001_Host_Email = parametros.HostEmail;
                    parametro.S001_Usuario_Email = parametros.UsuarioEmail;
                    parametro.S001_Senha_Email = Cripto.DoEncryption(parametros.SenhaEmail);
                    parametro.S001_Porta_Email = parametros.PortaEmail;
                    parametro.S001_SSL_Email = parametros.SslEmail;
                    parametro.S001_Autentic_Email = parametros.AutenticEmail;
                    parametro.S001_Email_Destinatario1 = parametros.EmailDestinatario1;
                    parametro.S001_Email_Destinatario2 = parametros.EmailDestinatario2;
                    parametro.S001_Enviar_Email = parametros.EnviarEmail;
                    parametro.S001_Tipo_Nuvem = parametros.TipoNuvem;

                    // The entity is already tracked from FirstOrDefault. Setting Modified marks
                    // every property as changed, so the UPDATE writes all columns, and the
                    // unassigned ones are written with their loaded values.
                    db.Entry(parametro).State = EntityState.Modified;
                }

                // A single SaveChanges serves both branches and runs either the INSERT or the
                // UPDATE. If it throws, the stored settings are left unchanged.
                db.SaveChanges();
            }
        }
    }
}
