/*
 * Restoration status for one client: identity, last message and information, error flag with stack
 * trace, communication and request times, and the Metre timing and SHA-256 fields. All dates and
 * durations are held as text.
 */
namespace SOLVIMEX.Models
{
	public class RestauracaoVM
	{
		public string Cnpj { get; set; }
		public string Nome { get; set; }
		public string Cidade { get; set; }
		public string Versao { get; set; }
		public bool Desativado { get; set; }
		public string DataHora { get; set; }
		public string Mensagem { get; set; }
		public string Informacao { get; set; }
		public bool Erro { get; set; }
		public string StackTrace { get; set; }
		public string DataHoraComunicacao { get; set; }
		public int? Solicitacao { get; set; }
		public string DataSolicitacao { get; set; }
		public string DataUltimoMestre { get; set; }
		public string TempoMetreBackup { get; set; }
		public string TempoMetreCompactacao { get; set; }
		public string TempoMetreUpload { get; set; }
		public string TempoUltimaRestauracao { get; set; }
		public string Sha256MetreZip { get; set; }
	}
}
