/*
 * Maps the L004_Solicitacoes_Download table to an entity with an integer key, a client ID, a
 * DateTime, required information text, a stack trace, two integer fields and a navigation
 * reference to the matching C001_Clientes row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace MeldeRen.POCO
{
    [DataContract]
    [Serializable]
    [Table("L004_Solicitacoes_Download")]
    public class L004_Solicitacoes_Download
    {
        [Key]
        [Column("L004_ID")]
        public int L004_ID { get; set; }

        [Column("C001_ClienteID")]
        public int C001_Cliente_ID { get; set; }

        /// <summary>
        /// The property name differs from the column, so only the Column attribute binds it to
        /// L004_Data_Hora.
        /// </summary>
        [Column("L004_Data_Hora")]
        public DateTime L001_Data_Hora { get; set; }

        [Required]
        [StringLength(100)]
        [Column("L004_Informacao")]
        public string L004_Informacao { get; set; }

        [Column("L004_StackTrace")]
        public string L004_StackTrace { get; set; }

        [Column("L004_Tipo")]
        public int L004_Tipo { get; set; }

        [Column("L004_PosicaoChunck")]
        public int L004_PosicaoChunck { get; set; }


        /// <summary>
        /// ForeignKey names the C001_Cliente_ID property, which itself maps to the column
        /// C001_ClienteID.
        /// </summary>
        [ForeignKey("C001_Cliente_ID")]
        public virtual C001_Clientes C001_Clientes { get; set; }
    }
}
