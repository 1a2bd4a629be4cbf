using System;
using System.Data.Entity.Migrations;
    
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.C001_Clientes",
                c => new
                    {
                        C001_ID = c.Int(nullable: false, identity: true),
                        C001_Codigo = c.String(nullable: false, maxLength: 14, unicode: false),
                        C001_Nome = c.String(maxLength: 100, unicode: false),
                        C001_BL = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.C001_ID);
            
            CreateTable(
                "dbo.L001_Log_Restauracao",
                c => new
                    {
                        L001_ID = c.Int(nullable: false, identity: true),
                        C001_ClienteID = c.Int(nullable: false),
                        L001_DT_Log = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L001_Texto = c.String(nullable: false, maxLength: 60, unicode: false),
                        Compilacao_Atual = c.String(maxLength: 8000, unicode: false),
                        Mudancas_Bancodados = c.Boolean(nullable: false),
                        Observacao = c.String(maxLength: 8000, unicode: false),
                        DataCriacao = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.L001_ID)
                .ForeignKey("dbo.C001_Clientes", t => t.C001_ClienteID)
                .Index(t => t.C001_ClienteID);
            
            CreateTable(
                "dbo.L002_Log_Login",
                c => new
                    {
                        L002_ID = c.Int(nullable: false, identity: true),
                        U001_Usuario_ID = c.Int(nullable: false),
                        L002_DTLog = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.L002_ID)
                .ForeignKey("dbo.U001_Usuarios", t => t.U001_Usuario_ID)
                .Index(t => t.U001_Usuario_ID);
            
            CreateTable(
                "dbo.U001_Usuarios",
                c => new
                    {
                        U001_ID = c.Int(nullable: false, identity: true),
                        U001_Login = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_Nome = c.String(nullable: false, maxLength: 20, unicode: false),
                        U001_Senha = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_Email = c.String(nullable: false, maxLength: 100, unicode: false),
                        U001_DTAtualizacao = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        U001_BL = c.Boolean(nullable: false),
                        U002_Perfil_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.U001_ID)
                .ForeignKey("dbo.U002_Perfil_Usuario", t => t.U002_Perfil_ID)
                .Index(t => t.U002_Perfil_ID);
            
            CreateTable(
                "dbo.U002_Perfil_Usuario",
                c => new
                    {
                        U002_ID = c.Int(nullable: false),
                        U002_Perfil = c.String(nullable: false, maxLength: 40, unicode: false),
                    })
                .PrimaryKey(t => t.U002_ID);
            
            CreateTable(
                "dbo.L003_Log_Tabela",
                c => new
                    {
                        L003_ID = c.Int(nullable: false, identity: true),
                        L003_DTAtualizacao = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L003_Descricao = c.String(maxLength: 8000, unicode: false),
                        L003_SQLGerado = c.String(maxLength: 8000, unicode: false),
                        L003_SQLAplicado = c.String(maxLength: 8000, unicode: false),
                        L003_Erros = c.String(maxLength: 8000, unicode: false),
                    })
                .PrimaryKey(t => t.L003_ID);
            
            CreateTable(
                "dbo.S001_Parametros",
                c => new
                    {
                        S001_ID = c.Int(nullable: false, identity: true),
                        S001_Nome = c.String(nullable: false, maxLength: 50, unicode: false),
                        S001_Chave = c.String(nullable: false, maxLength: 50, unicode: false),
                        S001_Grupo = c.String(nullable: false, maxLength: 20, unicode: false),
                        S001_Login = c.String(nullable: false, maxLength: 60, unicode: false),
                        Senha = c.Int(nullable: false),
                        SenhaCriptografada = c.Boolean(nullable: false),
                        EntendeValores = c.Boolean(nullable: false),
                        S001_Valor = c.String(nullable: false, maxLength: 100, unicode: false),
                        S001_Tipo_Dado = c.String(nullable: false, maxLength: 10, unicode: false),
                        Data = c.DateTime(precision: 7, storeType: "datetime2"),
                        CaminhoArquivoBackup = c.String(maxLength: 20, unicode: false),
                        CaminhoArquivoBackupLog = c.String(maxLength: 20, unicode: false),
                        CaminhoRelativoWEB = c.String(maxLength: 20, unicode: false),
                        HoraBackup = c.Int(),
                        BoolUsarCamData = c.Boolean(),
                        BL_Ativado = c.Boolean(),
                        ValorMinimo = c.String(maxLength: 50, unicode: false),
                        ValorMaximo = c.String(maxLength: 50, unicode: false),
                        ReiniciaApp = c.Boolean(nullable: false),
                        DDLQueryClausula = c.String(maxLength: 100, unicode: false),
                        ValorQueryClausula = c.Int(nullable: false),
                        NumOrdem = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.S001_ID);
            
            CreateTable(
                "dbo.S002_Estatisticas",
                c => new
                    {
                        S002_ID = c.Int(nullable: false, identity: true),
                        Clientes = c.Int(nullable: false),
                        Fornecedores = c.Int(nullable: false),
                        Funcionarios = c.Int(nullable: false),
                        Usuarios = c.Int(nullable: false),
                        S002_Data = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.S002_ID);
            
            CreateTable(
                "dbo.S003_Notificacoes",
                c => new
                    {
                        S003_ID = c.Int(nullable: false, identity: true),
                        U001_Login = c.String(nullable: false, maxLength: 40, unicode: false),
                        S003_Mensagem = c.String(nullable: false, maxLength: 8000, unicode: false),
                        S004_Tipo_Notificacao_ID = c.Int(nullable: false),
                        S003_DT_Alteracao = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.S003_ID)
                .ForeignKey("dbo.S004_Tipo_Notificacao", t => t.S004_Tipo_Notificacao_ID)
                .Index(t => t.S004_Tipo_Notificacao_ID);
            
            CreateTable(
                "dbo.S004_Tipo_Notificacao",
                c => new
                    {
                        S004_ID = c.Int(nullable: false),
                        S004_Tipo = c.String(nullable: false, maxLength: 20, unicode: false),
                        S004_Descricao = c.String(nullable: false, maxLength: 60, unicode: false),
                    })
                .PrimaryKey(t => t.S004_ID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.S003_Notificacoes", "S004_Tipo_Notificacao_ID", "dbo.S004_Tipo_Notificacao");
            DropForeignKey("dbo.U001_Usuarios", "U002_Perfil_ID", "dbo.U002_Perfil_Usuario");
            DropForeignKey("dbo.L002_Log_Login", "U001_Usuario_ID", "dbo.U001_Usuarios");
            DropForeignKey("dbo.L001_Log_Restauracao", "C001_ClienteID", "dbo.C001_Clientes");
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
