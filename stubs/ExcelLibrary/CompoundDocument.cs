// Замена ExcelLibrary: пространство имён ExcelLibrary.CompoundDocumentFormat только ради "using" в MainForm.Excel.cs;
// сам файл .xls (OLE2 compound document) пишет NPOI (HSSF), см. Workbook.Save.
namespace ExcelLibrary.CompoundDocumentFormat
{
    /// <summary>
    /// заглушка: программа из этого пространства имён ничего не использует
    /// </summary>
    public class CompoundDocument
    {
    }
}
