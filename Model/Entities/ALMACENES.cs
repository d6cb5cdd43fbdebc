namespace Model.Entities
{
    /// <summary>An SAE warehouse (table ALMACENES).</summary>
    public class ALMACENES
    {
        public int CVE_ALM { get; set; }
        public string DESCR { get; set; }

        /// <summary>The warehouse as reports name it: its key and description.</summary>
        public override string ToString()
        {
            return CVE_ALM + "-" + DESCR;
        }
    }
}
