/*
 * Plain data holder for a purchase return: folio, supplier, document and receipt dates, reference,
 * decimal totals and a note, plus a list of AltaCompraDevolucionSae_Partida lines, with no logic
 * of its own.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A return of purchased goods to the supplier, with its lines.</summary>
    public class AltaCompraDevolucionSae
    {
        public string FolioDevolucion { get; set; }
        public Proveedor Proveedor { get; set; }
        public DateTime FechaDoc { get; set; }
        public DateTime FechaRec { get; set; }
        public string ReferenciaProveedor { get; set; }
        public decimal Importe { get; set; }
        public decimal Subtotal { get; set; }
        public decimal TotalDescuento { get; set; }
        public decimal TotalIva { get; set; }
        public decimal TotalIeps { get; set; }
        public Observacion Observacion { get; set; }
        /// <summary>
        /// Starts as an empty list so lines can be added at once; the setter can still replace it.
        /// </summary>
        public List<AltaCompraDevolucionSae_Partida> Partidas { get; set; } = new List<AltaCompraDevolucionSae_Partida>();
    }
}
