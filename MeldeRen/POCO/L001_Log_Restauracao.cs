/*
 * Entity for one restore log row of a client. It holds when the event happened, a short message,
 * an error flag and stack trace, plus optional timings, chunk count, MD5 and backup-request
 * fields. Each row belongs to exactly one C001_Clientes through C001_Cliente_ID.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace MeldeRen.POCO
{
    /// <summary>
    ///     Chama os dados de Backup dos Clientes
    /// </summary>
    [Table("L001_Log_Restauracao")]
    public class L001_Log_Restauracao
    {
        [Key]
        [Column("L001_ID")]
        public int L001_ID { get; set; }

        /// <summary>
        /// The property is C001_Cliente_ID but the column is C001_ClienteID, without the second
        /// underscore; raw SQL must use the column name.
        /// </summary>
        [Column("C001_ClienteID")]
        public int C001_Cliente_ID { get; set; }

        [Column("L001_Data_Hora")]
        public DateTime L001_Data_Hora { get; set; }

        /// <summary>
        /// Required and limited to 60 characters, so a longer message makes SaveChanges throw a
        /// validation error. L001_Informacao and L001_StackTrace have no length limit.
        /// </summary>
        [Required]
        [Column("L001_Mensagem")]
        [StringLength(60)]
        public string L001_Mensagem { get; set; }

        [Column("L001_Informacao")]
        public string L001_Informacao { get; set; }

        [Column("L001_Erro")]
        public bool L001_Erro { get; set; }

        [Column("L001_StackTrace")]
        public string L001_StackTrace { get; set; }

        /// <summary>
        /// The DateTime and int fields from here on are nullable, so a row can be written without
        /// backup timings or counts.
        /// </summary>
        [Column("L001_Data_Hora_Comunicacao")]
        public DateTime? L001_Data_Hora_Comunicacao { get; set; }
        [Column("L001_Quantidade_Total_Chuncks")]
        public int? L001_Quantidade_Total_Chuncks { get; set; }
        [Column("L001_Solicitacao_Novo_Backup")]
        public int? L001_Solicitacao_Novo_Backup { get; set; }
        [Column("L001_Data_Solicitacao_Novo_Backup")]
        public DateTime? L001_Data_Solicitacao_Novo_Backup { get; set; }
        [Column("L001_Data_Ultimo_Mestre")]
        public DateTime? L001_Data_Ultimo_Mestre { get; set; }
        [Column("L001_Tempo_Mestre_Backup")]
        public string L001_Tempo_Mestre_Backup { get; set; }
        [Column("L001_Tempo_Mestre_Compressao")]
        public string L001_Tempo_Mestre_Compressao { get; set; }
        [Column("L001_Tempo_Mestre_Upload")]
        public string L001_Tempo_Mestre_Upload { get; set; }
        [Column("L001_Tempo_Ultima_Restauracao")]
        public string L001_Tempo_Ultima_Restauracao { get; set; }
        [Column("L001_MD5_Ultima_Compressao")]
        public string L001_MD5_Ultima_Compressao { get; set; }

        [ForeignKey("C001_Cliente_ID")]
        public virtual C001_Clientes C001_Clientes { get; set; }
    }
}
