/*
 * Creates the first schema as an Entity Framework 6 migration: Up creates ten tables and Down
 * removes them. Restore logs hang off C001_Clientes, login logs off U001_Usuarios, users off
 * U002_Perfil_Usuario and notifications off S004_Tipo_Notificacao, each through an int foreign key
 * that also gets its own index. Strings use unicode: false, so they map to varchar, and every date
 * column is datetime2 with precision 7.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Every key column is an identity except those of the two lookup tables,
        /// U002_Perfil_Usuario and S004_Tipo_Notificacao, whose ids are supplied by whatever
        /// inserts their rows.
        /// </summary>
        public override void Up()
        {
            // C001_Cnpj is required and capped at 14 characters, the length of a CNPJ written as
            // digits only, so the mask must be stripped before storing; C001_Desativado is a
            // non-null flag.
            CreateTable(
                "dbo.C001_Clientes",
                c => new
                    {
                        C001_ID = c.Int(nullable: false, identity: true),
                        C001_Cnpj = c.String(nullable: false, maxLength: 14, unicode: false),
                        C001_Nome = c.String(maxLength: 100, unicode: false),
                        C001_Desativado = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.C001_ID);
            
            // L001_Mensagem is required and short (60), while L001_Informacao and L001_StackTrace
            // may be null and reach 8000, the largest sized varchar SQL Server allows;
            // L001_Data_Hora_Comunicacao is the only nullable date. The foreign key keeps the
            // default of no cascade delete, so the database refuses to delete a client that still
            // has restore logs.
            CreateTable(
                "dbo.L001_Log_Restauracao",
                c => new
                    {
                        L001_ID = c.Int(nullable: false, identity: true),
                        C001_ClienteID = c.Int(nullable: false),
                        L001_Data_Hora = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L001_Mensagem = c.String(nullable: false, maxLength: 60, unicode: false),
                        L001_Informacao = c.String(maxLength: 8000, unicode: false),
                        L001_Erro = c.Boolean(nullable: false),
                        L001_StackTrace = c.String(maxLength: 8000, unicode: false),
                        L001_Data_Hora_Comunicacao = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.L001_ID)
                .ForeignKey("dbo.C001_Clientes", t => t.C001_ClienteID)
                .Index(t => t.C001_ClienteID);
            
            // Each login row points at a user through U001_Usuario_ID; without cascade delete, a
            // user with login rows cannot be deleted while those rows remain.
            CreateTable(
                "dbo.L002_Log_Login",
                c => new
                    {
                        L002_ID = c.Int(nullable: false, identity: true),
                        U001_Usuario_ID = c.Int(nullable: false),
                        L002_Data_Hora_Login = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.L002_ID)
                .ForeignKey("dbo.U001_Usuarios", t => t.U001_Usuario_ID)
                .Index(t => t.U001_Usuario_ID);
            
            // U001_Nome, U001_Usuario, U001_Senha and U001_Email are all required, but no unique
            // index is declared on login or email. Every user needs a profile through
            // U002_Perfil_ID.
            CreateTable(
                "dbo.U001_Usuarios",
                c => new
                    {
                        U001_ID = c.Int(nullable: false, identity: true),
                        U001_Nome = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_Usuario = c.String(nullable: false, maxLength: 20, unicode: false),
                        U001_Senha = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_Email = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_Data_Cadastro = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        U001_Desativado = c.Boolean(nullable: false),
                        U002_Perfil_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.U001_ID)
                .ForeignKey("dbo.U002_Perfil_Usuario", t => t.U002_Perfil_ID)
                .Index(t => t.U002_Perfil_ID);
            
            // U002_ID has no identity, so profile rows carry explicit ids; only
            // U001_Usuarios.U002_Perfil_ID refers to them.
            CreateTable(
                "dbo.U002_Perfil_Usuario",
                c => new
                    {
                        U002_ID = c.Int(nullable: false),
                        U002_Nome = c.String(nullable: false, maxLength: 40, unicode: false),
                    })
                .PrimaryKey(t => t.U002_ID);
            
            // No foreign keys; every text column is nullable varchar(8000), so only the id and
            // L003_Data_Hora are required.
            CreateTable(
                "dbo.L003_Log_Tabela",
                c => new
                    {
                        L003_ID = c.Int(nullable: false, identity: true),
                        L003_Data_Hora = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L003_Versao_Anterior = c.String(maxLength: 8000, unicode: false),
                        L003_Versao_Atualizada = c.String(maxLength: 8000, unicode: false),
                        L003_Tabela_Atualizada = c.String(maxLength: 8000, unicode: false),
                        L003_Mensagem = c.String(maxLength: 8000, unicode: false),
                    })
                .PrimaryKey(t => t.L003_ID);
            
            // Connection fields, S001_Caminho_Restauracao and S001_Intervalo_Restauracao (10
            // characters) are required; the email port and the two email flags are declared
            // without nullable: false and may be null, as may S001_Proxima_Execucao.
            // S001_Senha_Banco holds the encrypted text, and Cripto keeps a text's length, so a
            // plain password up to 60 characters fits.
            CreateTable(
                "dbo.S001_Parametros",
                c => new
                    {
                        S001_ID = c.Int(nullable: false, identity: true),
                        S001_Servidor_Banco = c.String(nullable: false, maxLength: 50, unicode: false),
                        S001_Banco_Dados = c.String(nullable: false, maxLength: 50, unicode: false),
                        S001_Usuario_Banco = c.String(nullable: false, maxLength: 20, unicode: false),
                        S001_Senha_Banco = c.String(nullable: false, maxLength: 60, unicode: false),
                        S001_Quantidade_Diretorio = c.Int(nullable: false),
                        S001_Permite_Diferencial = c.Boolean(nullable: false),
                        S001_Substituir_Banco = c.Boolean(nullable: false),
                        S001_Caminho_Restauracao = c.String(nullable: false, maxLength: 100, unicode: false),
                        S001_Intervalo_Restauracao = c.String(nullable: false, maxLength: 10, unicode: false),
                        S001_Proxima_Execucao = c.DateTime(precision: 7, storeType: "datetime2"),
                        S001_Host_Email = c.String(maxLength: 20, unicode: false),
                        S001_Usuario_Email = c.String(maxLength: 20, unicode: false),
                        S001_Senha_Email = c.String(maxLength: 20, unicode: false),
                        S001_Porta_Email = c.Int(),
                        S001_SSL_Email = c.Boolean(),
                        S001_Autentic_Email = c.Boolean(),
                        S001_Email_Destinatario1 = c.String(maxLength: 50, unicode: false),
                        S001_Email_Destinatario2 = c.String(maxLength: 50, unicode: false),
                        S001_Enviar_Email = c.Boolean(nullable: false),
                        S001_Azure_Container = c.String(maxLength: 100, unicode: false),
                        S001_Tipo_Nuvem = c.Int(nullable: false),
                        S001_Quantidade_Threads = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.S001_ID);
            
            // All counts and S002_Data_Hora are required with no database default; rows added
            // through the model get 0 for any count left unset, as in the tests.
            CreateTable(
                "dbo.S002_Estatisticas",
                c => new
                    {
                        S002_ID = c.Int(nullable: false, identity: true),
                        S002_Quantidade_Clientes = c.Int(nullable: false),
                        S002_Quantidade_Erros = c.Int(nullable: false),
                        S002_Quantidade_Alertas = c.Int(nullable: false),
                        S002_Quantidade_Restauracao = c.Int(nullable: false),
                        S002_Data_Hora = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.S002_ID);
            
            // S003_Titulo is required, so saving a notification without a title fails at the
            // database; the tests expect that column name in the error text.
            CreateTable(
                "dbo.S003_Notificacoes",
                c => new
                    {
                        S003_ID = c.Int(nullable: false, identity: true),
                        S003_Titulo = c.String(nullable: false, maxLength: 40, unicode: false),
                        S003_Conteudo = c.String(nullable: false, maxLength: 8000, unicode: false),
                        S004_Tipo_Notificacao_ID = c.Int(nullable: false),
                        S003_Data_Notificacao = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.S003_ID)
                .ForeignKey("dbo.S004_Tipo_Notificacao", t => t.S004_Tipo_Notificacao_ID)
                .Index(t => t.S004_Tipo_Notificacao_ID);
            
            // S004_ID has no identity, so notification kinds are inserted with fixed ids that
            // S003_Notificacoes refers to.
            CreateTable(
                "dbo.S004_Tipo_Notificacao",
                c => new
                    {
                        S004_ID = c.Int(nullable: false),
                        S004_Tipo = c.String(nullable: false, maxLength: 20, unicode: false),
                        S004_Icone = c.String(nullable: false, maxLength: 60, unicode: false),
                    })
                .PrimaryKey(t => t.S004_ID);
            
        }
        
        public override void Down()
        {
            // Removing all four foreign keys first lets the tables be dropped in any order;
            // otherwise dropping a table still referenced by another would fail.
            DropForeignKey("dbo.S003_Notificacoes", "S004_Tipo_Notificacao_ID", "dbo.S004_Tipo_Notificacao");
            DropForeignKey("dbo.U001_Usuarios", "U002_Perfil_ID", "dbo.U002_Perfil_Usuario");
            DropForeignKey("dbo.L002_Log_Login", "U001_Usuario_ID", "dbo.U001_Usuarios");
            DropForeignKey("dbo.L001_Log_Restauracao", "C001_ClienteID", "dbo.C001_Clientes");
            // These are the indexes Up's Index calls created on the foreign key columns.
            DropIndex("dbo.S003_Notificacoes", new[] { "S004_Tipo_Notificacao_ID" });
            DropIndex("dbo.U001_Usuarios", new[] { "U002_Perfil_ID" });
            DropIndex("dbo.L002_Log_Login", new[] { "U001_Usuario_ID" });
            DropIndex("dbo.L001_Log_Restauracao", new[] { "C001_ClienteID" });
            DropTable("dbo.S004_Tipo_Notificacao");
            DropTable("dbo.S003_Notificacoes");
            DropTable("dbo.S002_Estatisticas");
            DropTable("dbo.S001_Parametros");
            DropTable("dbo.L003_Log_Tabela");
            DropTable("dbo.U002_Perfil_Usuario");
            DropTable("dbo.U001_Usuarios");
            DropTable("dbo.L002_Log_Login");
            DropTable("dbo.L001_Log_Restauracao");
            DropTable("dbo.C001_Clientes");
        }
    }
}
