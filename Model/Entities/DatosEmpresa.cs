namespace Model.Entities
{
    /// <summary>The company's name and address, printed in document headers.</summary>
    public class DatosEmpresa
    {
        public string Nombre { get; set; }
        public string Calle { get; set; }
        public string Colonia { get; set; }
        public string Localidad { get; set; }
        public string Estado { get; set; }
    }
}
