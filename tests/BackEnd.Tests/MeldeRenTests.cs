/*
 * Unit tests for the mapping helpers: enum descriptions, column and key metadata read from POCO
 * attributes, the foreign path in ModelPropertyAttribute, reading an import file, and turning a
 * list into a DataTable for SqlBulkCopy. Apart from the last test, which only builds objects, none
 * of them touches a database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization;
using MeldeRen.Attributes;
using MeldeRen.Extensions;
using MeldeRen.POCO;
using MeldeRen.POCO.Enum;
using MeldeRen.Utils;
using Xunit;

namespace BackEnd.Tests
{
	public class MeldeRenTests
	{
		/// <summary>
		/// Linha's attributes drive the bulk copy test: only its DataMember properties become
		/// columns, so Observacao and Nome are left out and Id is renamed Codigo.
		/// </summary>
		[DataContract]
		private class Linha
		{
			public string Observacao { get; set; }

			[Key, DatabaseGenerated(DatabaseGeneratedOption.None), DataMember, Column("Codigo")]
			public int Id { get; set; }

			[DataMember]
			public int? Quantidade { get; set; }

			[ModelProperty("Cliente.Nome", "C001_ID")]
			public string Nome { get; set; }
		}

		[Fact]
		public void EnumDescriptions()
		{
			// Keys are the enum's underlying values and values are their descriptions.
			var perfis = EnumExtensions.ValuesToDictionary(typeof(U002_Perfil_Usuario_ENUM));

			Assert.Equal(new[] { 1, 2, 3, 4 }, perfis.Keys);
			Assert.Equal("Administrador", perfis[1]);
			Assert.Equal("Suporte", perfis[4]);
			Assert.Equal("Alerta", S004_Tipo_Notificacao_ENUM.Alerta.GetEnumDescription());
			// A value with no named member falls back to its number as text.
			Assert.Equal("9", ((S004_Tipo_Notificacao_ENUM)9).GetEnumDescription());
			// A type that is not an enum is rejected.
			Assert.Throws<ArgumentException>(() => EnumExtensions.ValuesToDictionary(typeof(int)));
		}

		[Fact]
		public void MappingMetadataOfThePocos()
		{
			var clienteId = typeof(L001_Log_Restauracao).GetProperty("C001_Cliente_ID");
			// The column name differs from the property name, so it comes from the property's
			// mapping rather than its name.
			Assert.Equal("C001_ClienteID", clienteId.ColumnName());
			Assert.False(clienteId.IsKey());
			Assert.False(clienteId.IsAutoIncrement());

			// A whole-number key without DatabaseGenerated counts as auto-increment; None says no.
			Assert.True(typeof(C001_Clientes).GetProperty("C001_ID").IsAutoIncrement());
			Assert.False(typeof(U002_Perfil_Usuario).GetProperty("U002_ID").IsAutoIncrement());
			// The identity check is separate from IsAutoIncrement: U002_ID counts as an identity
			// column but not as auto-increment.
			Assert.True(typeof(U002_Perfil_Usuario).GetProperty("U002_ID").IsDbColmunIdentity());

			Assert.True(typeof(L003_Log_Tabela).GetProperty("L003_Mensagem").IsDbColumn());
			Assert.False(typeof(C001_Clientes).GetProperty("C001_Nome").IsDbColumn());
			Assert.Null(typeof(C001_Clientes).GetProperty("C001_Nome").GetModelProperty());
		}

		[Fact]
		public void ModelPropertySplitsTheForeignPath()
		{
			// The path "Cliente.Nome" is split at the dot: "Cliente" is the property and "Nome" is
			// the foreign key name, while the second argument, "C001_ID", becomes
			// PropertyFieldPkName.
			var atributo = typeof(Linha).GetProperty("Nome").GetModelProperty();

			Assert.True(atributo.IsForeignProperty());
			Assert.Equal("Cliente", atributo.GetPropertyName());
			Assert.Equal("Nome", atributo.GetForeignKeyName());
			Assert.Equal("C001_ID", atributo.PropertyFieldPkName);
			// Without a dot, the whole path is returned as the property name.
			Assert.Equal("Cliente.Nome", new ModelPropertyAttribute("Cliente.Nome").GetPropertyName());
			// A blank key name throws ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => new ModelPropertyAttribute("a.b", " "));
		}

		[Fact]
		public void DeserializerReadsAnImportFile()
		{
			var arquivo = Path.GetTempFileName();
			// Dates are in the /Date(milliseconds)/ form and \' escapes an apostrophe; Publish
			// comes back in local time, hence the ToUniversalTime in the assertion below.
			File.WriteAllText(arquivo, "{\"Table\":\"L003_Log_Tabela\",\"Version\":\"3\",\"Publish\":\"\\/Date(1514764800000)\\/\"," +
									   "\"Data\":[{\"L003_ID\":7,\"L003_Data_Hora\":\"\\/Date(1514764800000)\\/\",\"L003_Mensagem\":\"d\\'água\"}]}");
			try
			{
				var importado = Deserializer.DeserializerJsonFile<L003_Log_Tabela>(arquivo);

				Assert.Equal("L003_Log_Tabela", importado.Table);
				Assert.Equal("3", importado.Version);
				Assert.Equal(new DateTime(2018, 1, 1), importado.Publish.ToUniversalTime());
				Assert.Equal(7, importado.Data[0].L003_ID);
				Assert.Equal("d'água", importado.Data[0].L003_Mensagem);
			}
			finally
			{
				// The temporary file is deleted even when an assertion fails.
				File.Delete(arquivo);
			}
		}

		[Fact]
		public void CopyToDataTableBuildsColumnsKeyAndRows()
		{
			// The connection string is never opened; the SqlBulkCopy only collects the column
			// mappings.
			var copia = new SqlBulkCopy("Server=127.0.0.1");
			var linhas = new List<Linha> { new Linha { Observacao = "x", Id = 1, Quantidade = 5 }, new Linha { Id = 2 } };

			// CopyToDataTable adds one mapping to copia for each column it builds.
			var tabela = SqlBulk.CopyToDataTable("Linhas", linhas, ref copia);

			Assert.Equal(new[] { "Codigo", "Quantidade" }, new[] { tabela.Columns[0].ColumnName, tabela.Columns[1].ColumnName });
			Assert.Equal(2, tabela.Columns.Count);
			// The nullable int becomes an int column, and a null value is stored as DBNull.
			Assert.Equal(typeof(int), tabela.Columns["Quantidade"].DataType);
			Assert.Equal("Codigo", Assert.Single(tabela.PrimaryKey).ColumnName);
			Assert.Equal(2, copia.ColumnMappings.Count);
			Assert.Equal(1, tabela.Rows[0]["Codigo"]);
			Assert.Equal(5, tabela.Rows[0]["Quantidade"]);
			Assert.Equal(DBNull.Value, tabela.Rows[1]["Quantidade"]);
		}
	}
}
