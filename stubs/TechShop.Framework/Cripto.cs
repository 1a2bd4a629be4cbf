/*
 * Stand-in for the maker's framework (TechShop.Framework.Security): reversible, deterministic
 * encryption of short texts such as passwords. Each printable ASCII character is shifted within the
 * 95 printable characters by a keystream byte from AES in counter mode under the key held here, so
 * the encrypted text is exactly as long as the plain text and fits the same column. Other
 * characters are kept as they are; null stays null.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TechShop.Framework.Security
{
	public static class Cripto
	{
		private const int Primeiro = 32;
		private const int Quantidade = 95;

		private static readonly byte[] Chave = Encoding.ASCII.GetBytes("MeldeRen.Solvimex.Cripto.Chave32");

		public static string DoEncryption(string texto)
		{
			return Transformar(texto, 1);
		}

		public static string DoDecryption(string texto)
		{
			return Transformar(texto, -1);
		}

		private static string Transformar(string texto, int sentido)
		{
			if (texto == null)
				return null;

			var fluxo = FluxoDeChave(texto.Length);
			var resultado = new StringBuilder(texto.Length);
			for (var i = 0; i < texto.Length; i++)
			{
				var c = texto[i];
				if (c < Primeiro || c >= Primeiro + Quantidade)
				{
					resultado.Append(c);
					continue;
				}

				var deslocado = (c - Primeiro + sentido * (fluxo[i] % Quantidade) + Quantidade) % Quantidade;
				resultado.Append((char)(Primeiro + deslocado));
			}

			return resultado.ToString();
		}

		private static byte[] FluxoDeChave(int tamanho)
		{
			var fluxo = new byte[(tamanho / 16 + 1) * 16];
			using (var aes = Aes.Create())
			{
				aes.Key = Chave;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				using (var cifrador = aes.CreateEncryptor())
				{
					var contador = new byte[16];
					for (var bloco = 0; bloco * 16 < fluxo.Length; bloco++)
					{
						BitConverter.GetBytes((long)bloco).CopyTo(contador, 0);
						cifrador.TransformBlock(contador, 0, 16, fluxo, bloco * 16);
					}
				}
			}

			return fluxo;
		}
	}
}
