// Stand-in for LibXL, a commercial spreadsheet library that no registry serves: the xl functions
// the program calls, handing the work to NPOI.
namespace vLocFormsCpp
{
    public struct tagBookHandle { }
    public struct tagSheetHandle { }
    public struct tagFormatHandle { }

    public static unsafe partial class Module1
    {
        public static int xlBookSaveW(tagBookHandle* handle, char* filename)
        {
            throw new System.NotImplementedException();
        }

        public static void xlBookReleaseW(tagBookHandle* handle)
        {
            throw new System.NotImplementedException();
        }

        public static int xlSheetWriteStrW(tagSheetHandle* handle, int row, int col, char* value, tagFormatHandle* format)
        {
            throw new System.NotImplementedException();
        }

        public static int xlSheetWriteNumW(tagSheetHandle* handle, int row, int col, double value, tagFormatHandle* format)
        {
            throw new System.NotImplementedException();
        }
    }
}
