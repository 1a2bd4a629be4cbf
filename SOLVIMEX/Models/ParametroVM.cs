/*
 * Settings for restoration: the database connection, restore path and interval, e-mail delivery,
 * and the cloud container and thread count.
 */
using System;

namespace SOLVIMEX.Models
{
	public class ParametroVM
	{
		public string ServidorBanco { get; set; }
		public string BancoDados { get; set; }
		public string UsuarioBanco { get; set; }
		public string SenhaBanco { get; set; }
		public int QuantidadeDiretorio { get; set; }

		public bool PermiteDiferencial { get; set; }
		public bool SubstituirBanco { get; set; }
		public string CaminhoRestauracao { get; set; }
		public string IntervaloRestauracao { get; set; }

		public DateTime? ProximaExecucao { get; set; }

		public string HostEmail { get; set; }
		public string UsuarioEmail { get; set; }
		public string SenhaEmail { get; set; }

		/// <summary>
		/// Port, SSL and authentication are nullable, so they can be left unset instead of
		/// defaulting to 0 or false.
		/// </summary>
		public int? PortaEmail { get; set; }

		public bool? SslEmail { get; set; }

		public bool? AutenticEmail { get; set; }
		public string EmailDestinatario1 { get; set; }
		public string EmailDestinatario2 { get; set; }
		public bool EnviarEmail { get; set; }

		public string AzureContainer { get; set; }
		public int TipoNuvem { get; set; }
		public int QuantidadeThreads { get; set; }
	}
}
