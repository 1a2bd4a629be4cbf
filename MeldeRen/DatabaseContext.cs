/*
 * Entity Framework context that exposes one DbSet per table (clients, logs, system and user
 * tables) and fixes how those tables map to SQL Server. OnModelCreating makes every string column
 * varchar and every DateTime column datetime2. It also declares the required one-to-many links
 * with cascade delete turned off and registers the migrations initializer. InitialData and
 * SeedFile fill the tables through this context.
 */
#region

using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

#endregion

namespace MeldeRen
{
    public class DatabaseContext : DbContext
    {
        /// <summary>
        /// Reads the connection string entry named DatabaseContext from the application config
        /// file.
        /// </summary>
        public DatabaseContext() : base("name=DatabaseContext")
        {
        }

        public virtual DbSet<POCO.C001_Clientes> C001_Clientes { get; set; }

        public virtual DbSet<POCO.L001_Log_Restauracao> L001_Log_Restauracao { get; set; }

        public virtual DbSet<POCO.L002_Log_Login> L002_Log_Login { get; set; }

        public virtual DbSet<POCO.L003_Log_Tabela> L003_Log_Tabela { get; set; }

        public virtual DbSet<POCO.L004_Solicitacoes_Download> L004_Solicitacoes_Download { get; set; }

        public virtual DbSet<POCO.S001_Parametros> S001_Parametros { get; set; }

        public virtual DbSet<POCO.S002_Estatisticas> S002_Estatisticas { get; set; }

        public virtual DbSet<POCO.S003_Notificacoes> S003_Notificacoes { get; set; }

        public virtual DbSet<POCO.S004_Tipo_Notificacao> S004_Tipo_Notificacao { get; set; }

        public virtual DbSet<POCO.U001_Usuarios> U001_Usuarios { get; set; }

        public virtual DbSet<POCO.U002_Perfil_Usuario> U002_Perfil_Usuario { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Strings map to non-Unicode varchar instead of nvarchar. DateTime2 also accepts dates
            // before 1753, which a plain datetime column rejects, such as an unset DateTime
            // (0001-01-01).
            modelBuilder.Properties<string>()
                .Configure(c => c.HasColumnType("varchar"));
            modelBuilder.Properties<System.DateTime>().Configure(c => c.HasColumnType("DateTime2"));
            
            // Each link below is required, so a child row cannot exist without its parent. Cascade
            // delete is off, so the database refuses to delete a client, notification type, user
            // or profile that still has child rows.
            modelBuilder.Entity<POCO.C001_Clientes>()
                .HasMany(e => e.L001_Log_Restauracao)
                .WithRequired(e => e.C001_Clientes)
                .HasForeignKey(e => e.C001_Cliente_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<POCO.C001_Clientes>()
                .HasMany(e => e.L004_Solicitacoes_Download)
                .WithRequired(e => e.C001_Clientes)
                .HasForeignKey(e => e.C001_Cliente_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<POCO.S004_Tipo_Notificacao>()
                .HasMany(e => e.S003_Notificacoes)
                .WithRequired(e => e.S004_Tipo_Notificacao)
                .HasForeignKey(e => e.S004_Tipo_Notificacao_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<POCO.U001_Usuarios>()
                .HasMany(e => e.L002_Log_Login)
                .WithRequired(e => e.U001_Usuarios)
                .HasForeignKey(e => e.U001_Usuario_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<POCO.U002_Perfil_Usuario>()
                .HasMany(e => e.U001_Usuarios)
                .WithRequired(e => e.U002_Perfil_Usuario)
                .HasForeignKey(e => e.U002_Perfil_ID)
                .WillCascadeOnDelete(false);

            // Registers an initializer that applies the pending migrations from
            // Migrations.Configuration when the context is first used.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<DatabaseContext, Migrations.Configuration>());
        }
    }
}
