using System.Runtime.InteropServices;
using System.Threading;

namespace vLocFormsCpp
{
    // Opaque handles of shapelib.
    public struct SHPInfo { }
    public struct DBFInfo { }
    public struct SHPObject { }

    /// <summary>
    /// The native functions the program calls. The C runtime comes from msvcrt.dll, which Mono
    /// maps to libc; shapelib is Debian's libshp2. The locator's USB HID link and LibXL are in
    /// stubs/.
    /// </summary>
    public static unsafe partial class Module1
    {
        private const string Shapelib = "libshp.so.2";

        public static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        [DllImport("msvcrt.dll")]
        public static extern int toupper(int c);

        [DllImport("msvcrt.dll")]
        public static extern int isdigit(int c);

        [DllImport("msvcrt.dll")]
        public static extern int isxdigit(int c);

        [DllImport(Shapelib)]
        public static extern SHPInfo* SHPCreate(sbyte* pszShapeFile, int nShapeType);

        [DllImport(Shapelib)]
        public static extern void SHPClose(SHPInfo* hSHP);

        [DllImport(Shapelib)]
        public static extern DBFInfo* DBFCreate(sbyte* pszDBFFile);

        [DllImport(Shapelib)]
        public static extern void DBFClose(DBFInfo* hDBF);

        [DllImport(Shapelib)]
        public static extern SHPObject* SHPCreateSimpleObject(int nSHPType, int nVertices, double* padfX, double* padfY, double* padfZ);

        [DllImport(Shapelib)]
        public static extern int SHPWriteObject(SHPInfo* hSHP, int iShape, SHPObject* psObject);

        [DllImport(Shapelib)]
        public static extern void SHPDestroyObject(SHPObject* psObject);

        [DllImport(Shapelib)]
        public static extern int DBFAddField(DBFInfo* hDBF, string pszFieldName, int eType, int nWidth, int nDecimals);

        [DllImport(Shapelib)]
        public static extern int DBFWriteStringAttribute(DBFInfo* hDBF, int iShape, int iField, sbyte* pszFieldValue);
    }
}
