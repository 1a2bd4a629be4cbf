/*
 * One statistics snapshot. Stored counts come from snapshot rows, and the download and waiting
 * counts come from restoration logs.
 */
using System;

namespace SOLVIMEX.Models
{
	public class EstatisticasVM
	{
		public int QuantidadeClientes { get; set; }
		public int QuantidadeErros { get; set; }
		public int QuantidadeAlertas { get; set; }
		public int QuantidadeRestauracao { get; set; }
		public int QuantidadeDownloading { get; set; }
		public int QuantidadeAguardando { get; set; }
		public DateTime DataHora { get; set; }
	}
}
