/*
 * Registers Web API routing: attribute routes first, then the conventional api/{controller}/{id}
 * route, where id is optional.
 */
using System.Web.Http;

namespace SOLVIMEX
{
	public static class WebApiConfig
	{
		public static void Register(HttpConfiguration config)
		{
			config.MapHttpAttributeRoutes();

			config.Routes.MapHttpRoute(
				name: "DefaultApi",
				routeTemplate: "api/{controller}/{id}",
				defaults: new { id = RouteParameter.Optional }
			);
		}
	}
}
