#region

using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

#endregion

namespace MeldeRen.Utils
{
    /// <summary>
    ///     Classe de deserialização dos arquivos contidos na pasta de Seed
    /// </summary>
    public static class Deserializer
    {
        public static ImportBase<T> DeserializerJsonFile<T>(string localFile) where T : class
        {
            string content;
            using (var reader = File.OpenText(localFile)) //Abertura do Arquivo JSON
            {
                System.Console.WriteLine("\\n\\n-------------------------------------");
                System.Console.WriteLine("File: " + localFile + "\\n\\n");

                content = reader.ReadToEnd().Replace("\\'", "'"); //Leitura do Arquivo JSON
            }
            var ser = new DataContractJsonSerializer(typeof(ImportBase<T>)); //Deserealizador do Objeto

            return (ImportBase<T>) ser.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(content)));
        }

        public static T DeserializerJsonContent<T>(string content) where T : class
        {
            var ser = new DataContractJsonSerializer(typeof(T));

            return (T) ser.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(content.Replace("\\'", "'"))));
        }
    }

    /// <summary>
    ///     Class base do deserliazador com estrutura para deserializado.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ImportBase<T> where T : class
    {
        [DataMember] public string Table { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public System.DateTime Publish { get; set; }

        [DataMember] public IList<T> Data { get; set; }
    }
}
