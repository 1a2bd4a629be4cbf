/*
 * Maps the S003_Notificacoes table to a notification with a required title of up to 40 characters,
 * required content with no length cap, a type ID, a DateTime and a navigation reference to its
 * S004_Tipo_Notificacao type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("S003_Notificacoes")]
    public class S003_Notificacoes
    {
        [Key]
        [Column("S003_ID")]
        public int S003_ID { get; set; }

        [Required]
        [StringLength(40)]
        [Column("S003_Titulo")]
        public string S003_Titulo { get; set; }

        [Required]
        [Column("S003_Conteudo")]
        public string S003_Conteudo { get; set; }

        [Column("S004_Tipo_Notificacao_ID")]
        public int S004_Tipo_Notificacao_ID { get; set; }

        [Column("S003_Data_Notificacao")]
        public DateTime S003_Data_Notificacao { get; set; }

        public virtual S004_Tipo_Notificacao S004_Tipo_Notificacao { get; set; }
    }
}
