/*
 * Adds the download-request table L004_Solicitacoes_Download, each row tied to a client through
 * C001_ClienteID. Down undoes it in reverse: foreign key, then index, then table.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20180202R001 : DbMigration
    {
        public override void Up()
        {
            // Same client foreign key as the restore log, indexed and without cascade delete;
            // L004_Tipo is a plain int that the tests read back as the backup type, 2 showing as
            // "Diferencial".
            CreateTable(
                "dbo.L004_Solicitacoes_Download",
                c => new
                    {
                        L004_ID = c.Int(nullable: false, identity: true),
                        C001_ClienteID = c.Int(nullable: false),
                        L004_Data_Hora = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        L004_Informacao = c.String(nullable: false, maxLength: 100, unicode: false),
                        L004_StackTrace = c.String(maxLength: 8000, unicode: false),
                        L004_Tipo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.L004_ID)
                .ForeignKey("dbo.C001_Clientes", t => t.C001_ClienteID)
                .Index(t => t.C001_ClienteID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.L004_Solicitacoes_Download", "C001_ClienteID", "dbo.C001_Clientes");
            DropIndex("dbo.L004_Solicitacoes_Download", new[] { "C001_ClienteID" });
            DropTable("dbo.L004_Solicitacoes_Download");
        }
    }
}
