/*
 * Checks an operator's login and reads their profile id. Each call opens and disposes its own
 * DatabaseContext, so nothing is kept between calls.
 */
using System.Linq;
using TechShop.Framework.Security;
using MeldeRen;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    public class SegurancaManager
    {
        public bool VerificarAcesso(string usuario, string senha)
        {
            using (var c = new DatabaseContext())
            {
                // The match is done on encrypted text, so U001_Senha must hold the
                // Cripto.DoEncryption form of the password for a login to succeed.
                string senhaEncrypt = Cripto.DoEncryption(senha);

                U001_Usuarios user = c.U001_Usuarios.FirstOrDefault(u => u.U001_Usuario == usuario && u.U001_Senha == senhaEncrypt);

                return user != null;
            }
        }

        public int PerfilUsuarioId(string usuario)
        {
            using (var c = new DatabaseContext())
            {
                U001_Usuarios user = c.U001_Usuarios.FirstOrDefault(u => u.U001_Usuario == usuario);

                if (user != null)
                {
                    return user.U002_Perfil_ID;
                }

                // Returned when no user has that login, so a caller cannot tell a missing user
                // from a profile id of 0.
                return 0;
            }
        }

    }
}
