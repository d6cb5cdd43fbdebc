/*
 * Checks that OrdenCompra.CalculoTotal is the subtotal less the discount plus IVA and IEPS: 1000 −
 * 50 + 152 + 8.5 = 1110.5.
 */
using Model.Entities;
using Xunit;

namespace Report.Tests.Model
{
    public class OrdenCompraTests
    {
        [Fact]
        public void CalculoTotal_IsSubtotalLessDiscountPlusTaxes()
        {
            OrdenCompra orden = new OrdenCompra { Subtotal = 1000m, TotalDescuento = 50m, TotalIva = 152m, TotalIeps = 8.5m };

            Assert.Equal(1110.5m, orden.CalculoTotal);
        }
    }
}
