/*
 * Flat record of one backup upload: client CNPJ and name, type, time as text, information and
 * error text.
 */
namespace SOLVIMEX.Models
{
	public class BackupUploadVM
	{
		public int Id { get; set; }
		public string ClienteCNPJ { get; set; }
		public string ClienteNome { get; set; }
		public string Tipo { get; set; }
		public string DataHora { get; set; }
		public string Informacao { get; set; }
		public string Erro { get; set; }
	}
}
