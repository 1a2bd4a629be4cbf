/*
 * Migration settings for DatabaseContext: model changes may be applied automatically, and Seed
 * inserts the initial rows after every migration run, in the order shown.
 */
namespace MeldeRen.Migrations
{
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<DatabaseContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(DatabaseContext context)
        {
            InitialData.InsertU002Data(context);
            InitialData.InsertU001Data(context);
            InitialData.InsertS004Data(context);
        }
    }
}
