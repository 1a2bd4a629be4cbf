/*
 * Adds the L001_Data_Solicitacao_Novo_Backup column to dbo.L001_Log_Restauracao in Up, and drops
 * it in Down.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20171206R001 : DbMigration
    {
        public override void Up()
        {
            // Stored as datetime2 with precision 7, which is 100-nanosecond resolution.
            AddColumn("dbo.L001_Log_Restauracao", "L001_Data_Solicitacao_Novo_Backup", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.L001_Log_Restauracao", "L001_Data_Solicitacao_Novo_Backup");
        }
    }
}
