// Stand-in for LibXL, a commercial spreadsheet library that no registry serves: the xl functions
// the program calls, handing the work to NPOI. A handle is GCHandle.ToIntPtr of the NPOI object
// (book: HSSFWorkbook, an .xls book; sheet: ISheet); releasing a book frees its sheets' handles.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace vLocFormsCpp
{
    /// <summary>
    /// The format argument is ignored here, so every cell is written unformatted, unlike LibXL,
    /// which applies a format handle that is not null.
    /// </summary>
    public struct tagBookHandle { }
    public struct tagSheetHandle { }
    public struct tagFormatHandle { }

    public static unsafe partial class Module1
    {
        private static readonly List<GCHandle> xlSheets = new List<GCHandle>();

        public static tagBookHandle* xlCreateBookW()
        {
            return (tagBookHandle*)GCHandle.ToIntPtr(GCHandle.Alloc(new HSSFWorkbook()));
        }

        public static tagSheetHandle* xlBookAddSheetW(tagBookHandle* handle, char* name, tagSheetHandle* initSheet)
        {
            GCHandle sheet = GCHandle.Alloc(XlBook(handle).CreateSheet(new string(name)));
            xlSheets.Add(sheet);
            return (tagSheetHandle*)GCHandle.ToIntPtr(sheet);
        }

        public static int xlBookSaveW(tagBookHandle* handle, char* filename)
        {
            // This returns 1 even when saving fails: a file error throws out of File.Create or
            // Write instead of giving 0 as LibXL's save does.
            using (FileStream file = File.Create(new string(filename)))
                XlBook(handle).Write(file);
            return 1;
        }

        public static void xlBookReleaseW(tagBookHandle* handle)
        {
            IWorkbook book = XlBook(handle);
            xlSheets.RemoveAll(sheet =>
            {
                bool own = ((ISheet)sheet.Target).Workbook == book;
                if (own)
                    sheet.Free();
                return own;
            });
            GCHandle.FromIntPtr((System.IntPtr)handle).Free();
        }

        public static int xlSheetWriteStrW(tagSheetHandle* handle, int row, int col, char* value, tagFormatHandle* format)
        {
            XlCell(handle, row, col).SetCellValue(new string(value));
            return 1;
        }

        public static int xlSheetWriteNumW(tagSheetHandle* handle, int row, int col, double value, tagFormatHandle* format)
        {
            XlCell(handle, row, col).SetCellValue(value);
            return 1;
        }

        private static IWorkbook XlBook(tagBookHandle* handle)
        {
            return (IWorkbook)GCHandle.FromIntPtr((System.IntPtr)handle).Target;
        }

        private static ICell XlCell(tagSheetHandle* handle, int row, int col)
        {
            ISheet sheet = (ISheet)GCHandle.FromIntPtr((System.IntPtr)handle).Target;
            IRow xlRow = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return xlRow.GetCell(col) ?? xlRow.CreateCell(col);
        }
    }
}
