/*
 * Exposes user records over HTTP so that authenticated callers can fetch one user by id, list all
 * users, save a user and delete a user by id. Each action hands its work to a UsuarioManager,
 * which the controller creates on first use and then reuses. The two read actions return the
 * manager's result directly and rethrow failures with richer messages. The save and delete actions
 * wrap the outcome in a ServiceResponse and answer 200 on success or 400 on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Usuario")]
    public class UsuarioController : ApiController
    {

        private UsuarioManager _usuarioManager;
        public UsuarioManager UsuarioManager
        {
            get
            {

                // The manager is built only on the first read, so later reads on the same
                // controller instance reuse it.
                if (_usuarioManager == null)
                {
                    _usuarioManager = new UsuarioManager();
                }

                return _usuarioManager;
            }
        }

        [Authorize]
        [Route("UsuarioPorId")]
        [HttpGet]
        public UsuarioVM GetUsuarioPorId(Int32 usuarioId)
        {
            try
            {
                return UsuarioManager.ObterUsuarioPorId(usuarioId);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {

                // Flattens the validation errors of every failing entity into one sequence of
                // messages. For example, two entities with one error each give two messages.
                var errorMessages = dbex.EntityValidationErrors
                     .SelectMany(x => x.ValidationErrors)
                     .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                // With messages "A" and "B", the result is the original message followed by " Os
                // erros de validação são: A; B".
                var exceptionMessage = string.Concat(dbex.Message, " Os erros de validação são: ", fullErrorMessage);

                // The same EntityValidationErrors are passed on, so callers still get the
                // structured errors. The catch below does not handle this exception, because
                // sibling catch clauses of one try never catch each other's throws.
                throw new System.Data.Entity.Validation.DbEntityValidationException(exceptionMessage, dbex.EntityValidationErrors);
            }
            catch (Exception ex)
            {
                // Any other failure becomes a plain Exception whose message is "Erro: " followed
                // by the FullMessage text. The original exception type is not kept.
                throw new Exception(string.Format("Erro: {0}", ex.FullMessage()));
            }
        }

        [Authorize]
        [Route("ListaUsuarios")]
        [HttpGet]
        public List<UsuarioVM> GetListaUsuarios()
        {
            try
            {
                return UsuarioManager.ObterListaUsuarios();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {

                // Uses the same flattening and rethrow as GetUsuarioPorId, applied to the list
                // query.
                var errorMessages = dbex.EntityValidationErrors
                     .SelectMany(x => x.ValidationErrors)
                     .Select(x => x.ErrorMessage);

                var fullErrorMessage = string.Join("; ", errorMessages);

                var exceptionMessage = string.Concat(dbex.Message, " Os erros de validação são: ", fullErrorMessage);

                throw new System.Data.Entity.Validation.DbEntityValidationException(exceptionMessage, dbex.EntityValidationErrors);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro: {0}", ex.FullMessage()));
            }
        }

        [Authorize]
        [Route("SalvarUsuario")]
        [HttpPost]
        public HttpResponseMessage Post(UsuarioVM usuario)
        {
            try
            {

                UsuarioManager.SalvarUsuario(usuario);

                // Data carries the server's local time of the reply, not user data.
                ServiceResponse srObj = new ServiceResponse();

                srObj.Success = true;
                srObj.Data = DateTime.Now;
                srObj.Message = "Os dados foram salvos com sucesso";

                return Request.CreateResponse(HttpStatusCode.OK, srObj);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                ServiceResponse srObj = new ServiceResponse();

                // Appends each validation error to Message. The first is added with no separator
                // while Message is null, and later ones follow "; ". If the exception holds no
                // validation errors, the loop body never runs and srObj keeps its initial values.
                foreach (var dbError in dbex.EntityValidationErrors)
                {
                    foreach (var validationError in dbError.ValidationErrors)
                    {
                        srObj.Success = false;
                        srObj.Data = DateTime.Now;
                        srObj.Message += (srObj.Message == null ? "" : "; ") + string.Format("Propriedade/Campo: {0} Erro: {1}", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures are reported as a 400 response with the ServiceResponse body
                // instead of being thrown.
                return Request.CreateResponse(HttpStatusCode.BadRequest, srObj);
            }
            catch (Exception ex)
            {

                ServiceResponse srObj = new ServiceResponse();

                srObj.Success = false;
                srObj.Data = DateTime.Now;
                // Any other failure also answers 400, with "StackTrace: " followed by the
                // FullMessage text.
                srObj.Message = string.Concat("StackTrace: ", ex.FullMessage());

                return Request.CreateResponse(HttpStatusCode.BadRequest, srObj);
            }
        }


        [Authorize]
        [Route("ExcluirUsuario")]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 usuarioId)
        {
            try
            {
                UsuarioManager.ExcluirUsuario(usuarioId);

                ServiceResponse srObj = new ServiceResponse();

                srObj.Success = true;
                srObj.Data = DateTime.Now;
                // The message echoes the id, so id 7 gives "Usuário 7 excluído com sucesso.".
                srObj.Message = string.Format("Usuário {0} excluído com sucesso.", usuarioId);

                return Request.CreateResponse(HttpStatusCode.OK, srObj);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                ServiceResponse srObj = new ServiceResponse();

                // Builds the message per error just as Post does, so the same no-errors case
                // applies.
                foreach (var dbError in dbex.EntityValidationErrors)
                {
                    foreach (var validationError in dbError.ValidationErrors)
                    {
                        srObj.Success = false;
                        srObj.Data = DateTime.Now;
                        srObj.Message += (srObj.Message == null ? "" : "; ") + string.Format("Propriedade/Campo: {0} Erro: {1}", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                return Request.CreateResponse(HttpStatusCode.BadRequest, srObj);
            }
            catch (Exception ex)
            {

                ServiceResponse srObj = new ServiceResponse();

                srObj.Success = false;
                srObj.Data = DateTime.Now;
                srObj.Message = string.Concat("StackTrace: ", ex.FullMessage());

                return Request.CreateResponse(HttpStatusCode.BadRequest, srObj);
            }
        }
    }
}
