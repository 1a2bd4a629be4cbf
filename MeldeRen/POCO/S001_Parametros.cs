/*
 * Maps the S001_Parametros table to one entity grouping database connection settings, a restore
 * path and interval with an optional next-run time, email settings, a cloud container name and
 * integer counts for directories and threads. Required marks the strings that validation rejects
 * when null or empty, and StringLength caps each string at the stated number of characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("S001_Parametros")]
    public class S001_Parametros
    {
        [Key]
        [Column("S001_ID")]
        public int S001_ID { get; set; }

        /// <summary>
        /// Required together with StringLength(50): a null or empty string, or one over 50
        /// characters, fails validation.
        /// </summary>
        [Required]
        [Column("S001_Servidor_Banco")]
        [StringLength(50)]
        public string S001_Servidor_Banco { get; set; }

        [Required]
        [Column("S001_Banco_Dados")]
        [StringLength(50)]
        public string S001_Banco_Dados { get; set; }

        [Required]
        [Column("S001_Usuario_Banco")]
        [StringLength(20)]
        public string S001_Usuario_Banco { get; set; }

        [Required]
        [Column("S001_Senha_Banco")]
        [StringLength(60)]
        public string S001_Senha_Banco { get; set; }

        [Column("S001_Quantidade_Diretorio")]
        public int S001_Quantidade_Diretorio { get; set; }

        [Column("S001_Permite_Diferencial")]
        public bool S001_Permite_Diferencial { get; set; }

        [Column("S001_Substituir_Banco")]
        public bool S001_Substituir_Banco { get; set; }

        
        [Required]
        [Column("S001_Caminho_Restauracao")]
        [StringLength(100)]
        public string S001_Caminho_Restauracao { get; set; }

        /// <summary>
        /// The interval is kept as text of at most 10 characters; nothing in this class parses or
        /// checks its format.
        /// </summary>
        [Required]
        [Column("S001_Intervalo_Restauracao")]
        [StringLength(10)]
        public string S001_Intervalo_Restauracao { get; set; }

        /// <summary>
        /// Nullable, so a row can hold no next execution time at all.
        /// </summary>
        [Column("S001_Proxima_Execucao")]
        public DateTime? S001_Proxima_Execucao { get; set; }


        /// <summary>
        /// None of the email fields from here on carry Required, so any string among them can be
        /// null; port, SSL and authentication are nullable types, so they can be null too.
        /// </summary>
        [Column("S001_Host_Email")]
        [StringLength(20)]
        public string S001_Host_Email { get; set; }

        [Column("S001_Usuario_Email")]
        [StringLength(20)]
        public string S001_Usuario_Email { get; set; }

        [Column("S001_Senha_Email")]
        [StringLength(20)]
        public string S001_Senha_Email { get; set; }

        [Column("S001_Porta_Email")]
        public int? S001_Porta_Email { get; set; }

        [Column("S001_SSL_Email")]
        public bool? S001_SSL_Email { get; set; }

        [Column("S001_Autentic_Email")]
        public bool? S001_Autentic_Email { get; set; }

        [Column("S001_Email_Destinatario1")]
        [StringLength(50)]
        public string S001_Email_Destinatario1 { get; set; }

        [Column("S001_Email_Destinatario2")]
        [StringLength(50)]
        public string S001_Email_Destinatario2 { get; set; }

        [Column("S001_Enviar_Email")]
        public bool S001_Enviar_Email { get; set; }

        [Column("S001_Azure_Container")]
        [StringLength(100)]
        public string S001_Azure_Container { get; set; }

        /// <summary>
        /// Plain int; no values for it are defined in this class.
        /// </summary>
        [Column("S001_Tipo_Nuvem")]
        public int S001_Tipo_Nuvem { get; set; }

        [Column("S001_Quantidade_Threads")]
        public int S001_Quantidade_Threads { get; set; }
    }
}
