/*
 * Adds two int columns to dbo.L001_Log_Restauracao in Up, and Down drops them in reverse order.
 */
namespace MeldeRen.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class U20171130R001 : DbMigration
    {
        public override void Up()
        {
            // No nullable argument is given, so existing rows hold NULL in both new columns.
            AddColumn("dbo.L001_Log_Restauracao", "L001_Quantidade_Total_Chuncks", c => c.Int());
            AddColumn("dbo.L001_Log_Restauracao", "L001_Solicitacao_Novo_Backup", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.L001_Log_Restauracao", "L001_Solicitacao_Novo_Backup");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Quantidade_Total_Chuncks");
        }
    }
}
