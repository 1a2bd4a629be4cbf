/*
 * User account: id, name, login, password, e-mail, registration date, deactivated flag and a
 * profile held as text.
 */
using System;

namespace SOLVIMEX.Models
{
	public class UsuarioVM
	{
		public int Id { get; set; }
		public string Nome { get; set; }
		public string Usuario { get; set; }
		public string Senha { get; set; }
		public string Email { get; set; }
		public DateTime DataCadastro { get; set; }
		public bool Desativado { get; set; }
		public string Perfil { get; set; }
	}
}
