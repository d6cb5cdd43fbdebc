/*
 * Checks the figures Minve derives from its stored costs, sales, quantity and stock, and how
 * RvuArea.getTotalArea folds its departments' Minve rows into one total row. The derived values
 * are read back from properties, so the tests set only the stored ones.
 */
using System.Collections.Generic;
using Model.Entities;
using Xunit;

namespace Report.Tests.Model
{
    public class MinveTests
    {
        [Fact]
        public void DerivedFigures_FollowFromTheStoredOnes()
        {
            // Cto_total 70 is 60 + 5 + 3 + 2. Util_op 40 is Vta_neta 100 less Cto_vta 60, and
            // Util_neta 30 is 100 less 70. The margins divide those two by 100, and Rotacion 3 is
            // Cant 30 over Existencia 10.
            Minve minve = new Minve { Cto_vta = 60, Cto_md = 5, Cto_ci = 3, Cto_falt = 2, Vta_neta = 100, Cant = 30, Existencia = 10 };

            Assert.Equal(70, minve.Cto_total);
            Assert.Equal(40, minve.Util_op);
            Assert.Equal(30, minve.Util_neta);
            Assert.Equal(0.4, minve.Mg_op, 10);
            Assert.Equal(0.3, minve.Mg_neto, 10);
            Assert.Equal(3, minve.Rotacion);
        }

        [Fact]
        public void Ratios_AreZeroWithoutSalesOrStock()
        {
            // With Vta_neta and Existencia left at zero, the ratios come out as 0 rather than
            // dividing by zero, while Util_op still goes negative.
            Minve minve = new Minve { Cto_vta = 60, Cant = 4 };

            Assert.Equal(-60, minve.Util_op);
            Assert.Equal(0, minve.Mg_op);
            Assert.Equal(0, minve.Mg_neto);
            Assert.Equal(0, minve.Rotacion);
        }

        [Fact]
        public void GetTotalArea_SumsItsDepartments()
        {
            RvuArea area = new RvuArea
            {
                Departamentos = new List<RvuDepartamento>
                {
                    new RvuDepartamento { Minve = new Minve { Cto_vta = 10, Cto_md = 1, Cto_ci = 2, Cto_falt = 3, Vta_neta = 20, Cant = 5, Existencia = 2 } },
                    new RvuDepartamento { Minve = new Minve { Cto_vta = 30, Cto_md = 4, Cto_ci = 5, Cto_falt = 6, Vta_neta = 60, Cant = 7, Existencia = 4, Ult_costo = 9 } }
                }
            };

            Minve total = area.getTotalArea();

            Assert.Equal("---", total.Clave);
            Assert.Equal("TOTAL AREA", total.Descripcion);
            Assert.Equal(40, total.Cto_vta);
            Assert.Equal(5, total.Cto_md);
            Assert.Equal(7, total.Cto_ci);
            Assert.Equal(9, total.Cto_falt);
            Assert.Equal(80, total.Vta_neta);
            Assert.Equal(12, total.Cant);
            Assert.Equal(6, total.Existencia);
            // The derived figures are recomputed from the summed fields: Cto_total 61 is 40 + 5 +
            // 7 + 9, and Rotacion 2 is Cant 12 over Existencia 6.
            Assert.Equal(61, total.Cto_total);
            Assert.Equal(2, total.Rotacion);
        }

        [Fact]
        public void GetTotalArea_OfAnEmptyAreaIsARowOfZeros()
        {
            Minve total = new RvuArea().getTotalArea();

            Assert.Equal("TOTAL AREA", total.Descripcion);
            Assert.Equal(0, total.Cto_total);
            Assert.Equal(0, total.Mg_neto);
            Assert.Equal(0, total.Rotacion);
        }
    }
}
