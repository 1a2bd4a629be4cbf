/*
 * Notification with title, content, type, icon name and a date held as text.
 */
namespace SOLVIMEX.Models
{
	public class NotificacaoVM
	{
		public int Id { get; set; }
		public string Titulo { get; set; }
		public string Conteudo { get; set; }
		public string TipoNotificacao { get; set; }
		public string IconeNotificacao { get; set; }
		public string DataNotificacao { get; set; }
	}
}
