/*
 * Lists four notification kinds, numbered 1 to 4; a default value of 0 matches no member, and each
 * Description holds display text.
 */
using System;
using System.ComponentModel;

namespace MeldeRen.POCO.Enum
{
   public enum S004_Tipo_Notificacao_ENUM
    {
        #region S004 Tipo de Notificação
        [Description("Dica")] 
        Dica = 1,
        [Description("Alerta")] 
        Alerta = 2,
        [Description("Erro")] 
        Erro = 3,
        [Description("Novidade")] 
        Novidade = 4,
        #endregion
    }
}
