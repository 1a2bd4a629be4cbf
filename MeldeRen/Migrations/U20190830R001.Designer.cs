namespace MeldeRen.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class U20190830R001 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(U20190830R001));

        string IMigrationMetadata.Id
        {
            get { return "201908301936393_U20190830-R001"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
