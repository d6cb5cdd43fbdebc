/*
 * Holds a quotation as data: folio, the customer's order reference, the ClienteSae it is for, two
 * dates, decimal totals and a note, plus its lines.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A quotation to a customer in SAE, with its lines.</summary>
    public class AltaCotizacionSae
    {
        public string Folio { get; set; }
        public string SuPedido { get; set; }
        public ClienteSae ClienteSae { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime Entrega { get; set; }
        public decimal Importe { get; set; }
        public decimal Subtotal { get; set; }
        public decimal TotalDescuento { get; set; }
        public decimal TotalIva { get; set; }
        public decimal TotalIeps { get; set; }
        public Observacion Observacion { get; set; }
        /// <summary>
        /// Starts as an empty list; it becomes null only if a caller assigns null.
        /// </summary>
        public List<AltaCotizacionSae_Partida> Partidas { get; set; } = new List<AltaCotizacionSae_Partida>();
    }
}
