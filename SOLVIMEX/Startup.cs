/*
 * Configures the OWIN pipeline. It validates bearer tokens, allows CORS from any origin, and runs
 * an OAuth server at /Token through ApplicationOAuthProvider that issues tokens lasting one day.
 */
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Extensions;
using Microsoft.Owin.Security.OAuth;
using Owin;
using System;
using SOLVIMEX.Providers;

namespace SOLVIMEX
{
	public class Startup
	{
		public void ConfigureAuth(IAppBuilder app)
		{
			app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions());
			app.UseCors(CorsOptions.AllowAll);
			// Because AllowInsecureHttp is false, the token endpoint accepts only HTTPS requests.
			app.UseOAuthAuthorizationServer(new OAuthAuthorizationServerOptions
			{
				TokenEndpointPath = new PathString("/Token"),
				Provider = new ApplicationOAuthProvider(),
				AccessTokenExpireTimeSpan = TimeSpan.FromDays(1),
				AllowInsecureHttp = false
			});
		}

		public void Configuration(IAppBuilder app)
		{
			ConfigureAuth(app);
			// Under Mono the token endpoint needs this marker, or /Token answers 500 now and then.
			app.UseStageMarker(PipelineStage.Authenticate);
		}
	}
}
