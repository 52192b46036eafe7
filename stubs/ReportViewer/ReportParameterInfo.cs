// Stand-in for one report parameter as the report sees it.
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameterInfo
    {
        public string Name { get; set; }

        public IList<string> Values { get; } = new List<string>();
    }
}
