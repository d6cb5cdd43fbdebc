/*
 * Settable string fields for a supplier's name, key, address, phone and RFC, with no checks and no
 * defaults beyond null.
 */
namespace Model.Entities
{
    /// <summary>A supplier as purchase documents print it.</summary>
    public class Proveedor
    {
        public string Nombre { get; set; }
        public string Clave { get; set; }
        public string Calle { get; set; }
        public string Localidad { get; set; }
        public string Telefono { get; set; }
        public string Rfc { get; set; }
    }
}
