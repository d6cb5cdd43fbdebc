/*
 * Pairs a point-of-sale ticket line with SAE product figures as plain data: ticket, product and
 * barcode fields, decimal prices, and double stock, costs and price.
 */
using System;

namespace Model.Entities
{
    /// <summary>A product sold at the point of sale beside its SAE cost and price.</summary>
    public class PosVsSae
    {
        public int ID { get; set; }
        public string IDT { get; set; }
        public int TicketID { get; set; }
        public DateTime TicketDate { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string BarCode { get; set; }
        /// <summary>
        /// Price and DiscountPrice are decimal while Exist, ULT_COSTO, costo_prom and precio1 are
        /// double, so comparing them needs a conversion.
        /// </summary>
        public decimal Price { get; set; }
        public decimal DiscountPrice { get; set; }
        public int TaxID { get; set; }
        public string Unit { get; set; }
        public double Exist { get; set; }
        public double ULT_COSTO { get; set; }
        public DateTime CreateDate { get; set; }
        public double costo_prom { get; set; }
        public int cveesqimp { get; set; }
        public double precio1 { get; set; }
    }
}
