namespace Model.Entities
{
    /// <summary>The program's settings that the reports print: the company's own data.</summary>
    public class Configuracion
    {
        public DatosEmpresa DatosEmpresa { get; set; }
    }
}
