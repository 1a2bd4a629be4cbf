/*
 * Entity mapped to table C001_Clientes for one client company, with its restore log entries and
 * download requests as navigation collections. The StringLength and Required attributes size the
 * columns, and EF checks them on SaveChanges.
 */
#region

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace MeldeRen.POCO
{
    /// <summary>
    ///     Trata os Dados das Empresas Clientes
    /// </summary>
    [Table("C001_Clientes")]
    public class C001_Clientes
    {
        /// <summary>
        /// Starts both collections empty, so children can be added to a new client before it is
        /// saved and loops over them never meet null.
        /// </summary>
        public C001_Clientes()
        {
            L001_Log_Restauracao = new HashSet<L001_Log_Restauracao>();
            L004_Solicitacoes_Download = new HashSet<L004_Solicitacoes_Download>();
        }

        [Key]
        [Column("C001_ID")]
        public int C001_ID { get; set; }

        /// <summary>
        /// Required with a 14-character limit: saving a client with no CNPJ, or with a longer one,
        /// fails validation.
        /// </summary>
        [Required]
        [StringLength(14)]
        [Column("C001_Cnpj")]
        public string C001_Cnpj { get; set; }

        [StringLength(100)]
        [Column("C001_Nome")]
        public string C001_Nome { get; set; }

        [StringLength(200)]
        [Column("C001_Cidade")]
        public string C001_Cidade { get; set; }

        [StringLength(2)]
        [Column("C001_UF")]
        public string C001_UF { get; set; }

        [Column("C001_Desativado")]
        public bool C001_Desativado { get; set; }

        [Column("C001_Autorizado")]
        public bool C001_Autorizado { get; set; }

        [Column("C001_Versao")]
        [StringLength(20)]
        public string C001_Versao { get; set; }

        public virtual ICollection<L001_Log_Restauracao> L001_Log_Restauracao { get; set; }

        public virtual ICollection<L004_Solicitacoes_Download> L004_Solicitacoes_Download { get; set; }
    }
}
