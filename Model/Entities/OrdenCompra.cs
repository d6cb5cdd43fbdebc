using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>A purchase order made in the program, with its products.</summary>
    public class OrdenCompra
    {
        public int Folio { get; set; }
        public string ClaveProveedor { get; set; }
        public string RefProveedor { get; set; }
        public DateTime FechaElaboracion { get; set; }
        public DateTime FechaRecepcion { get; set; }
        public decimal Subtotal { get; set; }
        public decimal TotalDescuento { get; set; }
        public decimal TotalIva { get; set; }
        public decimal TotalIeps { get; set; }
        public Proveedor Proveedor { get; set; }
        public Observacion Observacion { get; set; }
        public List<ProductoOrdenCompra> Productos { get; set; } = new List<ProductoOrdenCompra>();

        /// <summary>The order's total: the subtotal less the discount, plus both taxes.</summary>
        public decimal CalculoTotal => Subtotal - TotalDescuento + TotalIva + TotalIeps;
    }
}
