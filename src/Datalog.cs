/*
 * Turns a raw datalog byte image into typed record objects and back again. Datalog.ImportData
 * walks the array in fixed-size steps, with CreateRecord choosing the record class and DataSize
 * setting the step, and the AFrame and vector-bar subclasses override only those two members. Each
 * record copies its bytes straight into a DatalogData or VectorBarData struct. Setting LogData
 * then decodes the packed time, date and millisecond-of-arc coordinates into UtcDateTime,
 * dateValid, Latitude and Longitude. The other properties scale the raw integer fields when read,
 * and the small wrapper structs turn numeric codes into display names.
 */
using System;
using System.Collections.Generic;

namespace vLocFormsCpp
{
    // Structure to read the Audio and markerball datalog record
    public struct AFrameData
    {
        /// <summary>
        /// Copies only the shared fields; Depth, Current, Frequency and AntennaMode of the
        /// DatalogData are not carried over.
        /// </summary>
        public AFrameData(DatalogData d)
        {
            LogType = d.LogType;
            Reading1 = d.Reading1;
            Reading2 = d.Reading2;
            Reading3 = d.Reading3;
            Longitude = d.Longitude;
            Latitude = d.Latitude;
            Distance = d.Distance;
            Time = d.Time;
            Date = d.Date;
            Hdop = d.Hdop;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public DatalogData op_Implicit()
        {
            // Starts from a zeroed DatalogData, so every DatalogData field not set below reads as
            // 0 after conversion.
            DatalogData d = default(DatalogData);
            d.LogType = LogType;
            d.Reading1 = Reading1;
            d.Reading2 = Reading2;
            d.Reading3 = Reading3;
            d.Longitude = Longitude;
            d.Latitude = Latitude;
            d.Distance = Distance;
            d.Time = Time;
            d.Date = Date;
            d.Hdop = Hdop;
            return d;
        }

        /// <summary>
        /// The order and types of these fields are the byte layout read through a pointer, and
        /// sizeof(AFrameData) is the record step AFrameDatalog uses, so reordering or resizing a
        /// field changes how every record is parsed.
        /// </summary>
        public DatalogType LogType;
        public uint Reading1;
        public uint Reading2;
        public short Reading3;
        public int Longitude;
        public int Latitude;
        public uint Distance;
        public uint Time;
        public uint Date;
        public uint Hdop;
    }

    // Structure to read a Vector bar Datalog record
    public struct VectorBarData
    {
        [System.Runtime.CompilerServices.SpecialName]
        public DatalogData op_Implicit()
        {
            // Builds the DatalogData that VectorBarRecord.Import passes to the base LogData
            // setter; the Reading fields, Current and Frequency stay zero.
            DatalogData d = default(DatalogData);
            d.LogType = LogType;
            // The cast keeps the low 16 bits of VBdepth; in the default unchecked context a value
            // outside the short range wraps instead of throwing.
            d.Depth = (System.Int16)VBdepth;
            d.Longitude = Longitude;
            d.Latitude = Latitude;
            d.Distance = Distance;
            d.Time = Time;
            d.Date = Date;
            d.Hdop = Hdop;
            return d;
        }
        /// <summary>
        /// These fields form the byte layout that VectorBarRecord.Import reads by pointer, and
        /// sizeof(VectorBarData) is the step VectorBarDatalog walks, so their order and types must
        /// not change.
        /// </summary>
        public DatalogType LogType;
        public VectorBarType VB_type;
        public System.Int32 VBstatus;
        public UInt16 VBacid_type;
        public System.Int32 VBdepth;
        public System.Int32 VBcentre;
        public System.Int32 VBcurrent;
        public System.Int32 VBerror;
        public System.Int32 VBdepthaccuracy;
        public System.Int32 VBcentreaccuracy;
        public Int32 Longitude;
        public Int32 Latitude;
        public UInt32 Distance;
        public UInt32 Time;
        public UInt32 Date;
        public UInt32 Hdop;
    }

    /// <summary>
    /// Holds a coordinate given in milliseconds of arc in two forms: signed degrees, and a DateTime
    /// whose elapsed time equals the absolute arc, so its hour, minute, second and millisecond read
    /// off degrees, arcminutes, arcseconds and milliseconds.
    /// </summary>
    public struct LatLong
    {
        public LatLong(int msArc)
        {
            // For example, 12345678 gives 3.429355 degrees, because one degree is 3,600,000 ms of
            // arc.
            dValue = msArc / 3600000.0;
            // A tick is 100 ns, so 10000 ticks are 1 ms; the sign is dropped here and kept only in
            // dValue.
            tValue = new DateTime((Int64)System.Math.Abs(msArc) * 10000);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double op_Implicit()
        {
            return dValue;
        }
        public static implicit operator double(LatLong latLong)
        {
            return latLong.op_Implicit();
        }
        public double Value
        {
            get {
                return dValue;
            }
        }
        public bool Negative
        {
            get {
                return dValue < 0.0;
            }
        }
        public int Degree
        {
            get {
                // Hours roll over into the day number, which starts at 1, so each whole day adds
                // 24 degrees back; 100 degrees is Day 5, Hour 4, giving 4 + 120 - 24 = 100.
                int dayDegrees = (tValue.Day * 24) - 24;
                return tValue.Hour + dayDegrees;
            }
        }
        public int Minute
        {
            get {
                return tValue.Minute;
            }
        }
        public int Second
        {
            get {
                return tValue.Second;
            }
        }
        public int Millisecond
        {
            get {
                return tValue.Millisecond;
            }
        }
        public override string ToString()
        {
            // ToUnsignedString works from the absolute arc, so the sign has to be added here.
            if (dValue < 0.0)
            {
                return "-" + ToUnsignedString();
            }
            return ToUnsignedString();
        }
        public string ToLatitudeString()
        {
            if (dValue < 0.0)
            {
                // The hemisphere letter replaces the minus sign.
                return ToUnsignedString() + "S";
            }
            return ToUnsignedString() + "N";
        }
        public string ToLongitudeString()
        {
            if (dValue < 0.0)
            {
                return ToUnsignedString() + "W";
            }
            return ToUnsignedString() + "E";
        }
        private string ToUnsignedString()
        {
            object[] args = new object[4];
            int dayDegrees = (tValue.Day * 24) - 24;
            int degrees = tValue.Hour + dayDegrees;
            args.SetValue(degrees, 0);
            args.SetValue(tValue.Minute, 1);
            args.SetValue(tValue.Second, 2);
            args.SetValue(tValue.Millisecond, 3);
            // For 12345678 ms this gives 3°25'45.678"; D3 zero-pads milliseconds, so 45 ms prints
            // as .045.
            return string.Format("{0}°{1}'{2}.{3:D3}\"", args);
        }
        private double dValue;
        private DateTime tValue;
    }

    public struct MarkerBallType
    {
        public MarkerBallType(int val)
        {
            Value = val;
        }
        public override string ToString()
        {
            // The code is an index into Names: 5 gives "Gas", while a code outside the table, such
            // as 12, prints as the number "12".
            if (Value >= 0 && Value < Names.Length)
                return Names[Value];
            else
                return Convert.ToString(Value);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int op_Implicit()
        {
            return Value;
        }

        private int Value;
        /// <summary>
        /// The position of each name is its code.
        /// </summary>
        private static string[] Names = new string[] 
        {"None", "Power", "Water", "Sewage", 
         "Telephone", "Gas", "CATV", "Non Potable Water", "EDF Power", "Seba Energy"};
    }

    public struct DmFrequencyType
    {
        public DmFrequencyType(int val)
        {
            Value = val;
        }
        public override string ToString()
        {
            // Codes 0 to 3 map to the names below; any other code prints as a number.
            if (Value >= 0 && Value < Names.Length)
                return Names[Value];
            else
                return Convert.ToString(Value);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int op_Implicit()
        {
            return Value;
        }

        private int Value;
        private static string[] Names = new string[] 
        {"3Hz+6Hz", "4Hz+8Hz", "3Hz", "4Hz"};
    }

    public class DatalogRecord
    {
        /// <summary>
        /// Set by ImportDateTime; it is false when the date field is zero or when a date or time
        /// component is out of range.
        /// </summary>
        public bool dateValid;
        public DateTime UtcDateTime;
        public LatLong Latitude;
        public LatLong Longitude;
        public DatalogRecord()
        {
        }

        public bool IsUnprogrammed
        {
            get
            {
                return logData.LogType == DatalogType.UNPROGRAMMED;
            }
        }
        public bool IsDeleted
        {
            get
            {
                return logData.LogType == DatalogType.BLANK;
            }
        }
        public bool GpsValid
        {
            get
            {
                // Needs a valid date and at least one non-zero coordinate, so a record at exactly
                // 0,0 is reported as not valid.
                if (dateValid && (Longitude.op_Implicit() != 0.0 || Latitude.op_Implicit() != 0.0))
                    return true;
                else
                    return false;
            }
        }

        public DatalogData LogData
        {
            set
            {
                // Blank and unprogrammed records skip decoding, so UtcDateTime, dateValid,
                // Latitude and Longitude keep whatever the object already held, which is the
                // defaults for a new record.
                logData = value;
                if (logData.LogType != DatalogType.UNPROGRAMMED 
                    && logData.LogType != DatalogType.BLANK)
                {
                    ImportDateTime();
                    Latitude = new LatLong(logData.Latitude);
                    Longitude = new LatLong(logData.Longitude);
                }
            }
            get
            {
                return logData;
            }
	    }

        public double Distance
        {
            get
            {
                return logData.Distance;
            }
        }
        public double Depth
        {
            get
            {
                // Stored in thousandths, so a raw 1500 returns 1.5.
                return logData.Depth / 1000.0;
            }
        }
        public double Current
        {
            get
            {
                // Stored in millionths, so a raw 1234567 returns 1.234567.
                return logData.Current / 1000000.0;
            }
        }
        public uint Frequency
        {
            get
            {
                return logData.Frequency;
            }
        }
        public AntennaModeType AntennaMode
        {
            get
            {
                return logData.AntennaMode;
            }
        }
        public SignalDirectionType SignalDirection
        {
            get 
            {
                // Reading1 to Reading3 are shared by several properties, and which of them is
                // meaningful depends on the log type; the formatter picks among them with its Show
                // flags.
                return (SignalDirectionType)logData.Reading3;
            }
        }
        public double DmCurrent
        {
            get
            {
                // Stored in ten-thousandths, so a raw 25000 returns 2.5.
                return logData.Reading1 / 10000.0;
            }
        }
        public DmDirectionType DmDirection
        {
                get
                {
                    return (DmDirectionType)logData.Reading2;
                }
        }
        public DmFrequencyType DmFrequency
        {
            get
            {
                return new DmFrequencyType(logData.Reading3);
            }
        }
        public MarkerBallType MarkerType
        {
            get 
            {
                // Reading1 is unsigned and is cast to int before the name lookup.
                return new MarkerBallType((int) logData.Reading1);
            }
        }
        public Int32 AFrameDbMicrovolt
        {
            get
            {
                return (Int32) logData.Reading1;
            }
        }
        public AFrameDirectionType AFrameDirection
        {
            get
            {
                return (AFrameDirectionType) logData.Reading2;
            }
        }
        public DmFrequencyType AFrameFrequency
        {
            get
            {
                return new DmFrequencyType(logData.Reading3);
            }
        }

        /// <summary>
        /// Time packs HHMMSS as decimal digits and Date packs DDMMYY; for example, Time 134502
        /// splits into 13, 45 and 2.
        /// </summary>
        protected void ImportDateTime()
        {
            UInt32 time = logData.Time;
            int hour = (int)(time / 10000);
            int minute = (int)((time % 10000) / 100);
            int second = (int)(time % 100);
            UInt32 dateValue = logData.Date;
            int year, month, day;
            // A zero date gets a placeholder date with dateValid false, but the time of day is
            // still applied.
            if (dateValue > 0)
            {
                day = (int)(dateValue / 10000);
                month = (int)((dateValue % 10000) / 100);
                // The two-digit year maps into 2000 to 2099.
                year = (int)(dateValue % 100) + 2000;
                dateValid = true;
            }
            else
            {
                year = 2000;
                month = 1;
                day = 1;
                dateValid = false;
            }
            // An out-of-range component, such as month 13, hour 25 or day 31 of a 30-day month,
            // throws; the catch falls back to the default DateTime with dateValid false, so one
            // bad record does not stop the import.
            try
            {
                UtcDateTime = new DateTime(year, month, day, hour, minute, second);
            }
            catch(ArgumentOutOfRangeException)
            {
                UtcDateTime = new DateTime();
                dateValid = false;
            }
        }

        public double MarkerSignal
        {
            get
            {
                // The marker signal is held in Reading2 in thousandths (ours), as Depth is in
                // millimetres. For example, 1250 gives 1.250.
                return logData.Reading2 / 1000.0;
            }
        }

        /// <summary>
        /// Reads the record from the bytes of a DatalogData at offset.
        /// </summary>
        public virtual unsafe void Import(byte[] data, int offset)
        {
            // The array must hold at least sizeof(DatalogData) bytes from offset, because
            // &data[offset] checks only the first byte. Assigning through LogData runs the date
            // and position decoding.
            fixed (byte* p = &data[offset])
                LogData = *(DatalogData*)p;
        }

        public virtual unsafe void Export(byte[] data, int offset)
        {
            // Only the raw struct is written; UtcDateTime, Latitude and Longitude are derived and
            // are not stored back.
            fixed (byte* p = &data[offset])
                *(DatalogData*)p = logData;
        }

        protected DatalogData logData;
    }
    public struct VectorBarStatus
    {
        public VectorBarStatus(int val)
        {
            value = val;
        }
        public override string ToString()
        {
            // Codes and Messages are parallel arrays, and the index of the code selects the
            // message, so 0x20 gives "Current too low"; a code not in the table gives "??".
            int index = System.Array.IndexOf(Codes, value);
            if (index >= 0)
                return Messages[index];
            else
                return "??";
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int op_Implicit()
        {
            return value;
        }
        public static implicit operator int(VectorBarStatus status)
        {
            return status.op_Implicit();
        }

        public int Value
        {
            get { return value; }
        }
        private int value;

        /// <summary>
        /// Must keep the same length and order as Messages, since ToString pairs the two arrays by
        /// index.
        /// </summary>
        private static int[] Codes = new int[]
        {
		    2,
		    3,
		    5,
		    0x10,
		    0x20,
		    0x30,
		    0x40,
		    0x50,
            32768,
		    0x8010,
		    0x8018,
		    0x8020,
		    0x8030,
		    0x8038,
		    0x8040,
		    0x8100,
		    0x8110,
		    0x8120,
		    0x8130
        };

        private static string[] Messages = new string[]
        {
		    "Tilt too great",
		    "Rotate VB",
		    "Move VB",
		    "Wrong current direction",
		    "Current too low",
		    "Poor locate current",
		    "No acid signal found",
		    "ADC Overload",
		    "Final",
		    "Confirm",
		    "Odd Intermediate message",
		    "Final",
		    "Confirm",
		    "Intermediate Confirm",
		    "??",
		    "Intermediate message",
		    "No acid",
		    "??",
		    "??"
        };
    }

    public class VectorBarRecord : DatalogRecord
    {
        public VectorBarType Type
        {
            get
            {
                return vbData.VB_type;
            }
        }
        public VectorBarStatus Status
        {
            get
            {
                // A new wrapper is built on each read from the raw status code.
                return new VectorBarStatus(vbData.VBstatus);
            }
        }
        public UInt16 Acid
        {
            get
            {
                return vbData.VBacid_type;
            }
        }
        public double Centre
        {
            get
            {
                // Centre and the accuracy and error fields below are stored in thousandths, so
                // 2500 gives 2.5.
                return vbData.VBcentre / 1000.0;
            }
        }
        public double VbCurrent
        {
            get
            {
                // Stored in ten-thousandths, unlike Centre.
                return vbData.VBcurrent / 10000.0;
            }
        }
        public double Error
        {
            get
            {
                return vbData.VBerror / 1000.0;
            }
        }
        public double DepthAccuracy
        {
            get
            {
                return vbData.VBdepthaccuracy / 1000.0;
            }
        }
        public double CentreAccuracy
        {
            get
            {
                return vbData.VBcentreaccuracy / 1000.0;
            }
        }
        public override unsafe void Import(byte[] data, int offset)
        {
            // Reads the whole VectorBarData, which needs sizeof(VectorBarData) bytes from offset,
            // then converts it so the base properties (Depth, position, date) keep working.
            fixed (byte* p = &data[offset])
                vbData = *(VectorBarData*)p;
            LogData = vbData.op_Implicit();
        }

        public override unsafe void Export(byte[] data, int offset)
        {
            // Writes vbData only; changes made through LogData do not reach the output.
            fixed (byte* p = &data[offset])
                *(VectorBarData*)p = vbData;
        }

        protected VectorBarData vbData;
    }

    class Datalog
    {
        /// <summary>
        /// Filled by ImportData and read by ExportData and Count.
        /// </summary>
        protected List<DatalogRecord> RecordList;

        public Datalog()
        {
            RecordList = new List<DatalogRecord>();
        }

        public void Clear()
        {
            RecordList.Clear();
        }

        public int Count
            { get { return RecordList.Count; } }

        [System.Runtime.CompilerServices.SpecialName]
        public List<DatalogRecord> op_Implicit()
        {
            // Returns the internal list itself rather than a copy, so changes to it change this
            // Datalog.
            return RecordList;
        }
        public static implicit operator List<DatalogRecord>(Datalog datalog)
        {
            return datalog.op_Implicit();
        }

        /// <summary>
        /// Replaces the current contents; an array shorter than one record leaves the list empty.
        /// </summary>
        public void ImportData(byte[] dataArray)
        {
            RecordList.Clear();
            if (dataArray.Length >= DataSize)
            {
                // Parse the returned data array to create a list of records
                DatalogRecord record = CreateRecord();
                record.Import(dataArray, 0);
                int offset = DataSize;

                // Parsing stops at the first unprogrammed record, and that record is not added.
                while (!record.IsUnprogrammed)
                {
                    // A deleted record is not added, and the same object is reused for the next
                    // import instead of allocating a new one.
                    if (!record.IsDeleted)
                    {
                        RecordList.Add(record);
                        record = CreateRecord();
                    }
                    // Stops once the rest of the array cannot hold a full record. With an array of
                    // 3 records, records 0, 1 and 2 are each added before the check at offset 3
                    // ends the loop; if record 1 is unprogrammed, only record 0 is kept.
                    if (dataArray.Length < DataSize + offset)
                        break;
                    record.Import(dataArray, offset);
                    offset += DataSize;
                }
            }
        }

        public byte[] ExportData()
        {
            // Each record's Export must write exactly DataSize bytes; VectorBarRecord writes
            // sizeof(VectorBarData), which matches the step VectorBarDatalog uses.
            byte[] dataArray = new byte[RecordList.Count * DataSize];
            for (int i = 0; i < RecordList.Count; ++i)
            {
                RecordList[i].Export(dataArray, i * DataSize);
            }
            return dataArray;
        }

        protected unsafe virtual int DataSize
        {
            // The record step for both import and export; subclasses change it to match their
            // record struct.
            get { return sizeof(DatalogData); }
        }

        protected virtual DatalogRecord CreateRecord()
        {
            // Factory for the record class that matches DataSize; subclasses override both
            // together.
            return new DatalogRecord();
        }
    }

    class AFrameDatalog : Datalog
    {
        protected unsafe override int DataSize
        {
            // The step is the AFrameData layout, paired with the AFrameRecord factory below.
            get { return sizeof(AFrameData); }
        }

        protected override DatalogRecord CreateRecord()
        {
            return new AFrameRecord();
        }
    }

    class VectorBarDatalog : Datalog
    {
        protected unsafe override int DataSize
        {
            // The step is the VectorBarData layout, matching what VectorBarRecord.Import reads.
            get { return sizeof(VectorBarData); }
        }

        protected override DatalogRecord CreateRecord()
        {
            return new VectorBarRecord();
        }
    }
}
