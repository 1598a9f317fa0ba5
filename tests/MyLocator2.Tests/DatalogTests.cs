/*
 * Drives the log tab through files: each test writes a log set with BinaryFormatter, first the
 * locator type as an int and then four logs as raw record bytes, opens it in an UploadForm, clicks
 * a private button handler by reflection and reads back what it wrote. Text and CSV output is
 * compared line by line, KML is read with LINQ to XML, shapefiles with the shapelib library and
 * xls books with NPOI. Each log holds three kept records, a deleted one and an erased end, so the
 * counts and exports show only three entries. A timer answers the dialogs each click opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public unsafe class DatalogTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test writes into a folder of its
        /// own.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        // Three kept records (north-east; south-west at 23:59:59; no GPS date), a deleted one, then erased flash.
        static DatalogData[] Records(DatalogType type)
        {
            DatalogData ne = new DatalogData { LogType = type, Current = 1500, Depth = 1250, Frequency = 33000, Reading1 = 2,
                Reading2 = 1250, Reading3 = 1, Latitude = 185400000, Longitude = 1800000, Distance = 10, Time = 143005, Date = 250317 };
            // DatalogData is an unmanaged struct, so sw and noDate are separate copies of ne that
            // can be changed on their own.
            DatalogData sw = ne, noDate = ne;
            // Positions are in 1/3600000 of a degree, as the expected CSV shows: 185400000 is
            // 51.5, or 51°30'N, and -252900000 is -70.25, or 70°15'W.
            sw.Latitude = -120600000; sw.Longitude = -252900000; sw.Time = 235959; sw.Date = 311223;
            noDate.Latitude = 36000000; noDate.Longitude = -36000000; noDate.Date = 0;
            // new DatalogData() has LogType 0 and stands in the log as a deleted record between
            // the kept ones.
            return new[] { ne, new DatalogData(), sw, noDate };
        }

        static byte[] Bytes<T>(IEnumerable<T> records) where T : unmanaged
        {
            T[] all = records.ToArray();
            // One record more than given is allocated, and since the buffer starts as 0xFF, the
            // last record is all 0xFF like erased flash. Example: four records of s bytes give 5s
            // bytes, and the last s are 0xFF.
            byte[] data = Enumerable.Repeat((byte)0xFF, (all.Length + 1) * sizeof(T)).ToArray();
            fixed (byte* p = data)
                for (int i = 0; i < all.Length; ++i)
                    ((T*)p)[i] = all[i];
            return data;
        }

        /// <summary>
        /// Copies the record's position, time and date and adds fixed vector bar readings; VBdepth
        /// 1524 is exported as a depth of 1.524 m.
        /// </summary>
        static VectorBarData Vb(DatalogData d) => new VectorBarData { LogType = d.LogType, VBstatus = 0x8010, VBacid_type = 7,
            VBdepth = 1524, VBcentre = 305, VBcurrent = 2500, Longitude = d.Longitude, Latitude = d.Latitude, Distance = d.Distance, Time = d.Time, Date = d.Date };

        UploadForm OpenSet(LocatorType locator)
        {
            AppScope.Instance().UsbLocator.Value = locator;
            string set = Path.Combine(dir, "logs.vmlog");
            using (FileStream f = File.Create(set))
            {
                BinaryFormatter b = new BinaryFormatter();
                b.Serialize(f, (int)locator);
                b.Serialize(f, Bytes(Records(DatalogType.A_FRAME_LOG).Select(d => new AFrameData(d))));
                b.Serialize(f, Bytes(Records(DatalogType.ML_LOC)));
                b.Serialize(f, Bytes(Records(DatalogType.LOC_LOG)));
                // The deleted record stays an all-zero VectorBarData, so the vector bar log has
                // the same gap as the others.
                b.Serialize(f, Bytes(Records(DatalogType.VB_LOG).Select(d => d.LogType == 0 ? new VectorBarData() : Vb(d))));
            }
            UploadForm form = new UploadForm();
            form.OpenDatalogSet(set);
            return form;
        }

        // Clicks a button of the tab; a timer answers the dialog it opens (file name and type, or OK) and keeps its title.
        static string Click(UploadForm form, string button, string file, int filter = 1, params string[] radios)
        {
            foreach (string radio in radios)
                ((RadioButton)form.Controls.Find(radio, true)[0]).Checked = true;
            // Every dialog field gets the same name and filter, since the clicked button may open
            // any one of them.
            foreach (string name in new[] { "exportFileDialog", "saveFileDialog", "openFileDialog" })
            {
                FileDialog fd = (FileDialog)typeof(UploadForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                fd.FileName = file;
                fd.FilterIndex = filter;
            }
            // The handler is invoked with a null sender.
            return Accepting(() => typeof(UploadForm).GetMethod(button, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
        }

        // Runs action while a timer accepts the dialog it opens; gives that dialog's title.
        internal static string Accepting(Action action)
        {
            // The dialog's title is kept, and null is returned when no modal form appeared while
            // the action ran.
            string title = null;
            Timer timer = new Timer { Interval = 300 };
            // Ticks still run while a modal dialog's message loop is active, so every 300 ms the
            // first modal form found is accepted through its AcceptButton.
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                title = dialog.Text;
                ((IButtonControl)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            action();
            timer.Dispose();
            return title;
        }

        // Runs action in a language that writes a decimal comma.
        internal static void InGerman(Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                // The caller's culture is restored even when the action throws.
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Gives the text of the first control with that name anywhere inside the tab.
        /// </summary>
        static string Count(UploadForm form, string box) => form.Controls.Find(box, true)[0].Text;

        [Fact]
        public void LocateLogExportsAsTextAndCsv()
        {
            UploadForm form = OpenSet(LocatorType.vLocML2);
            AppScope.Instance().UsbLocator.Value = LocatorType.None; // the ML2 set's columns with no locator connected
            // Filter 2 writes CSV, here in metres, with UTC times and day/month/year dates.
            Click(form, "btnLocateLogExport_Click", Path.Combine(dir, "locate.csv"), 2, "MetresSelect", "UTCSelect", "UKDate");
            Click(form, "btnLocateLogExport_Click", Path.Combine(dir, "locate.txt"), 1, "FeetSelect");
            string[] csv = File.ReadAllLines(Path.Combine(dir, "locate.csv"));
            Assert.Equal(new[] {
                "Log No,Date,Time (UTC),Latitude,Longitude,Distance (m),Depth (m),Current (A),Frequency (Hz),Mode,Signal Direction,Marker Type,Marker Signal",
                "1,25/03/2017,14:30:05,51°30'0.000\"N,0°30'0.000\"E,10.00,1.25,0.00150,33000,peak,forward,Water,1.250",
                "2,31/12/2023,23:59:59,33°30'0.000\"S,70°15'0.000\"W,10.00,1.25,0.00150,33000,peak,forward,Water,1.250",
                "3,00/00/00,14:30:05,10°0'0.000\"N,10°0'0.000\"W,10.00,1.25,0.00150,33000,peak,forward,Water,1.250" }, csv);
            string[] txt = File.ReadAllLines(Path.Combine(dir, "locate.txt"));
            Assert.StartsWith("Log No\tDate\tTime (UTC)\tLatitude\tLongitude\tDistance (ft)\tDepth (ft)", txt[0]);
            // In feet the distance of 10 m becomes 32.81 (10 / 0.3048 = 32.808) and the depth of
            // 1.25 m becomes 4.10.
            Assert.Equal("32.81\t4.10", string.Join("\t", txt[1].Split('\t').Skip(5).Take(2)));
            // With a decimal comma the CSV separates by the language's list separator.
            InGerman(() => Click(form, "btnLocateLogExport_Click", Path.Combine(dir, "locate-de.csv"), 2, "MetresSelect"));
            string[] de = File.ReadAllLines(Path.Combine(dir, "locate-de.csv"));
            Assert.Equal(new[] { "Distance (m)", "Depth (m)" }, de[0].Split(';').Skip(5).Take(2));
            // The de-DE list separator is ';', so fields holding a decimal comma stay whole.
            Assert.Equal(new[] { "10,00", "1,25" }, de[1].Split(';').Skip(5).Take(2));
        }

        [Fact]
        public void DmLogExportsAsKml()
        {
            UploadForm form = OpenSet(LocatorType.vLocDM2);
            Click(form, "btnDMLogExport_Click", Path.Combine(dir, "dm.kml"), 3, "LocalSelect", "FeetSelect");
            XNamespace kml = "http://www.opengis.net/kml/2.2";
            XElement[] marks = XDocument.Load(Path.Combine(dir, "dm.kml")).Descendants(kml + "Placemark").ToArray();
            // Placemark 1 is the second kept record, the south-west one.
            Assert.Equal(4, marks.Length); // three points, then the path through them
            // KML coordinates put the longitude first, with nine decimals.
            Assert.Equal("-70.250000000,-33.500000000", marks[1].Descendants(kml + "coordinates").Single().Value);
            DateTime local = new DateTime(2023, 12, 31, 23, 59, 59, DateTimeKind.Utc).ToLocalTime();
            // With local time chosen, the record's UTC time 23:59:59 is shown converted; 10 m in
            // feet rounds to 33 ft.
            Assert.Contains("Time= " + local.ToString("HH:mm:ss") + "\nDistance= 33 ft", marks[1].Element(kml + "description").Value);
        }

        /// <summary>
        /// These are imports from the shapelib native library, used to read back the shapefile and
        /// its .dbf table.
        /// </summary>
        [DllImport("libshp.so.2")] static extern IntPtr SHPOpen(string file, string access);
        [DllImport("libshp.so.2")] static extern void SHPGetInfo(IntPtr shp, out int count, out int type, double[] min, double[] max);
        [DllImport("libshp.so.2")] static extern void SHPClose(IntPtr shp);
        [DllImport("libshp.so.2")] static extern IntPtr DBFOpen(string file, string access);
        [DllImport("libshp.so.2")] static extern int DBFGetFieldIndex(IntPtr dbf, string name);
        [DllImport("libshp.so.2")] static extern IntPtr DBFReadStringAttribute(IntPtr dbf, int shape, int field);
        [DllImport("libshp.so.2")] static extern void DBFClose(IntPtr dbf);

        [Fact]
        public void AFrameLogExportsAsShapefile()
        {
            UploadForm form = OpenSet(LocatorType.vLocPro2);
            Click(form, "btnAFrameExport_Click", Path.Combine(dir, "aframe.shp"), 4, "CNDate", "MetresSelect");
            double[] min = new double[4], max = new double[4];
            IntPtr shp = SHPOpen(Path.Combine(dir, "aframe.shp"), "rb");
            SHPGetInfo(shp, out int count, out int type, min, max);
            SHPClose(shp);
            // Three shapes of shapefile type 1, points: the deleted record and the erased end
            // write no shape.
            Assert.Equal(new[] { 3, 1 }, new[] { count, type });
            // The bounds span the three kept positions: x from -70.25 to 0.5 and y from -33.5 to
            // 51.5.
            Assert.Equal(new[] { -70.25, -33.5, 0.5, 51.5 }, new[] { min[0], min[1], max[0], max[1] });
            IntPtr dbf = DBFOpen(Path.Combine(dir, "aframe.dbf"), "rb");
            string Read(int shape, string field) => Marshal.PtrToStringAnsi(DBFReadStringAttribute(dbf, shape, DBFGetFieldIndex(dbf, field)));
            // dBase field names are cut to ten characters, hence "FF Frequen" and "Distance (";
            // the CN date format writes 2017/03/25.
            Assert.Equal(new[] { "2017/03/25", "4Hz+8Hz", "2", "00/00/00", "10.00" },
                new[] { Read(0, "Date"), Read(0, "FF Frequen"), Read(0, "FF dBuV"), Read(2, "Date"), Read(1, "Distance (") });
            DBFClose(dbf);
            Assert.True(File.Exists(Path.Combine(dir, "aframe.prj")));
        }

        [Fact]
        public void VectorBarLogExportsAsXls()
        {
            UploadForm form = OpenSet(LocatorType.vLocVB);
            // Filter 5 writes the xls book through the LibXL functions, which here hand the work
            // to NPOI, so NPOI can read it back.
            Click(form, "btnVbLogExport_Click", Path.Combine(dir, "vb.xls"), 5, "USDate", "MetresSelect");
            HSSFWorkbook book;
            using (FileStream f = File.OpenRead(Path.Combine(dir, "vb.xls")))
                book = new HSSFWorkbook(f);
            var sheet = book.GetSheetAt(0);
            // LastRowNum is zero-based: a header row and three records give 3.
            Assert.Equal(3, sheet.LastRowNum);
            Assert.Equal(new object[] { "Log No", "Date", "Depth (m)", "Acid" },
                new object[] { sheet.GetRow(0).GetCell(0).StringCellValue, sheet.GetRow(0).GetCell(1).StringCellValue,
                    sheet.GetRow(0).GetCell(10).StringCellValue, sheet.GetRow(0).GetCell(9).StringCellValue });
            // Row 2 is the south-west record, so its column 3 holds the latitude -33.5; the US
            // date format writes month first.
            Assert.Equal(new object[] { "03/25/2017", -33.5, 30.0, "Confirm", 1.524, 0.25 },
                new object[] { sheet.GetRow(1).GetCell(1).StringCellValue, sheet.GetRow(2).GetCell(3).NumericCellValue,
                    sheet.GetRow(3).GetCell(6).NumericCellValue, sheet.GetRow(1).GetCell(8).StringCellValue,
                    sheet.GetRow(1).GetCell(10).NumericCellValue, sheet.GetRow(1).GetCell(12).NumericCellValue });
        }

        [Fact]
        public void LogSetSavesAndOpensAndRejectsOtherFiles()
        {
            UploadForm form = OpenSet(LocatorType.vLocDM2);
            // Each count is 3: the deleted record and the erased end are not counted.
            Assert.Equal(new[] { "3", "3", "3" }, new[] { Count(form, "textAFrameLogCount"), Count(form, "textLocateLogCount"), Count(form, "textDmLogCount") });
            string saved = Path.Combine(dir, "saved.vmlog");
            Click(form, "btnSaveDatalogSet_Click", saved);
            UploadForm reopened = new UploadForm();
            Click(reopened, "btnOpenDatalogSet_Click", saved);
            // The reopened set shows all four logs, the vector bar log included.
            Assert.Equal(new[] { "3", "3", "3", "3" }, new[] { Count(reopened, "textAFrameLogCount"), Count(reopened, "textLocateLogCount"),
                Count(reopened, "textDmLogCount"), Count(reopened, "textVbLogCount") });
            using (FileStream f = File.OpenRead(saved))
            {
                BinaryFormatter b = new BinaryFormatter();
                Assert.Equal((int)LocatorType.vLocDM2, b.Deserialize(f));
                b.Deserialize(f);
                // The third log in the saved set is the three kept records alone: the deleted
                // record and the 0xFF end are gone, leaving 3 * 56 bytes.
                Assert.Equal(Bytes(Records(DatalogType.ML_LOC).Where(d => d.LogType != 0)).Take(3 * 56), (byte[])b.Deserialize(f));
            }
            File.WriteAllText(Path.Combine(dir, "other.vmlog"), "not a log set");
            // A file that is no log set opens a dialog titled with string 1197 in the current
            // language, which Click gives back.
            Assert.Equal(AppScope.Instance().GetStringText(AppScope.Instance().langId, 1197),
                Click(reopened, "btnOpenDatalogSet_Click", Path.Combine(dir, "other.vmlog")));
        }
    }
}
