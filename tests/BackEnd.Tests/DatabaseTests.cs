/*
 * Integration tests against the real database: one drops it and checks that migrating and seeding
 * happen once, and another runs the OAuth provider end to end for a seeded and a newly saved user.
 * The assembly attribute turns off test parallelization, since each test deletes or clears the
 * same shared database.
 */
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Threading.Tasks;
using MeldeRen;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Microsoft.Owin.Security.OAuth.Messages;
using SOLVIMEX.Manager;
using SOLVIMEX.Models;
using SOLVIMEX.Providers;
using TechShop.Framework.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
	public class DatabaseTests
	{
		[Fact]
		public void EmptyDatabaseGetsTheMigrationsAndTheSeedOnce()
		{
			using (var db = new DatabaseContext())
			{
				// Initialize(true) forces the initializer to run even if it already ran in this
				// AppDomain.
				db.Database.Delete();
				db.Database.Initialize(true);
			}

			// The migrator reads the applied migrations from the database's history: nine applied,
			// none pending.
			var migrator = new DbMigrator(new MeldeRen.Migrations.Configuration());
			Assert.Equal(9, migrator.GetDatabaseMigrations().Count());
			Assert.Empty(migrator.GetPendingMigrations());

			using (var db = new DatabaseContext())
			{
				// The argument true makes the check throw if the database holds no model metadata.
				Assert.True(db.Database.CompatibleWithModel(true));
				Assert.Equal(new[] { "Administrador", "Gerente", "Supervisor", "Suporte" },
					db.U002_Perfil_Usuario.OrderBy(p => p.U002_ID).Select(p => p.U002_Nome).ToList());
				// Single also asserts that seeding created exactly one user.
				var admin = db.U001_Usuarios.Single();
				Assert.Equal("Administrador", admin.U001_Usuario);
				// The stored password is compared with a fresh encryption of the same text, so
				// this holds only if DoEncryption gives the same output for the same input.
				Assert.Equal(Cripto.DoEncryption("<ADMIN_PASSWORD>"), admin.U001_Senha);
				Assert.Equal(1, admin.U002_Perfil_ID);
				Assert.Equal(4, db.S004_Tipo_Notificacao.Count());
			}

			// A second forced run must leave every count unchanged, showing that the seed does not
			// duplicate rows.
			using (var db = new DatabaseContext())
				db.Database.Initialize(true);

			using (var db = new DatabaseContext())
			{
				Assert.Equal(9, migrator.GetDatabaseMigrations().Count());
				Assert.Equal(4, db.U002_Perfil_Usuario.Count());
				Assert.Equal(1, db.U001_Usuarios.Count());
				Assert.Equal(4, db.S004_Tipo_Notificacao.Count());
			}
		}

		[Fact]
		public async Task TokenGrantChecksTheCredentialsAndAddsTheProfile()
		{
			// After Limpar, the only users are the seeded Administrador and Ana.
			Banco.Limpar();
			new UsuarioManager().SalvarUsuario(new UsuarioVM { Nome = "Ana", Usuario = "ana", Senha = "s", Email = "ana@exemplo.com", Perfil = "Suporte" });
			var provider = new ApplicationOAuthProvider();
			var owin = new OwinContext();
			var options = new OAuthAuthorizationServerOptions();

			// A wrong password for a real user leaves the context unvalidated.
			var recusado = new OAuthGrantResourceOwnerCredentialsContext(owin, options, "app", "Administrador", "errada", new List<string>());
			await provider.GrantResourceOwnerCredentials(recusado);
			Assert.False(recusado.IsValidated);

			var aceito = new OAuthGrantResourceOwnerCredentialsContext(owin, options, "app", "Administrador", "<ADMIN_PASSWORD>", new List<string>());
			await provider.GrantResourceOwnerCredentials(aceito);
			Assert.True(aceito.IsValidated);
			Assert.Equal("Administrador", aceito.Ticket.Identity.Name);
			// Ana gets her own OwinContext so her grant does not share state with the
			// administrator's.
			var outro = new OAuthGrantResourceOwnerCredentialsContext(new OwinContext(), options, "app", "ana", "s", new List<string>());
			await provider.GrantResourceOwnerCredentials(outro);

			var pedido = new TokenEndpointRequest(new ReadableStringCollection(new Dictionary<string, string[]> { { "grant_type", new[] { "password" } } }));
			var resposta = new OAuthTokenEndpointContext(owin, options, aceito.Ticket, pedido);
			await provider.TokenEndpoint(resposta);
			// The profile parameter is the user's profile id: 1 for Administrador, and 4 for Ana's
			// Suporte, the fourth profile by id.
			Assert.Equal(1, resposta.AdditionalResponseParameters["profile"]);
			var respostaOutro = new OAuthTokenEndpointContext(outro.OwinContext, options, outro.Ticket, pedido);
			await provider.TokenEndpoint(respostaOutro);
			Assert.Equal(4, respostaOutro.AdditionalResponseParameters["profile"]);
		}
	}
}
