/*
 * Handles the password grant. Every client passes validation, SegurancaManager checks the user's
 * credentials, and the issued token carries only the user-name claim. The user's profile id is
 * fetched during the grant, kept in that request's OWIN context and added to the token response.
 */
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.OAuth;
using System.Security.Claims;
using System.Threading.Tasks;
using SOLVIMEX.Manager;

namespace SOLVIMEX.Providers
{
	public class ApplicationOAuthProvider : OAuthAuthorizationServerProvider
	{
		/// <summary>
		/// The OWIN context key set in GrantResourceOwnerCredentials and read in TokenEndpoint, where
		/// it is 0 when unset.
		/// </summary>
		private const string profileIdent = "profileIdent";

		private SegurancaManager _segurancaManager;
		/// <summary>
		/// Created on first access and reused after that.
		/// </summary>
		public SegurancaManager SegurancaManager
		{
			get
			{
				if (_segurancaManager == null)
				{
					_segurancaManager = new SegurancaManager();
				}

				return _segurancaManager;
			}
		}

		public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext c)
		{
			c.Validated();

			return Task.FromResult<object>(null);
		}

		public override Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext c)
		{
			// When the credentials are rejected, the context is left unvalidated and no token is
			// issued.
			if (SegurancaManager.VerificarAcesso(c.UserName, c.Password))
			{
				c.OwinContext.Set(profileIdent, SegurancaManager.PerfilUsuarioId(c.UserName));

				var identUser = new Claim(ClaimTypes.Name, c.UserName);

				var identity = new ClaimsIdentity(new Claim[] { identUser }, OAuthDefaults.AuthenticationType);

				c.Validated(identity);
			}

			return Task.FromResult<object>(null);
		}

		public override Task TokenEndpoint(OAuthTokenEndpointContext context)
		{
			context.AdditionalResponseParameters.Add("profile", context.OwinContext.Get<int>(profileIdent));

			return base.TokenEndpoint(context);
		}
	}
}
