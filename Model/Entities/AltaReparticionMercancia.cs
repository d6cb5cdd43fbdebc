using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A sharing-out of received goods among the branches, with its products.</summary>
    public class AltaReparticionMercancia
    {
        public string Folio { get; set; }
        public DateTime FechaElaboracion { get; set; }
        public string Observaciones { get; set; }
        public List<AltaReparticionMercancia_Producto> Partidas { get; set; } = new List<AltaReparticionMercancia_Producto>();
    }
}
