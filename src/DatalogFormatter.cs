/*
 * Writes a list of datalog records to a delimited text file. DatalogFormatter.WriteDatalog drives
 * Open, WriteHeader, then WriteRecord once per record, then Close, and passes the current record
 * and its position through the Record and RecordIndex fields that the overrides read.
 * DatalogCsvFormatter fills in these steps, choosing columns from the Show flags and units from
 * LengthUnitsMetres and TimeRefUtc. The header and each row are built from the same flags, so they
 * must stay matched column for column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    class DatalogCsvFormatter : DatalogFormatter
    {
        /// <summary>
        /// The column separator; it must be set before WriteDatalog, because the header
        /// substitution and every record write use it.
        /// </summary>
        public string sep;
        protected System.IO.TextWriter s;

        protected override void Open(string filename)
        {
            // The false argument overwrites any existing file rather than appending.
            s = new System.IO.StreamWriter(filename, false, System.Text.Encoding.GetEncoding(0));
        }

        protected override void Close()
        {
            s.Close();
        }

        protected override void WriteHeader()
        {
            // Log number, date, time, latitude, longitude, distance
            string sData;
            String sLengthUnits;
            String sUtc;
            if (LengthUnitsMetres)
                sLengthUnits = "m";
            else
                sLengthUnits = "ft";
            if (TimeRefUtc)
                sUtc = "UTC";
            else
                sUtc = "Local";
            // Columns are first joined with "; " markers, which are swapped for sep at the end.
            sData = String.Format("Log No; Date; Time ({0}); Latitude; Longitude; Distance ({1})",
                sUtc, sLengthUnits);
            // Show datalog type specific information
            if (ShowVbInfo)
            {
                // Adds nine vector-bar columns, matching the nine values, or nine empty fields,
                // that WriteRecord writes.
                sData += "; Status; Message; Acid";
                String sDepthUnits;
                if (LengthUnitsMetres)
                    sDepthUnits = "m";
                else
                    sDepthUnits = "ft";
                sData += String.Format("; Depth ({0}); Center ({0}); Current (A)",
                    sDepthUnits);
                String sAccUnits;
                if (LengthUnitsMetres)
                    sAccUnits = "m";
                else
                    sAccUnits = "ft";
                sData += String.Format("; Error ({0}); Depth Err ({0});  Center Err ({0})",
                    sAccUnits);
            }
            else if (ShowAFrameInfo)
            {
                // Adds three columns, matching the three AFrame values in WriteRecord.
                sData += "; FF dBuV; FF Direction; FF Frequency";
            }
            else
            {
                // Variables or Normal datalog
                string sDepthUnits;
                if (LengthUnitsMetres)
                    sDepthUnits = "m";
                else
                    sDepthUnits = "ft";

                // Adds four columns: depth, current, frequency and mode.
                sData += String.Format("; Depth ({0}); Current (A); Frequency (Hz); Mode", sDepthUnits);
            }
            // Show extra datalog header columns only if requested
            if (ShowSdInfo)
            {
                sData += "; Signal Direction";
            }
            if (ShowDmInfo)
            {
                sData += "; DM Current(A); DM Direction; DM Frequency(Hz)";
            }
            if (ShowMlInfo)
            {
                sData += "; Marker Type; Marker Signal";
            }
            // Every "; " marker becomes sep, so with sep "," the header starts "Log No,Date,Time
            // (UTC)".
            sData = sData.Replace("; ", sep);
            s.WriteLine(sData);
        }

        protected override void WriteRecord()
        {
            // Log numbers start at 1, although RecordIndex starts at 0.
            s.Write((RecordIndex + 1).ToString());
            s.Write(sep + GetDateStr());
            s.Write(sep + GetTimeStr());
            s.Write(sep + Record.Latitude.ToLatitudeString());
            s.Write(sep + Record.Longitude.ToLongitudeString());
            double distance;
            // Feet are metres divided by 0.3048, so 10 m prints as 32.81.
            if (LengthUnitsMetres)
                distance = Record.Distance;
            else
                distance = Record.Distance / 0.3048;
            s.Write(sep + String.Format("{0:0.00}", distance));

            if (ShowVbInfo)
            {
                // Vector bar datalog version
                VectorBarRecord vbr = Record as VectorBarRecord;
                // A record that is not a VectorBarRecord leaves the nine vector-bar fields empty,
                // so the row keeps the header's columns.
                if (vbr != null)
                {
                    // Writes the numeric status code, then its message from
                    // VectorBarStatus.ToString.
                    s.Write(sep + vbr.Status.Value);
                    s.Write(sep + vbr.Status);
                    s.Write(sep + vbr.Acid);
                    // GetDepth reads the base Depth, which comes from the narrowed VBdepth.
                    String sDepth = String.Format("{0:0.00}", GetDepth());
                    double dCenter;
                    double dCenterM = vbr.Centre;
                    if (LengthUnitsMetres)
                        dCenter = dCenterM;
                    else
                        dCenter = dCenterM / 0.3048;
                    String sCenter = String.Format("{0:0.00}", dCenter);
                    String sCurrent = String.Format("{0:0.000}", vbr.VbCurrent);

                    // write the strings
                    s.Write(sep + sDepth);
                    s.Write(sep + sCenter);
                    s.Write(sep + sCurrent);

                    double dErrorM = vbr.Error;
                    double dError;
                    if (LengthUnitsMetres)
                        dError = dErrorM;
                    else
                        dError = dErrorM / 0.3048;
                    String sError = String.Format("{0:0.00}", dError);

                    double dDepthAccuracyM = vbr.DepthAccuracy;
                    double dDepthAccuracy;
                    if (LengthUnitsMetres)
                        dDepthAccuracy = dDepthAccuracyM;
                    else
                        dDepthAccuracy = dDepthAccuracyM / 0.3048;
                    String sDepthAccuracy = String.Format("{0:0.00}", dDepthAccuracy);

                    double dCenterAccuracyM = vbr.CentreAccuracy;
                    double dCenterAccuracy;
                    if (LengthUnitsMetres)
                        dCenterAccuracy = dCenterAccuracyM;
                    else
                        dCenterAccuracy = dCenterAccuracyM / 0.3048;
                    String sCenterAccuracy = String.Format("{0:0.00}", dCenterAccuracy);
                    
                    s.Write(sep + sError);
                    s.Write(sep + sDepthAccuracy);
                    s.Write(sep + sCenterAccuracy);
                }
                else
                    for (int i = 0; i < 9; ++i)
                        s.Write(sep);
            }
            else if (ShowAFrameInfo)
            {
                // Reading1 is written as dBuV and Reading2 as a direction; DmFrequency reads the
                // same Reading3 that AFrameFrequency does.
                s.Write(sep + Record.AFrameDbMicrovolt.ToString());
                s.Write(sep + Record.AFrameDirection);
                s.Write(sep + Record.DmFrequency.ToString());
            }
            else
            {
                // Variable or Normal datalog version
                s.Write(sep + String.Format("{0:0.00}", GetDepth()));
                s.Write(sep + GetCurrentStr());
                // Frequency is the raw value, and AntennaMode prints through its enum ToString.
                s.Write(sep + Record.Frequency);
                s.Write(sep + Record.AntennaMode);
            }
            // Show extra datalog columns on request
            if (ShowSdInfo)
            {
                // The optional columns follow the same order as in WriteHeader.
                s.Write(sep + Record.SignalDirection);
            }
            if (ShowDmInfo)
            {
                s.Write(sep + String.Format("{0:0.000}", Record.DmCurrent));
                s.Write(sep + Record.DmDirection);
                s.Write(sep + Record.DmFrequency.ToString());
            }
            if (ShowMlInfo)
            {
                s.Write(sep + Record.MarkerType.ToString());
                // Marker signal is written with three decimals, so a raw 1250 prints as 1.250.
                s.Write(sep + String.Format("{0:0.000}", Record.MarkerSignal));
            }

            // Write end of line at end of record
            s.WriteLine();
        }
    }

    class DatalogFormatter
    {
        public bool TimeRefUtc;
        public DatalogDateFormat DateFormat;
        public bool LengthUnitsMetres;
        public bool ShowSdInfo;
        public bool ShowDmInfo;
        public bool ShowMlInfo;
        public bool ShowAFrameInfo;
        public bool ShowVbInfo;

        /// <summary>
        /// Set by WriteDatalog before each WriteRecord; the helper methods read it, so they only
        /// work inside that loop.
        /// </summary>
        protected DatalogRecord Record;

        protected int RecordIndex;

        public virtual bool WriteDatalog(string filename, List<DatalogRecord> datalog)
        {
            bool result = false;
            try 
            {
                this.Open(filename);
                this.WriteHeader();
                // The loop variable is the RecordIndex field so that WriteRecord can read the
                // current position.
                for (RecordIndex = 0; RecordIndex < datalog.Count; ++RecordIndex)
                {
                    Record = datalog[RecordIndex];
                    this.WriteRecord();
                }
                this.Close();
                result = true;
            }
            catch (Exception)
            {
                // Any exception from opening or writing is reported in a message box, and the
                // method then returns false.
                MessageBox.Show("Datalog save failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return result;
        }
        /// <summary>
        /// The base hooks do nothing; a derived formatter supplies the file handling and the
        /// output.
        /// </summary>
        protected virtual void Open(string filename)
        {
        }
        protected virtual void Close()
        {
        }
        protected virtual void WriteHeader()
        {
        }
        protected virtual void WriteRecord()
        {
        }
        protected string GetTimeRefStr()
        {
            if (TimeRefUtc)
                return "UTC";
            else
                return "Local";
        }
        protected string GetLengthUnitsStr()
        {
            if (LengthUnitsMetres)
                return "m";
            else
                return "ft";
        }
        protected DateTime GetDateTime()
        {
            if (TimeRefUtc)
                return Record.UtcDateTime;
            else
                return Record.UtcDateTime.ToLocalTime();
        }
        protected string GetDateStr()
        {
            // An invalid date prints a placeholder, but the time column is still written.
            if (!Record.dateValid)
                return "00/00/00";
            else
            {
                switch (DateFormat)
                {
                    case DatalogDateFormat.UsDate:
                        return GetDateTime().ToString("MM/dd/yyyy");
                    case DatalogDateFormat.CnDate:
                        return GetDateTime().ToString("yyyy/MM/dd");
                    // Any format value other than US or CN falls back to day/month/year.
                    default:
                        // use uk date by default
                        return GetDateTime().ToString("dd/MM/yyyy");
                }
            }
        }
        protected string GetTimeStr()
        {
            // Uses the same converted time as GetDateStr, so when a local conversion crosses
            // midnight the date and the time still agree.
            return GetDateTime().ToString("HH:mm:ss");
        }
        protected double GetDepth()
        {
            // Depth is in metres; for feet, 1.5 m gives about 4.92.
            if (LengthUnitsMetres)
                return Record.Depth;
            else
                return Record.Depth / 0.3048;
        }
        protected double GetDistance()
        {
            if (LengthUnitsMetres)
                return Record.Distance;
            else
                return Record.Distance / 0.3048;
        }
        protected double ConvertLength(double length)
        {
            // For feet, 3 m gives about 9.84.
            if (LengthUnitsMetres)
                return length;
            else
                return (length / 0.3048);
        }
        protected string GetCurrentStr()
        {
            string format;
            // A frequency up to 8000 prints the current with three decimals and anything higher
            // with five; 1.234567 A prints as 1.235 at 512 Hz and as 1.23457 at 33000 Hz.
            if (Record.Frequency <= 8000)
                format = "{0:0.000}";
            else
                format = "{0:0.00000}";
            return String.Format(format, Record.Current);
        }
    };
}
