// Stand-in for Office's Excel interop assembly, which no registry here serves. Excel is a host
// program and is not rebuilt: these are only the types that the sample-sheet link calls. No
// class implements them, so where Excel cannot be started the caller's own catch reports it.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState
    {
        xlMaximized
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet
    }

    public interface Application
    {
        bool Visible { get; set; }

        XlWindowState WindowState { get; set; }

        Workbooks Workbooks { get; }
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
    }

    public interface Sheets
    {
        Worksheet this[object Index] { get; }
    }

    public interface Worksheet
    {
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        object NumberFormat { get; set; }

        object FormulaLocal { get; set; }
    }
}
