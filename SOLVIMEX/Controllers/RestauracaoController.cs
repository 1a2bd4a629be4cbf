/*
 * Handles restoration listings, backup requests and chunked file transfer under api/Restauracao.
 * Authorized callers list restorations through ObterRestauracoes, either with null or with a tipo
 * value, and record a backup request for a CNPJ and type. Anonymous callers can read an int
 * backup-request value for a CNPJ and send file chunks. Every action goes through one lazily
 * created RestauracaoManager. The GET-style actions rethrow errors, while SolicitarBackup answers
 * with a ServiceResponse or a plain string.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using TechShop.Framework.Infra.DataContracts;
using TechShop.Framework.Infra.Extensions;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Restauracao")]
    public class RestauracaoController : ApiController
    {
        private RestauracaoManager _restauracaoManager;
        public RestauracaoManager RestauracaoManager
        {
            get
            {
                // Built on first access and kept for the rest of this controller instance.
                if (_restauracaoManager == null)
                {
                    _restauracaoManager = new RestauracaoManager();
                }
                return _restauracaoManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("ObterRestauracao")]
        public List<RestauracaoVM> GetRestauracoes()
        {
            try
            {
                // Passes null where the other list action passes tipo, so both routes share one
                // manager method and differ only in this argument.
                return RestauracaoManager.ObterRestauracoes(null);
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
        /// tipo is bound as an int from the URI and forwarded unchanged, so its effect on the
        /// result is decided by the manager.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("ObterRestauracaoPorParametro")]
        public List<RestauracaoVM> GetRestauracoesPorParametro(int tipo)
        {
            try
            {
                return RestauracaoManager.ObterRestauracoes(tipo);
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

        [Authorize]
        [HttpPost]
        [Route("SolicitarBackup")]
        public HttpResponseMessage SolicitarBackup(SolicitacaoVM parametros)
        {
            try
            {
                // A missing body leaves parametros null. This early return sends a bare string
                // with 400 instead of a ServiceResponse, so clients see two different body shapes
                // for errors.
                if (parametros == null)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, "Os parâmetros não foram informados.");

                // Only Cnpj and Tipo are read from the request object and handed to the manager.
                RestauracaoManager.GravarSolicitacaoBackup(parametros.Cnpj, parametros.Tipo);

                ServiceResponse svr = new ServiceResponse() { Success = true, Data = DateTime.Now, Message = "Os dados foram salvos com sucesso" };

                return Request.CreateResponse(HttpStatusCode.OK, svr);

            }
            catch (DbEntityValidationException ex)
            {
                // Uses the same accumulation as the other actions: the first error sets Message
                // without a leading "; ", and each later error is appended after one.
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
                var sr = new ServiceResponse()
                {
                    Success = false,
                    Data = DateTime.Now,
                    Message = "StackTrace: " + ex.FullMessage(),
                };

                return Request.CreateResponse(HttpStatusCode.BadRequest, sr);
            }
        }

        /// <summary>
        /// AllowAnonymous, so this int result can be read without logging in, and the cnpj is
        /// passed to the manager as received.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [Route("SolicitacaoBackup")]
        public int GetSolicitacaoBackup(string cnpj)
        {
            try
            {
                return RestauracaoManager.ObterSolicitacaoBackup(cnpj);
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
        /// Accepts both GET and POST without authentication. FileChunck is a complex type with no
        /// FromUri attribute, so Web API reads it from the request body for either verb. The bool
        /// result is whatever the manager returns for that chunk.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [HttpPost]
        [Route("TransferenciaChuncks")]
        public bool TransferenciaArquivosChuncks(FileChunck chunck)
        {
            try
            {
                return RestauracaoManager.TransferenciaChuncks(chunck);
            }
            catch (DbEntityValidationException ex)
            {
                // Validation errors are re-raised with their messages appended, and any other
                // failure becomes a plain Exception, so the client gets an error response rather
                // than a false result.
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
