/*
 * Lists and deletes upload backup requests under api/Solicitacao, and both actions are for
 * authenticated callers only. A SolicitacaoManager created on first use does the work. The list
 * action rethrows errors with extra detail. The delete action always answers with a
 * ServiceResponse: 200 when ExcluirSolicitacao returns and 400 when it throws.
 */
using System;
using System.Net.Http;
using System.Net;
using System.Web.Http;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Solicitacao")]
    public class SolicitacaoController : ApiController
    {
        private SolicitacaoManager _solicitacaoManager;
        public SolicitacaoManager SolicitacaoManager
        {
            get
            {
                // Created lazily and reused by both actions on this controller instance.
                if (_solicitacaoManager == null)
                {
                    _solicitacaoManager = new SolicitacaoManager();
                }
                return _solicitacaoManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("ObterBackupUpload")]
        public List<BackupUploadVM> GetBackupUpload()
        {
            try
            {
                return SolicitacaoManager.ObterListaBackupUpload();
            }
            catch (DbEntityValidationException ex)
            {
                // Joins every validation message from all entities with "; " and rethrows with the
                // same error collection.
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
        [HttpDelete]
        [Route("ExcluirBackupUpload")]
        public HttpResponseMessage Delete(int solicitacaoId)
        {
            try
            {
                SolicitacaoManager.ExcluirSolicitacao(solicitacaoId);

                // The id is echoed in the message: for example, 42 gives "Solicitação 42 excluída
                // com sucesso.".
                ServiceResponse svr = new ServiceResponse() { Success = true, Data = DateTime.Now, Message = $"Solicitação {solicitacaoId} excluída com sucesso." };

                return Request.CreateResponse(HttpStatusCode.OK, svr);

            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures from the delete become one 400 response whose Message lists
                // each field and its error, separated by "; ".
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
                // Every other failure also maps to 400 with the FullMessage text, so the status
                // code alone does not distinguish kinds of failure.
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
