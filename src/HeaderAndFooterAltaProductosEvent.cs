namespace Report
{
    /// <summary>
    /// Page event for ReporteAltaProductosPdf: the header and footer of HeaderAndFooterRvuEvent,
    /// under this report's own name.
    /// </summary>
    public class HeaderAndFooterAltaProductosEvent : HeaderAndFooterRvuEvent
    {
        protected override string NombreReporte => "Reporte de alta de productos";
    }
}
