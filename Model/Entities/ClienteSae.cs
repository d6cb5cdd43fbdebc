namespace Model.Entities
{
    /// <summary>An SAE customer (table CLIE) as sales documents print it.</summary>
    public class ClienteSae
    {
        public string NOMBRE { get; set; }
        public string CLAVE { get; set; }
        public string CALLE { get; set; }
        public string LOCALIDAD { get; set; }
        public string TELEFONO { get; set; }
        public string RFC { get; set; }
    }
}
