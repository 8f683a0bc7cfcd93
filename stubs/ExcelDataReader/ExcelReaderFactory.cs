// Stand-in for ExcelDataReader's 2.x API (namespace Excel), which no registry here serves. It
// hands the reading on to ExcelDataReader 3.6.0 and adds the 2.x AsDataSet on top of it.
using System;
using System.Data;
using System.IO;

namespace Excel
{
    public interface IExcelDataReader
    {
        bool IsFirstRowAsColumnNames { get; set; }

        DataSet AsDataSet();

        void Close();
    }

    public static class ExcelReaderFactory
    {
        /// <summary>Reads a binary workbook ('97-2003, *.xls).</summary>
        public static IExcelDataReader CreateBinaryReader(Stream fileStream)
        {
            return new DataSetReader(ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(fileStream));
        }

        /// <summary>Reads an OpenXml workbook (2007 and later, *.xlsx).</summary>
        public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
        {
            return new DataSetReader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream));
        }

        private class DataSetReader : IExcelDataReader
        {
            private readonly ExcelDataReader.IExcelDataReader reader;

            public DataSetReader(ExcelDataReader.IExcelDataReader reader)
            {
                this.reader = reader;
            }

            public bool IsFirstRowAsColumnNames { get; set; }

            /// <summary>
            /// One table per sheet, named after it, with one row per sheet row. The first row
            /// names the columns only when IsFirstRowAsColumnNames is set; a blank or repeated
            /// name leaves that column its default name.
            /// </summary>
            public DataSet AsDataSet()
            {
                DataSet result = new DataSet();
                reader.Reset();
                do
                {
                    DataTable table = new DataTable(reader.Name);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(null, typeof(object));
                    }
                    bool firstRow = true;
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        if (firstRow && IsFirstRowAsColumnNames)
                        {
                            for (int i = 0; i < values.Length; i++)
                            {
                                string name = Convert.ToString(values[i]);
                                if (name != "" && !table.Columns.Contains(name))
                                {
                                    table.Columns[i].ColumnName = name;
                                }
                            }
                        }
                        else
                        {
                            table.Rows.Add(values);
                        }
                        firstRow = false;
                    }
                    result.Tables.Add(table);
                }
                while (reader.NextResult());
                return result;
            }

            public void Close()
            {
                reader.Close();
            }
        }
    }
}
