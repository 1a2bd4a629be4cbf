/*
 * Stand-in for SQL Server, which cannot run on this machine. Registered in the config as the EF6
 * provider of "System.Data.SqlClient", it keeps SQL Server's provider manifest (token "2012"), so
 * the model, its EDMX and the migrations' Targets are exactly SQL Server's, and hands connections,
 * commands and database creation to the MySQL provider, which runs them on MariaDB.
 */
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace SqlServerStandIn
{
	public sealed class SqlServerStandInServices : DbProviderServices
	{
		public const string InvariantName = "System.Data.SqlClient";
		internal const string ManifestToken = "2012";

		public static readonly SqlServerStandInServices Instance = new SqlServerStandInServices();

		private readonly MySqlProviderServices mySql = new MySqlProviderServices();

		private SqlServerStandInServices()
		{
			AcceptUtf8Mb3();

			AddDependencyResolver(new SingletonDependencyResolver<DbProviderFactory>(MySqlClientFactory.Instance, InvariantName));
			AddDependencyResolver(new SingletonDependencyResolver<IProviderInvariantName>(new ProviderInvariantName(), MySqlClientFactory.Instance));
			AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(() => new StandInMigrationSqlGenerator(), InvariantName));
		}

		protected override string GetDbProviderManifestToken(DbConnection connection)
		{
			return ManifestToken;
		}

		protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
		{
			return System.Data.Entity.SqlServer.SqlProviderServices.Instance.GetProviderManifest(manifestToken);
		}

		protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
		{
			return mySql.CreateCommandDefinition(providerManifest, commandTree);
		}

		protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			return mySql.DatabaseExists(connection, commandTimeout, storeItemCollection);
		}

		protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			mySql.CreateDatabase(connection, commandTimeout, storeItemCollection);
		}

		protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			mySql.DeleteDatabase(connection, commandTimeout, storeItemCollection);
		}

		/// <summary>
		/// MariaDB names its system columns' character set "utf8mb3", which MySql.Data 6.9.5 does
		/// not know; it is the same set as "utf8".
		/// </summary>
		private static void AcceptUtf8Mb3()
		{
			var mapa = (System.Collections.IDictionary)typeof(MySqlConnection).Assembly
				.GetType("MySql.Data.MySqlClient.CharSetMap")
				.GetField("mapping", BindingFlags.NonPublic | BindingFlags.Static)
				.GetValue(null);
			if (mapa != null && !mapa.Contains("utf8mb3"))
				mapa["utf8mb3"] = mapa["utf8"];
		}

		private sealed class ProviderInvariantName : IProviderInvariantName
		{
			public string Name
			{
				get { return InvariantName; }
			}
		}
	}
}
