/*
 * Adds C001_Autorizado to dbo.C001_Clientes as a NOT NULL boolean column in Up, and Down drops it,
 * undoing the change.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20171204R001 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.C001_Clientes", "C001_Autorizado", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_Autorizado");
        }
    }
}
