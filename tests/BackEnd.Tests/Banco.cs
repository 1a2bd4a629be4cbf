using MeldeRen;

namespace BackEnd.Tests
{
	/// <summary>
	/// The tests' database (App.config): migrated and seeded on first use.
	/// </summary>
	public static class Banco
	{
		public static void Preparar()
		{
			using (var db = new DatabaseContext())
				db.Database.Initialize(false);
		}
	}
}
