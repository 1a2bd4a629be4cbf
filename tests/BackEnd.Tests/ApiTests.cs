/*
 * xUnit tests that call the Web API controllers in process against a real database, wiping it
 * through Banco.Limpar before each test. Controllers are wrapped by Banco.Api, and error responses
 * are read through Corpo as a ServiceResponse. File-transfer tests create a unique temporary
 * restore folder through the settings controller and delete it afterwards; one of them also sends
 * a request through the full HttpServer pipeline built by WebApiConfig.Register.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.Http;
using MeldeRen;
using MeldeRen.POCO;
using SOLVIMEX;
using SOLVIMEX.Controllers;
using SOLVIMEX.Models;
using SOLVIMEX.Utils;
using TechShop.Framework.Infra.DataContracts;
using TechShop.Framework.Infra.Extensions;
using TechShop.Framework.Security;
using Xunit;

namespace BackEnd.Tests
{
	public class ApiTests
	{
		/// <summary>
		/// xUnit builds a new instance for each Fact, so this clearing runs before every test and
		/// no test sees another's rows.
		/// </summary>
		public ApiTests()
		{
			Banco.Limpar();
		}

		/// <summary>
		/// Throws InvalidCastException if the response content is not an ObjectContent holding a
		/// ServiceResponse.
		/// </summary>
		private static ServiceResponse Corpo(HttpResponseMessage resposta)
		{
			return (ServiceResponse)((ObjectContent)resposta.Content).Value;
		}

		/// <summary>
		/// Id 0 creates a user, while an existing id updates that user; the password is derived
		/// from the login, so the tests can recompute the expected encrypted value.
		/// </summary>
		private static HttpResponseMessage Salvar(string usuario, string email, int id = 0, string perfil = "Suporte")
		{
			return Banco.Api(new UsuarioController()).Post(new UsuarioVM
			{
				Id = id, Nome = "Nome " + usuario, Usuario = usuario, Senha = "senha-" + usuario, Email = email, Perfil = perfil
			});
		}

		[Fact]
		public void LoggedUserComesFromTheOwinContext()
		{
			// The controller is expected to read the name claim from the principal stored under
			// "server.User" in the OWIN environment kept in HttpContext.Items.
			HttpContext.Current = new HttpContext(new HttpRequest("", "https://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
			HttpContext.Current.Items["owin.Environment"] = new Dictionary<string, object>
			{
				{ "server.User", new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "Administrador") }, "Bearer")) }
			};
			try
			{
				Assert.Equal("Administrador", Banco.Api(new SegurancaController()).Get());
			}
			finally
			{
				// Resetting the static HttpContext.Current keeps this fake request from leaking
				// into later tests.
				HttpContext.Current = null;
			}
		}

		[Fact]
		public void LoggedUserData()
		{
			var dados = Banco.Api(new SegurancaController()).GetUsuarioLogado("Administrador");

			Assert.Equal("admin@company.example", dados.Email);
			Assert.Equal("Administrador", dados.Perfil);
			// An unknown login yields an object whose Id is 0 rather than null.
			Assert.Equal(0, Banco.Api(new SegurancaController()).GetUsuarioLogado("ninguem").Id);
		}

		[Fact]
		public void ListsUsersByNameAndFindsOne()
		{
			Salvar("zeca", "zeca@exemplo.com");
			var controller = Banco.Api(new UsuarioController());

			var lista = controller.GetListaUsuarios();

			// The list is ordered by Nome and includes the administrator that exists right after
			// clearing.
			Assert.Equal(new[] { "Administrador", "Nome zeca" }, lista.Select(u => u.Nome));
			Assert.Equal("Suporte", controller.GetUsuarioPorId(lista[1].Id).Perfil);
			// An unknown id yields an empty object whose Usuario is null.
			Assert.Null(controller.GetUsuarioPorId(-1).Usuario);
		}

		[Fact]
		public void SavesNewAndExistingUsersWithTheirPasswordEncrypted()
		{
			Assert.Equal(HttpStatusCode.OK, Salvar("ana", "ana@exemplo.com").StatusCode);
			int id;
			using (var db = new DatabaseContext())
			{
				var ana = db.U001_Usuarios.Single(u => u.U001_Usuario == "ana");
				// Cripto is deterministic, so encrypting the same plain text again gives exactly
				// the stored value.
				Assert.Equal(Cripto.DoEncryption("senha-ana"), ana.U001_Senha);
				id = ana.U001_ID;
			}

			Assert.Equal(HttpStatusCode.OK, Salvar("ana", "ana@novo.com", id, "Gerente").StatusCode);

			var ana2 = Banco.Api(new UsuarioController()).GetUsuarioPorId(id);
			Assert.Equal("ana@novo.com", ana2.Email);
			Assert.Equal("Gerente", ana2.Perfil);

			// Posting with a null password must keep the stored encrypted one, which the next
			// assertion checks.
			ana2.Senha = null;
			Assert.Equal(HttpStatusCode.OK, Banco.Api(new UsuarioController()).Post(ana2).StatusCode);
			using (var db = new DatabaseContext())
				Assert.Equal(Cripto.DoEncryption("senha-ana"), db.U001_Usuarios.Single(u => u.U001_ID == id).U001_Senha);
		}

		[Fact]
		public void RefusesALoginOrAnEmailAlreadyUsed()
		{
			Salvar("ana", "ana@exemplo.com");

			var login = Salvar("ana", "outro@exemplo.com");
			var email = Salvar("bia", "ana@exemplo.com");

			Assert.Equal(HttpStatusCode.BadRequest, login.StatusCode);
			// Both the duplicate login and the duplicate email are refused, and the messages start
			// with "StackTrace: ".
			Assert.Equal("StackTrace: Usuário ana já cadastrado.", Corpo(login).Message);
			Assert.Equal(HttpStatusCode.BadRequest, email.StatusCode);
			Assert.Equal("StackTrace: Email ana@exemplo.com já utilizado por outro usuário.", Corpo(email).Message);
		}

		[Fact]
		public void DeletesAUserButNotAnAdministrador()
		{
			Salvar("ana", "ana@exemplo.com");
			var controller = Banco.Api(new UsuarioController());
			var usuarios = controller.GetListaUsuarios();

			// The administrator cannot be deleted and stays in the list, while the other user is
			// removed.
			var admin = controller.Delete(usuarios.Single(u => u.Perfil == "Administrador").Id);
			var ana = controller.Delete(usuarios.Single(u => u.Usuario == "ana").Id);

			Assert.Equal(HttpStatusCode.BadRequest, admin.StatusCode);
			Assert.Equal("StackTrace: Não é possível excluir usuário com perfil do tipo 'Administrador'", Corpo(admin).Message);
			Assert.Equal(HttpStatusCode.OK, ana.StatusCode);
			Assert.Equal(new[] { "Administrador" }, controller.GetListaUsuarios().Select(u => u.Usuario));
		}

		[Fact]
		public void ListsAuthorisedActiveClientsByCnpj()
		{
			// Inserted out of CNPJ order to check the sort; the deactivated and unauthorised
			// clients must be left out.
			Banco.Cliente("22222222000122", "OK");
			Banco.Cliente("11111111000111", "OK");
			Banco.Cliente("33333333000133", "OK", desativado: true);
			Banco.Cliente("44444444000144", "OK", autorizado: false);

			var clientes = Banco.Api(new ClienteController()).GetClientes();

			Assert.Equal(new[] { "11111111000111", "22222222000122" }, clientes.Select(c => c.Cnpj));
		}

		[Fact]
		public void BackupStatusIsTheLogsErrorFlag()
		{
			Banco.Cliente("11111111000111", "ERRO", erro: true);
			// This client also gets a further log whose L001_Erro is left false, and its status is
			// then expected to be false; an unknown CNPJ gives false as well.
			var cliente = Banco.Cliente("22222222000122", "ERRO", erro: true);
			using (var db = new DatabaseContext())
			{
				db.L001_Log_Restauracao.Add(new L001_Log_Restauracao { C001_Cliente_ID = cliente.C001_ID, L001_Data_Hora = new DateTime(2026, 12, 2), L001_Mensagem = "OK" });
				db.SaveChanges();
			}
			var controller = Banco.Api(new ClienteController());

			Assert.True(controller.GetStatusBackup("11111111000111"));
			Assert.False(controller.GetStatusBackup("22222222000122"));
			Assert.False(controller.GetStatusBackup("99999999000199"));
		}

		[Fact]
		public void StatisticsNewestFirstWithTheLogCounts()
		{
			Banco.Cliente("11111111000111", "OK", "Downloading 40%");
			Banco.Cliente("22222222000122", "ERRO", "Downloading falhou");
			Banco.Cliente("33333333000133", "Aguardando envio");
			using (var db = new DatabaseContext())
			{
				db.S002_Estatisticas.Add(new S002_Estatisticas { S002_Quantidade_Clientes = 3, S002_Data_Hora = new DateTime(2026, 1, 1) });
				db.S002_Estatisticas.Add(new S002_Estatisticas { S002_Quantidade_Clientes = 4, S002_Data_Hora = new DateTime(2026, 2, 1) });
				db.SaveChanges();
			}

			var estatisticas = Banco.Api(new EstatisticaController()).GetEstatisticas();

			// Rows come newest first, and the downloading and waiting counts, taken from the
			// clients' logs, are the same for every row.
			Assert.Equal(new[] { 4, 3 }, estatisticas.Select(e => e.QuantidadeClientes));
			Assert.All(estatisticas, e => Assert.Equal(1, e.QuantidadeDownloading));
			Assert.All(estatisticas, e => Assert.Equal(1, e.QuantidadeAguardando));
		}

		[Fact]
		public void DiskFiguresOfAFixedDrive()
		{
			// The root of the temp path is expected to have size figures, while a drive that is
			// absent yields a null Total.
			var disco = new Treatments().GetSpaceHD(Path.GetPathRoot(Path.GetTempPath()));

			Assert.NotNull(disco.Total);
			Assert.NotNull(disco.Disponivel);
			Assert.Null(new Treatments().GetSpaceHD("Z:\\").Total);
		}

		[Fact]
		public void SavesAndListsNotificationsNewestFirst()
		{
			var controller = Banco.Api(new NotificacaoController());

			Assert.Equal(HttpStatusCode.OK, controller.Post(new NotificacaoVM { Titulo = "Primeira", Conteudo = "a", TipoNotificacao = "4" }).StatusCode);
			// More than a second apart, so the two notifications get different timestamps even if
			// stored to the second, which makes the newest-first order deterministic.
			System.Threading.Thread.Sleep(1100);
			controller.Post(new NotificacaoVM { Titulo = "Segunda", Conteudo = "b", TipoNotificacao = "2" });
			var semTitulo = controller.Post(new NotificacaoVM { Conteudo = "c", TipoNotificacao = "1" });

			Assert.Equal(HttpStatusCode.BadRequest, semTitulo.StatusCode);
			Assert.Contains("S003_Titulo", Corpo(semTitulo).Message);
			var lista = controller.GetNotificacoes();
			Assert.Equal(new[] { "Segunda", "Primeira" }, lista.Select(n => n.Titulo));
			// The first entry is "Segunda", sent with type "2", and the second is "Primeira", sent
			// with type "4".
			Assert.Equal("warning", lista[0].TipoNotificacao);
			Assert.Equal("fa fa-save", lista[1].IconeNotificacao);
		}

		/// <summary>
		/// Fills every required setting; the passwords contain symbols so that the encrypted round
		/// trip is checked on more than letters.
		/// </summary>
		private static ParametroVM Parametros(string pasta)
		{
			return new ParametroVM
			{
				ServidorBanco = "127.0.0.1", BancoDados = "Clientes", UsuarioBanco = "sa", SenhaBanco = "Senh@Banco#1",
				CaminhoRestauracao = pasta, IntervaloRestauracao = "00:30", SenhaEmail = "S3nha!", EnviarEmail = true
			};
		}

		[Fact]
		public void SettingsStoreEncryptedPasswordsAndReadThemBackDecrypted()
		{
			var controller = Banco.Api(new ParametroController());

			Assert.Equal(HttpStatusCode.OK, controller.Post(Parametros("/tmp/a")).StatusCode);
			var alterados = Parametros("/tmp/b");
			alterados.SenhaEmail = null;
			// The second Post overwrites the first: Single below requires exactly one settings
			// row, and the null email password ends up null.
			Assert.Equal(HttpStatusCode.OK, controller.Post(alterados).StatusCode);

			var lidos = controller.GetParametros();
			Assert.Equal("/tmp/b", lidos.CaminhoRestauracao);
			Assert.Equal("Senh@Banco#1", lidos.SenhaBanco);
			Assert.Null(lidos.SenhaEmail);
			Assert.True(lidos.EnviarEmail);
			using (var db = new DatabaseContext())
			{
				var linha = db.S001_Parametros.Single();
				Assert.Equal(Cripto.DoEncryption("Senh@Banco#1"), linha.S001_Senha_Banco);
				// The stored value must differ from the plain text, so encryption really changed
				// it.
				Assert.NotEqual("Senh@Banco#1", linha.S001_Senha_Banco);
			}
		}

		[Fact]
		public void AMissingRequiredFieldIsNamed()
		{
			var semBanco = Parametros("/tmp/a");
			semBanco.BancoDados = null;

			var resposta = Banco.Api(new ParametroController()).Post(semBanco);

			Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
			// A missing required setting is refused, and the message names its column.
			Assert.Contains("S001_Banco_Dados", Corpo(resposta).Message);
		}

		[Fact]
		public void RestorationStatusMaskedAndOrderedByDate()
		{
			Banco.Cliente("01222333000144", "OK", "Downloading 40%", dia: 3);
			Banco.Cliente("11444777000161", "ERRO", erro: true, dia: 2);

			var lista = Banco.Api(new RestauracaoController()).GetRestauracoes();

			// CNPJs come back masked, in ascending order of the day given to Banco.Cliente, so the
			// day-3 client is second.
			Assert.Equal(new[] { "11.444.777/0001-61", "01.222.333/0001-44" }, lista.Select(r => r.Cnpj));
			Assert.Equal("12/03/2026 08:00", lista[1].DataHora);
			Assert.Equal("Recife/PE", lista[1].Cidade);
		}

		[Fact]
		public void TheFiveTipoFilters()
		{
			Banco.Cliente("11111111000111", "OK");
			Banco.Cliente("22222222000122", "ERRO");
			Banco.Cliente("33333333000133", "Falhou", erro: true);
			Banco.Cliente("44444444000144", "ALERTA", "Downloading 10%");
			Banco.Cliente("55555555000155", "Aguardando envio");
			var controller = Banco.Api(new RestauracaoController());
			// The first digit of each CNPJ identifies the client. Type 1 keeps the OK client, 2
			// both the ERRO and the error-flag clients, 3 and 4 the downloading client, 5 the
			// waiting one, and any other value returns all five.
			Func<int, IEnumerable<string>> filtro = tipo => controller.GetRestauracoesPorParametro(tipo).Select(r => r.Cnpj.Substring(0, 1));

			Assert.Equal(new[] { "1" }, filtro(1));
			Assert.Equal(new[] { "2", "3" }, filtro(2).OrderBy(c => c));
			Assert.Equal(new[] { "4" }, filtro(3));
			Assert.Equal(new[] { "4" }, filtro(4));
			Assert.Equal(new[] { "5" }, filtro(5));
			Assert.Equal(5, filtro(9).Count());
		}

		[Fact]
		public void ABackupRequestIsStoredAndReadByCnpj()
		{
			Banco.Cliente("01222333000144", "OK");
			var controller = Banco.Api(new RestauracaoController());

			// A masked CNPJ is accepted and stored unmasked, so reading with the masked form finds
			// nothing and gives 0; a null request is refused.
			var resposta = controller.SolicitarBackup(new SolicitacaoVM { Cnpj = "01.222.333/0001-44", Tipo = 2 });

			Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
			Assert.Equal(2, controller.GetSolicitacaoBackup("01222333000144"));
			Assert.Equal(0, controller.GetSolicitacaoBackup("01.222.333/0001-44"));
			Assert.Equal(HttpStatusCode.BadRequest, controller.SolicitarBackup(null).StatusCode);
		}

		[Fact]
		public void RemoveIlegalCharsKeepsLettersAndDigits()
		{
			Assert.Equal("01222333000144", "01.222.333/0001-44".RemoveIlegalChars());
			// char.IsLetterOrDigit keeps accented letters and drops spaces, hyphens and
			// underscores.
			Assert.Equal("Ação1", " A-ç_ã o1 ".RemoveIlegalChars());
		}

		private static string PastaDeTeste()
		{
			// A Guid per call keeps each test's restore folder apart; posting the settings points
			// CaminhoRestauracao at it.
			var pasta = Path.Combine(Path.GetTempPath(), "restauracao-" + Guid.NewGuid().ToString("N"));
			Banco.Api(new ParametroController()).Post(Parametros(pasta));
			return pasta;
		}

		/// <summary>
		/// FileChunck.Data carries the piece as base64 of its UTF-8 bytes.
		/// </summary>
		private static bool Enviar(string cliente, string nome, string texto)
		{
			return Banco.Api(new RestauracaoController()).TransferenciaArquivosChuncks(new FileChunck
			{
				ClientId = cliente, Name = nome, Data = Convert.ToBase64String(Encoding.UTF8.GetBytes(texto))
			});
		}

		[Fact]
		public void APieceIsWrittenUnderTheRestoreFolderAndKeptWhenSentAgain()
		{
			var pasta = PastaDeTeste();
			// Pieces are written to the client's CNPJ folder under the restore folder, in a
			// subfolder named "chuncks".
			var chuncks = Path.Combine(pasta, "01222333000144", "chuncks");

			Assert.True(Enviar("01222333000144", "parte.001", "primeira"));
			// Sending the same name again still returns true but keeps the first content.
			Assert.True(Enviar("01222333000144", "parte.001", "outra"));
			Assert.True(Enviar("01222333000144", "parte.002", "segunda"));

			Assert.Equal("primeira", File.ReadAllText(Path.Combine(chuncks, "parte.001")));
			Assert.Equal("segunda", File.ReadAllText(Path.Combine(chuncks, "parte.002")));

			// The real route table and JSON binding are used through an in-memory server, and the
			// response body is the JSON literal true.
			var config = new HttpConfiguration();
			WebApiConfig.Register(config);
			using (var cliente = new HttpClient(new HttpServer(config)))
			{
				var resposta = cliente.PostAsync("http://localhost/api/Restauracao/TransferenciaChuncks", new StringContent(
					"{\"ClientId\":\"01222333000144\",\"Name\":\"parte.003\",\"Data\":\"dGVyY2VpcmE=\"}", Encoding.UTF8, "application/json")).Result;
				Assert.Equal("true", resposta.Content.ReadAsStringAsync().Result);
			}
			Assert.Equal("terceira", File.ReadAllText(Path.Combine(chuncks, "parte.003")));
			Directory.Delete(pasta, true);
		}

		[Fact]
		public void ATxtPieceClearsTheEarlierOnes()
		{
			var pasta = PastaDeTeste();
			Enviar("01222333000144", "parte.001", "primeira");

			// A piece ending in .txt removes the pieces sent before it, leaving only itself.
			Assert.True(Enviar("01222333000144", "lista.txt", "fim"));

			Assert.Equal(new[] { "lista.txt" }, Directory.GetFiles(Path.Combine(pasta, "01222333000144", "chuncks")).Select(Path.GetFileName));
			Directory.Delete(pasta, true);
		}

		[Fact]
		public void APathOutsideTheFolderIsRefused()
		{
			var pasta = PastaDeTeste();

			// A name or client id with segments leading outside the folder is refused, as is a
			// null piece.
			Assert.False(Enviar("01222333000144", "../../fora.bin", "x"));
			Assert.False(Enviar("..", "fora.bin", "x"));
			Assert.False(Banco.Api(new RestauracaoController()).TransferenciaArquivosChuncks(null));

			// Passes whether the folder was never created or exists without any file.
			Assert.False(Directory.Exists(pasta) && Directory.GetFiles(pasta, "*", SearchOption.AllDirectories).Any());
			Assert.False(File.Exists(Path.Combine(pasta, "fora.bin")));
		}

		[Fact]
		public void ListsDownloadRequestsAndDeletingOneClearsThePendingRequest()
		{
			var cliente = Banco.Cliente("01222333000144", "OK");
			var restauracao = Banco.Api(new RestauracaoController());
			restauracao.SolicitarBackup(new SolicitacaoVM { Cnpj = "01222333000144", Tipo = 1 });
			using (var db = new DatabaseContext())
			{
				db.L004_Solicitacoes_Download.Add(new L004_Solicitacoes_Download
				{
					C001_Cliente_ID = cliente.C001_ID, L001_Data_Hora = new DateTime(2026, 12, 17, 12, 0, 0), L004_Informacao = "Backup", L004_Tipo = 2
				});
				db.SaveChanges();
			}
			var controller = Banco.Api(new SolicitacaoController());

			// Exactly one entry is expected: the added L004 row, shown with a masked CNPJ and its
			// type as "Diferencial".
			var pedido = Assert.Single(controller.GetBackupUpload());
			Assert.Equal("01.222.333/0001-44", pedido.ClienteCNPJ);
			Assert.Equal("Diferencial", pedido.Tipo);
			Assert.Equal("17/12/2026 12:00", pedido.DataHora);

			Assert.Equal(HttpStatusCode.OK, controller.Delete(pedido.Id).StatusCode);

			Assert.Empty(controller.GetBackupUpload());
			// Deleting that entry also clears the pending request that SolicitarBackup stored.
			Assert.Equal(0, restauracao.GetSolicitacaoBackup("01222333000144"));
		}
	}
}
