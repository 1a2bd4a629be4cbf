/*
 * Exposes client data over Web API under api/Cliente: an authorized list of clients and an
 * anonymous backup-status check keyed by a CNPJ string. Both actions pass the work to one
 * ClienteManager that is created on first use. Failures are translated in two stages: Entity
 * Framework validation errors are rethrown with their messages joined into the text, and any other
 * exception is rethrown as a plain Exception carrying FullMessage.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Cliente")]
    public class ClienteController : ApiController
    {
        private ClienteManager _clienteManager;
        /// <summary>
        /// Creates the manager on first read and returns that same instance for the rest of this
        /// controller object's life.
        /// </summary>
        public ClienteManager ClienteManager
        {
            get
            {
                if (_clienteManager == null)
                {
                    _clienteManager = new ClienteManager();
                }
                return _clienteManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("ObterClientes")]
        public List<ClienteVM> GetClientes()
        {
            try
            {
                return ClienteManager.ObterClientes();
            }
            catch (DbEntityValidationException ex)
            {
                // The validation catch must come before the general one. Two errors "A" and "B"
                // rebuild the message as the original text plus " Os erros de validação são: A;
                // B", keeping the same EntityValidationErrors.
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
        /// Marked AllowAnonymous, so callers need no login, and the bool comes straight from the
        /// manager for the given cnpj.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [Route("StatusBackup")]
        public bool GetStatusBackup(string cnpj)
        {
            try
            {
                return ClienteManager.ObterStatusBackup(cnpj);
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
    }
}
