/*
 * Stand-in for the maker's framework (TechShop.Framework.Infra.DataContracts): one piece of a file
 * sent by a backup agent, with its data as base64 text.
 */
using System.Runtime.Serialization;

namespace TechShop.Framework.Infra.DataContracts
{
	[DataContract]
	public class FileChunck
	{
		[DataMember]
		public string ClientId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Data { get; set; }
	}
}
