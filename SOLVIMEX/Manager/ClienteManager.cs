/*
 * Reads client data, opening a new DatabaseContext for each call. One method lists clients; the
 * other returns the error flag from a client's restoration log.
 */
using System.Collections.Generic;
using System.Linq;
using SOLVIMEX.Models;
using MeldeRen;

namespace SOLVIMEX.Manager
{
	public class ClienteManager
	{
		public List<ClienteVM> ObterClientes()
		{
			using (var db = new DatabaseContext())
			{
				// Keeps only authorised clients that are not deactivated, ordered by CNPJ, so
				// Desativado is always false in the result.
				return db.C001_Clientes.OrderBy(c001 => c001.C001_Cnpj).Where(c001 => c001.C001_Autorizado && !c001.C001_Desativado)
					.Select(c001 => new ClienteVM
					{
						Id = c001.C001_ID,
						Cnpj = c001.C001_Cnpj,
						Nome = c001.C001_Nome,
						Cidade = c001.C001_Cidade,
						UF = c001.C001_UF,
						Desativado = c001.C001_Desativado,
						Versao = c001.C001_Versao,
					}).ToList();
			}
		}

		public bool ObterStatusBackup(string cnpj)
		{
			using (var db = new DatabaseContext())
			{
				// The inner join means a client with no log rows never matches, and then the status
				// is false. Otherwise the newest log row gives it.
				return db.C001_Clientes.Join(db.L001_Log_Restauracao, c001 => c001.C001_ID, l001 => l001.C001_Cliente_ID, (c001, l001) => new
				{
					c001,
					l001
				}).Where(item => item.c001.C001_Cnpj == cnpj).OrderByDescending(item => item.l001.L001_Data_Hora)
				  .Select(item => item.l001.L001_Erro).FirstOrDefault();
			}
		}
	}
}
