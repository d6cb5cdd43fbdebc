namespace Report
{
    /// <summary>
    /// Page event for ReporteCambioPrecioPdf: the header and footer of HeaderAndFooterRvuEvent,
    /// under this report's own name.
    /// </summary>
    public class HeaderAndFooterCambioPrecioEvent : HeaderAndFooterRvuEvent
    {
        protected override string NombreReporte => "Reporte de cambios de precio";
    }
}
