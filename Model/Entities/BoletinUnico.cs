using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A price bulletin (boletin unico de precios) with its products on offer.</summary>
    public class BoletinUnico
    {
        public string Folio { get; set; }
        public DateTime FechaElaboracion { get; set; }
        public List<BoletinUnico_Producto> Productos { get; set; } = new List<BoletinUnico_Producto>();
    }
}
