/*
 * Carries a transfer between warehouses as data: document folio and type, number, type,
 * description, status, notes, dates, source and destination warehouse numbers, decimal totals and
 * its lines.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A transfer of goods between two warehouses in SAE, with its lines.</summary>
    public class AltaTraspasoSae
    {
        public string FolioDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public int Numero { get; set; }
        public string Tipo { get; set; }
        public string Descripcion { get; set; }
        public string Estatus { get; set; }
        public string Observaciones { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaProcesado { get; set; }
        /// <summary>
        /// Warehouse numbers are int keys, the same type as CVE_ALM in ALMACENES.
        /// </summary>
        public int NumeroAlmacen { get; set; }
        public int NumeroAlmacenDestino { get; set; }
        public decimal Importe { get; set; }
        public decimal TotalDeCajas { get; set; }
        /// <summary>
        /// Starts empty so lines can be added at once.
        /// </summary>
        public List<AltaTraspasoSae_Partida> Partidas { get; set; } = new List<AltaTraspasoSae_Partida>();
    }
}
