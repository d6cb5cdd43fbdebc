namespace Report
{
    /// <summary>
    /// Page event for PdfReporteExistenciaYCosto: the header and footer of HeaderAndFooterRvuEvent,
    /// under this report's own name.
    /// </summary>
    public class HeaderAndFooterExistenciasCostosEvent : HeaderAndFooterRvuEvent
    {
        protected override string NombreReporte => $"Reporte de Existencias y Costos {Title}";
    }
}
