/*
 * Holds one product line of a price-change request. It has the same fields as ReporteAltaProducto,
 * keyed by CLV_CP and FEC_CP. In the example program one request, CP-9, carries several products,
 * each with its own prec_lista, precio1 and nuevo_p1 as decimals.
 */
using System;

namespace Model.Entities
{
    /// <summary>A product whose price a price-change request changes.</summary>
    public class ReporteCambioPrecio
    {
        public string CLV_CP { get; set; }
        public DateTime FEC_CP { get; set; }
        public string clv_Art { get; set; }
        public string descr { get; set; }
        public string uni_emp { get; set; }
        public string lin_prod { get; set; }
        public string proveedor1 { get; set; }
        public string proveedor2 { get; set; }
        public string comprador { get; set; }
        public string JefeDepartamento { get; set; }
        public string cveesqimp { get; set; }
        public string CVE_PRODSERV { get; set; }
        public decimal prec_lista { get; set; }
        public decimal precio1 { get; set; }
        public decimal nuevo_p1 { get; set; }
    }
}
