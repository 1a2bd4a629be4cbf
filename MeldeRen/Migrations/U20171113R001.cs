/*
 * Adds the C001_Cidade and C001_UF columns to dbo.C001_Clientes in Up, and drops them again in
 * Down.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20171113R001 : DbMigration
    {
        public override void Up()
        {
            // Setting unicode to false makes both columns varchar, capped at 200 and 2 characters.
            AddColumn("dbo.C001_Clientes", "C001_Cidade", c => c.String(maxLength: 200, unicode: false));
            AddColumn("dbo.C001_Clientes", "C001_UF", c => c.String(maxLength: 2, unicode: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.C001_Clientes", "C001_UF");
            DropColumn("dbo.C001_Clientes", "C001_Cidade");
        }
    }
}
