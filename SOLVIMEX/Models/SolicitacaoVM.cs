/*
 * Request for the client with this CNPJ, with the request kind as an integer.
 */
namespace SOLVIMEX.Models
{
	public class SolicitacaoVM
	{
		public string Cnpj { get; set; }
		public int Tipo { get; set; }
	}
}
