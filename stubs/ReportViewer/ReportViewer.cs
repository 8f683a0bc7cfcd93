// Stand-in for the WinForms ReportViewer control (Microsoft.Reporting.WinForms), which no
// registry here serves. A report renderer is not rebuilt: this control keeps the report name and
// data sources it is given and draws nothing.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : Control
    {
        public LocalReport LocalReport { get; private set; } = new LocalReport();

        public void Reset()
        {
            LocalReport = new LocalReport();
        }

        public void RefreshReport()
        {
            Invalidate();
        }
    }

    public class LocalReport
    {
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        public string ReportEmbeddedResource { get; set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
