/*
 * Reports the size, free space and used space of one fixed drive, in megabytes. The figures are
 * formatted strings and are returned in a ServerHdVM.
 */
using System;
using System.IO;
using System.Linq;
using SOLVIMEX.Models;
using TechShop.Framework.Infra.Extensions;

namespace SOLVIMEX
{
	public class Treatments
	{
		public ServerHdVM GetSpaceHD(string letterUnit)
		{
			var serverHD = new ServerHdVM();
			var drives = DriveInfo.GetDrives();

			try
			{
				// The name must match exactly, as in "C:\", so "C:" or "c:\" finds no drive and
				// every field stays null.
				var detailsDrive = drives.Where(itemDrive => itemDrive.DriveType == DriveType.Fixed &&
																 itemDrive.Name.Equals(letterUnit));
				foreach (var drive in detailsDrive)
				{
					if (drive.IsReady)
					{
						// Bytes are divided twice by 1024 with integer division. For example,
						// 500107862016 bytes gives 476940, which prints as "476,940" with the
						// current culture's separator, and a zero value prints as an empty string.
						serverHD.Total = string.Format("{0:#,###}", drive.TotalSize / 1024 / 1024);
						serverHD.Disponivel = string.Format("{0:#,###}", drive.AvailableFreeSpace / 1024 / 1024);
						serverHD.Ocupado = string.Format("{0:#,###}", (drive.TotalSize - drive.AvailableFreeSpace) / 1024 / 1024);
					}
				}

				return serverHD;
			}
			catch (Exception ex)
			{
				// Failures are rethrown as a plain Exception whose text is built from FullMessage.
				throw new Exception($"Erro: {ex.FullMessage()}");
			}
		}
	}
}
