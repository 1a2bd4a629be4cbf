/*
 * Disk figures for one drive, as megabyte strings filled by GetSpaceHD.
 */
namespace SOLVIMEX.Models
{
	public class ServerHdVM
	{
		public string Total { get; set; }

		public string Disponivel { get; set; }

		public string Ocupado { get; set; }
	}
}
