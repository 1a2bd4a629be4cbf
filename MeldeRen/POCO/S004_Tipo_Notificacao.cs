/*
 * Maps the S004_Tipo_Notificacao table to a notification type with a key the caller must assign,
 * since DatabaseGenerated is None, plus a name, an icon string and the collection of
 * S003_Notificacoes of that type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("S004_Tipo_Notificacao")]
    public class S004_Tipo_Notificacao
    {
        /// <summary>
        /// Starts the collection empty, so code adding notifications to a newly built type does not
        /// meet null.
        /// </summary>
        public S004_Tipo_Notificacao()
        {
            S003_Notificacoes = new HashSet<S003_Notificacoes>();
        }

        [Key]
        [Column("S004_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int S004_ID { get; set; }

        [Required]
        [StringLength(20)]
        [Column("S004_Tipo")]
        public string S004_Tipo { get; set; }

        [Required]
        [StringLength(60)]
        [Column("S004_Icone")]
        public string S004_Icone { get; set; }

        public virtual ICollection<S003_Notificacoes> S003_Notificacoes { get; set; }
    }
}
