// Stand-in for a report's parameters as the report sees them, looked up by name.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        public ReportParameterInfoCollection() : base(new ReportParameterInfo[0])
        {
        }

        internal ReportParameterInfoCollection(IList<ReportParameterInfo> parameters) : base(parameters)
        {
        }

        public ReportParameterInfo this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}
