using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace vLocFormsCpp
{
    /// <summary>
    /// Writes a point shapefile, with a .dbf attribute table and a WGS 84 .prj sharing its base
    /// name. The attributes are the CSV's columns, each a string field.
    /// </summary>
    class DatalogShpFormatter : DatalogCsvFormatter
    {
        unsafe protected SHPInfo* hSHP;
        unsafe protected DBFInfo* hDBF;

        unsafe protected override void Open(string filename)
        {
            IntPtr p;
            // A dot at index 0 is not taken as an extension, so ".shp" keeps its whole name as the
            // base.
            int extIdx = filename.LastIndexOf('.');
            string basename;
            if (extIdx > 0)
                basename = filename.Remove(extIdx);
            else
                basename = filename;

            p = Marshal.StringToHGlobalAnsi(filename);
            // The ANSI copy is freed right after the call, so the native side must not hold on to
            // the pointer.
            hSHP = Module1.SHPCreate((sbyte*)p.ToPointer(), 1);
            Marshal.FreeHGlobal(p);
            if (hSHP == null)
                throw new Exception();

            p = Marshal.StringToHGlobalAnsi(basename + ".dbf");
            hDBF = Module1.DBFCreate((sbyte*)p.ToPointer());
            Marshal.FreeHGlobal(p);
            // The shape file is closed before throwing, so a failed DBF create does not leave the
            // .shp handle open.
            if (hDBF == null)
            {
                Module1.SHPClose(hSHP);
                throw new Exception();
            }

            // Write WGS 84 projection file
            StreamWriter prjWriter = new StreamWriter(basename + ".prj");
            // Longitude and latitude are plain degrees on WGS 84, so the .prj tells GIS readers
            // how to read them.
            prjWriter.WriteLine("GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]");
            prjWriter.Close();
        }

        unsafe protected override void WriteHeader()
        {
            // Each column a string field (type 0) 64 wide; dBASE keeps the first 10 characters of a
            // field name.
            foreach (string name in CsvRow(base.WriteHeader))
                Module1.DBFAddField(hDBF, name, 0, 64, 0);
        }

        unsafe protected override void WriteRecord()
        {
            double x = Record.Longitude;
            double y = Record.Latitude;
            // One vertex of shape type 1 (point), appended as the next shape (-1).
            SHPObject* point = Module1.SHPCreateSimpleObject(1, 1, &x, &y, null);
            int iShape = Module1.SHPWriteObject(hSHP, -1, point);
            Module1.SHPDestroyObject(point);
            string[] values = CsvRow(base.WriteRecord);
            for (int i = 0; i < values.Length; ++i)
                DBFWriteStringAttribute(hDBF, iShape, i, values[i]);
        }

        /// <summary>
        /// The row the CSV formatter writes, split into its columns.
        /// </summary>
        protected string[] CsvRow(Action writeRow)
        {
            sep = "\t";
            s = new StringWriter();
            writeRow();
            return s.ToString().TrimEnd('\r', '\n').Split('\t');
        }

        unsafe protected override void Close()
        {
            Module1.SHPClose(hSHP);
            Module1.DBFClose(hDBF);
        }

        /// <summary>
        /// Turns a managed string into a temporary ANSI copy for the native call and frees it
        /// afterwards.
        /// </summary>
        unsafe protected int DBFWriteStringAttribute(DBFInfo* hDBF, int iShape, int iField, string pstrFieldValue)
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(pstrFieldValue);
            int retVal = Module1.DBFWriteStringAttribute(hDBF, iShape, iField, (sbyte*)p.ToPointer());
            Marshal.FreeHGlobal(p);
            return retVal;
        }
    }
}
