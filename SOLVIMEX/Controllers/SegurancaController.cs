/*
 * Reports the current user under api/Seguranca. One action returns the authenticated name from the
 * OWIN authentication manager, and the other looks up user data through a lazily created
 * UsuarioManager.
 */
using Microsoft.Owin.Security;
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using System.Web.Http;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Seguranca")]
    public class SegurancaController : ApiController
    {
        private UsuarioManager _usuarioManager;
        public UsuarioManager UsuarioManager
        {
            get
            {
                if (_usuarioManager == null)
                {
                    _usuarioManager = new UsuarioManager();
                }
                return _usuarioManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("UsuarioLogado")]
        public string Get()
        {
            // The name comes from the OWIN context of HttpContext.Current, so this depends on
            // running inside a System.Web request.
            return Authentication.User.Identity.Name;
        }

        /// <summary>
        /// The user to look up comes from the usuario query value, not from the authenticated
        /// identity that Get returns.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("DadosUsuarioLogado")]
        public UsuarioVM GetUsuarioLogado(string usuario)
        {
            try
            {
                return UsuarioManager.ObterDadosUsuario(usuario);
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = from x in ex.EntityValidationErrors
                                    from y in x.ValidationErrors
                                    select y.ErrorMessage;
                var fullErrorMessage = String.Join("; ", errorMessages);
                throw new DbEntityValidationException(ex.Message + " Os erros de validação são: " + fullErrorMessage, ex.EntityValidationErrors);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro: {0}", ex.FullMessage()));
            }
        }

        /// <summary>
        /// Resolved on every read rather than cached, because it belongs to the current request.
        /// </summary>
        private IAuthenticationManager Authentication
        {
            get { return HttpContext.Current.GetOwinContext().Authentication; }
        }
    }
}
