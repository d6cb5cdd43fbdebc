/*
 * Carries a received purchase as data only: folio, order number, payment, document and receipt
 * dates, supplier, reference, decimal totals and a note, with its AltaCompraSae_Partida lines in a
 * list.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A purchase received in SAE, with its lines.</summary>
    public class AltaCompraSae
    {
        public string Folio { get; set; }
        public string NumeroOrden { get; set; }
        public DateTime FechaPag { get; set; }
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
        /// Initialised empty, so callers can add lines without creating the list first.
        /// </summary>
        public List<AltaCompraSae_Partida> Partidas { get; set; } = new List<AltaCompraSae_Partida>();
    }
}
