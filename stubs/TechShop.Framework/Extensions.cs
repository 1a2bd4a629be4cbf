/*
 * Stand-in for the maker's framework (TechShop.Framework.Infra.Extensions): the string and
 * exception helpers this project calls, written from their callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TechShop.Framework.Infra.Extensions
{
	public static class Extensions
	{
		/// <summary>
		/// The message of the exception followed by those of its inner exceptions.
		/// </summary>
		public static string FullMessage(this Exception ex)
		{
			var mensagens = new List<string>();
			for (var atual = ex; atual != null; atual = atual.InnerException)
				mensagens.Add(atual.Message);

			return string.Join(" -> ", mensagens);
		}

		/// <summary>
		/// Keeps letters and digits only: "01.222.333/0001-44" gives "01222333000144".
		/// </summary>
		public static string RemoveIlegalChars(this string texto)
		{
			return new string(texto.Where(char.IsLetterOrDigit).ToArray());
		}
	}
}
