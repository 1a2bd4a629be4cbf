/*
 * Reads and saves the ParametroVM settings object under api/Parametro, and both actions require
 * Authorize. A ParametroManager created on first use does the work. Reading rethrows failures,
 * while saving converts every outcome into a ServiceResponse, so the client always receives a body
 * with Success, Data and Message.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Parametro")]
    public class ParametroController : ApiController
    {
        private ParametroManager _parametroManager;
        public ParametroManager ParametroManager
        {
            get
            {
                // Lazy creation means nothing is built until an action first reads this property.
                if (_parametroManager == null)
                {
                    _parametroManager = new ParametroManager();
                }
                return _parametroManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("ObterParametros")]
        public ParametroVM GetParametros()
        {
            try
            {
                return ParametroManager.ObterParametros();
            }
            catch (DbEntityValidationException ex)
            {
                // Order matters: the specific validation catch comes first so its errors get
                // appended to the message, and the general catch then wraps anything else with
                // FullMessage.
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

        [Authorize]
        [HttpPost]
        [Route("SalvarParametros")]
        public HttpResponseMessage Post(ParametroVM parametros)
        {
            try
            {
                // An exception from the save skips the success response below and lands in one of
                // the catch blocks.
                ParametroManager.SalvarParametros(parametros);

                ServiceResponse svr = new ServiceResponse() { Success = true, Data = DateTime.Now, Message = "Os dados foram salvos com sucesso" };

                return Request.CreateResponse(HttpStatusCode.OK, svr);

            }
            catch (DbEntityValidationException ex)
            {
                // Each validation error appends "Propriedade/Campo: <name> Erro: <message>". The
                // "; " separator is added only once Message is non-null, so one error yields no
                // separator and three errors yield two.
                ServiceResponse svr = new ServiceResponse();
                foreach (var eve in ex.EntityValidationErrors)
                {
                    foreach (var ve in eve.ValidationErrors)
                    {
                        svr.Success = false;
                        svr.Data = DateTime.Now;
                        svr.Message += (svr.Message == null ? "" : "; ") + "Propriedade/Campo: " + ve.PropertyName + " Erro: " + ve.ErrorMessage;
                    }
                }
                return Request.CreateResponse(HttpStatusCode.BadRequest, svr);
            }
            catch (Exception ex)
            {
                // Generic failures also return 400, so clients must read Success rather than rely
                // on a 5xx status.
                var sr = new ServiceResponse()
                {
                    Success = false,
                    Data = DateTime.Now,
                    Message = "StackTrace: " + ex.FullMessage(),
                };

                return Request.CreateResponse(HttpStatusCode.BadRequest, sr);
            }
        }

    }
}
