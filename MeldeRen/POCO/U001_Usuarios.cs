/*
 * Maps the U001_Usuarios table to a user with required name, login, password and email strings, a
 * registration DateTime, a disabled flag, a profile ID and navigation to its U002_Perfil_Usuario
 * profile and its L002_Log_Login entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("U001_Usuarios")]
    public class U001_Usuarios
    {
        [Key]
        [Column("U001_ID")]
        public int U001_ID { get; set; }

        [Required]
        [StringLength(100)]
        [Column("U001_Nome")]
        public string U001_Nome { get; set; }

        [Required]
        [StringLength(20)]
        [Column("U001_Usuario")]
        public string U001_Usuario { get; set; }

        /// <summary>
        /// Same validation as the name: a null or empty string, or one over 100 characters, fails.
        /// </summary>
        [Required]
        [StringLength(100)]
        [Column("U001_Senha")]
        public string U001_Senha { get; set; }

        [Required]
        [StringLength(100)]
        [Column("U001_Email")]
        public string U001_Email { get; set; }

        [Column("U001_Data_Cadastro")]
        public DateTime U001_Data_Cadastro { get; set; }

        [Column("U001_Desativado")]
        public bool U001_Desativado { get; set; }

        [Column("U002_Perfil_ID")]
        public int U002_Perfil_ID { get; set; }

        public virtual U002_Perfil_Usuario U002_Perfil_Usuario { get; set; }
        /// <summary>
        /// No constructor sets this collection, so on a new instance it is null until assigned or
        /// loaded.
        /// </summary>
        public virtual ICollection<L002_Log_Login> L002_Log_Login { get; set; }
    }
}
