/*
 * Adds the non-nullable integer L004_PosicaoChunck to dbo.L004_Solicitacoes_Download on upgrade
 * and drops it again on rollback.
 */
namespace MeldeRen.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class U20190830R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.L004_Solicitacoes_Download", "L004_PosicaoChunck", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.L004_Solicitacoes_Download", "L004_PosicaoChunck");
        }
    }
}
