/*
 * Maps the U002_Perfil_Usuario table to a user profile with a caller-assigned integer key, a
 * required name of up to 40 characters and the set of U001_Usuarios in that profile.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.POCO
{
    [Table("U002_Perfil_Usuario")]
    public class U002_Perfil_Usuario
    {
        /// <summary>
        /// Starts with an empty set, so a new profile's user collection is not null after
        /// construction.
        /// </summary>
        public U002_Perfil_Usuario()
        {
            U001_Usuarios = new HashSet<U001_Usuarios>();
        }

        [Key]
        [Column("U002_ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int U002_ID { get; set; }

        [Required]
        [Column("U002_Nome")]
        [StringLength(40)]
        public string U002_Nome { get; set; }

        public virtual ICollection<U001_Usuarios> U001_Usuarios { get; set; }
    }
}
