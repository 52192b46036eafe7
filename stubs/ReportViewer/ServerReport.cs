// Stand-in for the ReportViewer's server report; the program only clears its token.
namespace Microsoft.Reporting.WinForms
{
    public sealed class ServerReport
    {
        public string BearerToken { get; set; }
    }
}
