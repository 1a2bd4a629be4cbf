/*
 * Serves statistics and server disk data under api/Estatistica, and both actions require
 * Authorize. Statistics come from a lazily created EstatisticaManager and use the same two-stage
 * error translation as the other controllers. The disk data comes from a new Treatments object on
 * each call.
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

namespace SOLVIMEX.Controllers
{
    [RoutePrefix("api/Estatistica")]
    public class EstatisticaController : ApiController
    {
        private EstatisticaManager _estatisticaManager;
        public EstatisticaManager EstatisticaManager
        {
            get
            {
                // Created once on first access and reused by later calls on this controller
                // instance.
                if (_estatisticaManager == null)
                {
                    _estatisticaManager = new EstatisticaManager();
                }
                return _estatisticaManager;
            }
        }

        [Authorize]
        [HttpGet]
        [Route("ObterEstatisticas")]
        public List<EstatisticasVM> GetEstatisticas()
        {
            try
            {
                return EstatisticaManager.ObterEstatisticas();
            }
            catch (DbEntityValidationException ex)
            {
                // Flattens every ErrorMessage across all failed entities into one
                // semicolon-separated string.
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
        [HttpGet]
        [Route("ObterDadosServidor")]
        public ServerHdVM GetServerHd()
        {
            try
            {
                // Reads the fixed path D:\ on every call. No database work happens here, so only
                // the general Exception handler is present.
                Treatments th = new Treatments();

                return th.GetSpaceHD(@"D:\");
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro: {0}", ex.FullMessage()));
            }
        }

    }
}
