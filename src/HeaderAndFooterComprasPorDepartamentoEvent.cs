namespace Report
{
    /// <summary>
    /// Page event for PdfReporteComprasPorDepartamento: the header and footer of HeaderAndFooterRvuEvent,
    /// under this report's own name.
    /// </summary>
    public class HeaderAndFooterComprasPorDepartamentoEvent : HeaderAndFooterRvuEvent
    {
        protected override string NombreReporte => "Reporte de Compras por Departamento";
    }
}
