/*
 * Adds the C001_Versao column to dbo.C001_Clientes in Up, and removes it in Down.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20171207R001 : DbMigration
    {
        public override void Up()
        {
            // Setting unicode to false makes this a varchar column of at most 20 characters.
            AddColumn("dbo.C001_Clientes", "C001_Versao", c => c.String(maxLength: 20, unicode: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_Versao");
        }
    }
}
