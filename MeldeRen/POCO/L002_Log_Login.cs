/*
 * Entity recording one login time for a user; its link to U001_Usuarios through U001_Usuario_ID is
 * set up in DatabaseContext, not by attributes here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    /// <summary>
    ///     Chama informações do Login
    /// </summary>
    [Table("L002_Log_Login")]
    public class L002_Log_Login
    {
        [Key]
        [Column("L002_ID")]
        public int L002_ID { get; set; }

        [Column("U001_Usuario_ID")]
        public int U001_Usuario_ID { get; set; }

        [Column("L002_Data_Hora_Login")]
        public DateTime L002_Data_Hora_Login { get; set; }

        public virtual U001_Usuarios U001_Usuarios { get; set; }
    }
}
