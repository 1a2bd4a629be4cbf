/*
 * At application start, applies the route registration in WebApiConfig to the global Web API
 * configuration.
 */
using System.Web;
using System.Web.Http;

namespace SOLVIMEX
{
	public class WebApiApplication : System.Web.HttpApplication
	{
		protected void Application_Start()
		{
			GlobalConfiguration.Configure(WebApiConfig.Register);
		}
	}
}
