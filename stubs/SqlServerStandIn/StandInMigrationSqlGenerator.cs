/*
 * Part of the SQL Server stand-in: the MySQL migration generator, with SQL Server store types
 * turned into MariaDB ones before each column is written.
 */
using System.Data.Entity.Core.Common;
using System.Data.Entity.SqlServer;
using System.Data.Entity.Migrations.Model;
using MySql.Data.Entity;

namespace SqlServerStandIn
{
	public class StandInMigrationSqlGenerator : MySqlMigrationSqlGenerator
	{
		private static readonly DbProviderManifest SqlServer = SqlProviderServices.Instance.GetProviderManifest(SqlServerStandInServices.ManifestToken);

		protected override string Generate(ColumnModel op)
		{
			// Without an explicit store type, the column gets SQL Server's type for its model type.
			var tipo = (op.StoreType ?? SqlServer.GetStoreType(op.TypeUsage).EdmType.Name).ToLowerInvariant();

			if (tipo == "datetime2")
			{
				op.StoreType = "datetime";
				if (!op.Precision.HasValue)
					op.Precision = 7;
			}
			else if (tipo == "bit")
				op.StoreType = "tinyint(1)";
			else if (tipo.EndsWith("(max)"))
				op.StoreType = tipo.StartsWith("varbinary") ? "longblob" : "longtext";
			else if (tipo.Contains("varchar") && op.ClrType == typeof(string) && op.MaxLength > 4000)
			{
				op.StoreType = "text";
				op.MaxLength = null;
			}

			return base.Generate(op);
		}
	}
}
