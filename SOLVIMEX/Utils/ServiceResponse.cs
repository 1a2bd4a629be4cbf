/*
 * Serializable reply envelope carrying a success flag, a timestamp and a message.
 */
using System;
using System.Runtime.Serialization;

namespace SOLVIMEX.Utils
{
	[Serializable]
	[DataContract]
	public class ServiceResponse
	{
		[DataMember]
		public bool Success { get; set; }

		[DataMember]
		public DateTime Data { get; set; }

		[DataMember]
		public string Message { get; set; }
	}
}
