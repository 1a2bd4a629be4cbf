/*
 * Client row as listed by ClienteManager: identity, location, version and a deactivated flag.
 */
namespace SOLVIMEX.Models
{
	public class ClienteVM
	{
		public int Id { get; set; }
		public string Cnpj { get; set; }
		public string Nome { get; set; }
		public string Cidade { get; set; }
		public string UF { get; set; }
		public bool Desativado { get; set; }
		public string Versao { get; set; }
	}
}
