/*
 * Builds the statistics list. Stored snapshot rows are read newest first, and each is copied into
 * a new EstatisticasVM together with two counts taken from the restoration log. All queries run on
 * one context, which is disposed when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLVIMEX.Models;
using MeldeRen;

namespace SOLVIMEX.Manager
{
	public class EstatisticaManager
	{
		public List<EstatisticasVM> ObterEstatisticas()
		{
			var estatisticas = new List<EstatisticasVM>();

			using (var db = new DatabaseContext())
			{
				// ToList materialises the snapshots, so the loop can issue more queries on the
				// same context without a reader still open.
				var dadosEstatisticas = db.S002_Estatisticas.OrderByDescending(s002 => s002.S002_Data_Hora)
				.Select(s002 => new EstatisticasVM
				{
					QuantidadeRestauracao = s002.S002_Quantidade_Restauracao,
					QuantidadeAlertas = s002.S002_Quantidade_Alertas,
					QuantidadeClientes = s002.S002_Quantidade_Clientes,
					QuantidadeErros = s002.S002_Quantidade_Erros,
					DataHora = s002.S002_Data_Hora
				}).ToList();

				foreach (var itemEstatisticas in dadosEstatisticas)
				{
					// Counts log rows whose information contains Downloading and that are not
					// flagged as errors, except the exact text "Downloading falhou". For example,
					// "Downloading 40%", "Downloading falhou" and an errored "Downloading" give 1.
					// The filter ignores the snapshot, so every entry gets the same count.
					var estatisticaDownload = db.L001_Log_Restauracao.Where(l001 => l001.L001_Informacao.Contains("Downloading") &&
																					l001.L001_Informacao != "Downloading falhou" &&
																					l001.L001_Erro == false).ToList();

					// Counts rows whose message contains Aguardando, whatever their error flag.
					var estatisticaAguardando = db.L001_Log_Restauracao.Where(l001 => l001.L001_Mensagem.Contains("Aguardando")).ToList();

					estatisticas.Add(new EstatisticasVM
					{
						QuantidadeRestauracao = itemEstatisticas.QuantidadeRestauracao,
						QuantidadeAlertas = itemEstatisticas.QuantidadeAlertas,
						QuantidadeClientes = itemEstatisticas.QuantidadeClientes,
						QuantidadeDownloading = estatisticaDownload.Count(),
						QuantidadeErros = itemEstatisticas.QuantidadeErros,
						QuantidadeAguardando = estatisticaAguardando.Count,
						DataHora = itemEstatisticas.DataHora
					});
				}

				// With no snapshot rows, the result is an empty list rather than null.
				return estatisticas;
			}
		}
	}
}
