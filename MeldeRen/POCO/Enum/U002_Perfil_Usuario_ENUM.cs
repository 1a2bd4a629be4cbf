/*
 * Lists four user profiles, numbered 1 to 4; a default value of 0 matches no member, and each
 * Description attribute holds its label.
 */
using System;
using System.ComponentModel;

namespace MeldeRen.POCO.Enum
{
   public enum U002_Perfil_Usuario_ENUM
    {
        #region U002 Perfil de Usuário
        [Description("Administrador")] 
        Administrador = 1,
        [Description("Gerente")] 
        Gerente = 2,
        [Description("Supervisor")] 
        Supervisor = 3,
        [Description("Suporte")] 
        Suporte = 4,
        #endregion
    }
}
