/*
 * Test helpers that migrate and seed the test database, clear it back to its seeded rows, insert a
 * client with one restoration log, and give a controller the configuration and request Web API
 * would supply.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using MeldeRen;
using MeldeRen.POCO;

namespace BackEnd.Tests
{
	/// <summary>
	/// The tests' database (App.config), migrated and seeded on first use, and the controllers as
	/// Web API joins them.
	/// </summary>
	public static class Banco
	{
		/// <summary>
		/// Initialize(false) runs the initializer only if it has not yet run for this context type
		/// in the AppDomain, so repeated calls are cheap.
		/// </summary>
		public static void Preparar()
		{
			using (var db = new DatabaseContext())
				db.Database.Initialize(false);
		}

		/// <summary>
		/// Leaves only the seeded rows.
		/// </summary>
		public static void Limpar()
		{
			// Preparar comes first so the deletes run against a migrated, seeded schema.
			Preparar();
			using (var db = new DatabaseContext())
			{
				// RemoveRange loads each whole table and marks its rows; nothing is deleted until
				// SaveChanges.
				db.L004_Solicitacoes_Download.RemoveRange(db.L004_Solicitacoes_Download);
				db.L001_Log_Restauracao.RemoveRange(db.L001_Log_Restauracao);
				db.C001_Clientes.RemoveRange(db.C001_Clientes);
				db.S001_Parametros.RemoveRange(db.S001_Parametros);
				db.S002_Estatisticas.RemoveRange(db.S002_Estatisticas);
				db.S003_Notificacoes.RemoveRange(db.S003_Notificacoes);
				// The seeded Administrador user is kept, and profiles and notification types are
				// never touched.
				db.U001_Usuarios.RemoveRange(db.U001_Usuarios.Where(u => u.U001_Usuario != "Administrador"));
				db.SaveChanges();
			}
		}

		/// <summary>
		/// A client with one restoration log row.
		/// </summary>
		public static C001_Clientes Cliente(string cnpj, string mensagem, string informacao = null, bool erro = false,
			bool autorizado = true, bool desativado = false, int dia = 1)
		{
			using (var db = new DatabaseContext())
			{
				// Add returns the same tracked instance, so after SaveChanges the returned client
				// carries its generated key.
				var cliente = db.C001_Clientes.Add(new C001_Clientes
				{
					C001_Cnpj = cnpj, C001_Nome = "Cliente " + cnpj, C001_Cidade = "Recife", C001_UF = "PE",
					C001_Autorizado = autorizado, C001_Desativado = desativado, C001_Versao = "2.0"
				});
				cliente.L001_Log_Restauracao.Add(new L001_Log_Restauracao
				{
					L001_Data_Hora = new DateTime(2026, 12, dia, 8, 0, 0), L001_Mensagem = mensagem,
					L001_Informacao = informacao, L001_Erro = erro
				});
				db.SaveChanges();
				return cliente;
			}
		}

		/// <summary>
		/// Request.SetConfiguration links the request to the controller's configuration, which
		/// response helpers need outside a real host.
		/// </summary>
		public static T Api<T>(T controller) where T : ApiController
		{
			controller.Configuration = new HttpConfiguration();
			controller.Request = new HttpRequestMessage();
			controller.Request.SetConfiguration(controller.Configuration);
			return controller;
		}
	}
}
