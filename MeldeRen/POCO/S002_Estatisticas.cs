/*
 * Maps the S002_Estatisticas table: each row holds four integer counts, of clients, errors, alerts
 * and restorations, together with a DateTime.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("S002_Estatisticas")]
    public class S002_Estatisticas
    {
        [Key]
        [Column("S002_ID")]
        public int S002_ID { get; set; }

        /// <summary>
        /// These counts are non-nullable ints, so any count left unset reads as zero.
        /// </summary>
        [Column("S002_Quantidade_Clientes")]
        public int S002_Quantidade_Clientes { get; set; }

        [Column("S002_Quantidade_Erros")]
        public int S002_Quantidade_Erros { get; set; }

        [Column("S002_Quantidade_Alertas")]
        public int S002_Quantidade_Alertas { get; set; }

        [Column("S002_Quantidade_Restauracao")]
        public int S002_Quantidade_Restauracao { get; set; }

        [Column("S002_Data_Hora")]
        public DateTime S002_Data_Hora { get; set; }
    }
}
