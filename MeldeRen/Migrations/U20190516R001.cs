/*
 * Schema migration that adds one date column and five non-Unicode text columns to
 * dbo.L001_Log_Restauracao on upgrade, and removes exactly those six columns on rollback.
 */
namespace MeldeRen.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class U20190516R001 : DbMigration
    {
        public override void Up()
        {
            // Precision 7 gives SQL Server datetime2 with seven fractional-second digits.
            AddColumn("dbo.L001_Log_Restauracao", "L001_Data_Ultimo_Mestre", c => c.DateTime(precision: 7));
            // Time values are kept as varchar text of up to 8000 characters rather than as
            // numbers; 8000 is the largest fixed varchar length.
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Backup", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Compressao", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Upload", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Ultima_Restauracao", c => c.String(maxLength: 8000, unicode: false));
            AddColumn("dbo.L001_Log_Restauracao", "L001_MD5_Ultima_Compressao", c => c.String(maxLength: 8000, unicode: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up, so a rollback retraces the upgrade
            // step by step.
            DropColumn("dbo.L001_Log_Restauracao", "L001_MD5_Ultima_Compressao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Ultima_Restauracao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Upload");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Compressao");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Tempo_Mestre_Backup");
            DropColumn("dbo.L001_Log_Restauracao", "L001_Data_Ultimo_Mestre");
        }
    }
}
