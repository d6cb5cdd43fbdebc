using System.Collections.Generic;
using System.Linq;

namespace Model.Entities
{
    /// <summary>An area of the store with its departments' RVU figures.</summary>
    public class RvuArea
    {
        public List<RvuDepartamento> Departamentos { get; set; } = new List<RvuDepartamento>();

        /// <summary>
        /// The area's subtotal: the summed figures of its departments, the derived ones following
        /// from them. An area with no departments gives a row of zeros.
        /// </summary>
        public Minve getTotalArea()
        {
            Minve total = new Minve();
            total.Clave = "---";
            total.Descripcion = "TOTAL AREA";
            total.Cto_vta = Departamentos.Sum(dp => dp.Minve?.Cto_vta ?? 0);
            total.Cto_md = Departamentos.Sum(dp => dp.Minve?.Cto_md ?? 0);
            total.Cto_ci = Departamentos.Sum(dp => dp.Minve?.Cto_ci ?? 0);
            total.Cto_falt = Departamentos.Sum(dp => dp.Minve?.Cto_falt ?? 0);
            total.Vta_neta = Departamentos.Sum(dp => dp.Minve?.Vta_neta ?? 0);
            total.Cant = Departamentos.Sum(dp => dp.Minve?.Cant ?? 0);
            total.Existencia = Departamentos.Sum(dp => dp.Minve?.Existencia ?? 0);
            return total;
        }
    }
}
