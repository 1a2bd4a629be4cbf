/*
 * Maps each row of the L003_Log_Tabela table to an object holding an integer key, a DateTime, two
 * version strings, an updated-table name and a message, and exposes every property to data
 * contract serialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace MeldeRen.POCO
{
    /// <summary>
    /// DataMember on all six properties puts each of them in the data contract, and Serializable
    /// also allows runtime serialization of the class.
    /// </summary>
    [DataContract]
    [Serializable]
    [Table("L003_Log_Tabela")]
    public class L003_Log_Tabela
    {
        [Key]
        [DataMember]
        [Column("L003_ID")]
        public int L003_ID { get; set; }

        [DataMember]
        [Column("L003_Data_Hora")]
        public DateTime L003_Data_Hora { get; set; }

        [DataMember]
        [Column("L003_Versao_Anterior")]
        public string L003_Versao_Anterior { get; set; }

        [DataMember]
        [Column("L003_Versao_Atualizada")]
        public string L003_Versao_Atualizada { get; set; }

        [DataMember]
        [Column("L003_Tabela_Atualizada")]
        public string L003_Tabela_Atualizada { get; set; }

        [DataMember]
        [Column("L003_Mensagem")]
        public string L003_Mensagem { get; set; }
    }
}
