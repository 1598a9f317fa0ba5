/*
 * Builds an Excel workbook in memory through the Module1 book and sheet calls and saves it on
 * Close. Open only creates the book with one sheet named Datalog and remembers the file name.
 * WriteHeader fills row 0 and resets the running distance, and each WriteRecord fills row
 * RecordIndex + 1. Columns 0 to 6 are fixed, then comes one of three blocks (VB, FF or depth),
 * then the optional SD, DM and ML columns; the header and record methods must add columns in the
 * same order so values land under their titles. Each string goes through an unmanaged UTF-16 copy
 * that is freed right after the call.
 */
using System;
using System.Runtime.InteropServices;

namespace vLocFormsCpp
{
    class DatalogXlsFormatter : DatalogFormatter
    {
        protected string xlFilename;
        unsafe protected tagBookHandle* hBook;
        unsafe protected tagSheetHandle* hSheet;
        /// <summary>
        /// Running sum of GetDistance over the records written so far; WriteHeader zeroes it, so
        /// the header must be written before the first record.
        /// </summary>
        protected double accumulatedDistance;

        unsafe protected override void Open(string filename)
        {
            xlFilename = filename;
            hBook = Module1.xlCreateBookW();
            IntPtr p = Marshal.StringToHGlobalUni("Datalog");
            hSheet = Module1.xlBookAddSheetW(hBook, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);
        }

        unsafe protected override void Close()
        {
            IntPtr p = Marshal.StringToHGlobalUni(xlFilename);
            // Nothing reaches disk until this call: it saves under the name kept by Open, and the
            // book handle is released afterwards, so no writes may follow Close.
            Module1.xlBookSaveW(hBook, (char*)p.ToPointer());
            Marshal.FreeHGlobal(p);
            Module1.xlBookReleaseW(hBook);
        }
        unsafe protected override void WriteHeader()
        {
            accumulatedDistance = 0.0;
            
            IntPtr p;
            p = Marshal.StringToHGlobalUni("Log No");
            Module1.xlSheetWriteStrW(hSheet, 0, 0, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);

            p = Marshal.StringToHGlobalUni("Date");
            Module1.xlSheetWriteStrW(hSheet, 0, 1, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);

            // The helper at the end of the class does the same allocate, call and free sequence as
            // the hand-written calls above, in one line.
            xlSheetWriteStrW(hSheet, 0, 2, string.Format("Time ({0})", TimeRefUtc ? "UTC" : "Local"), null);
            xlSheetWriteStrW(hSheet, 0, 3, "Latitude", null);
            xlSheetWriteStrW(hSheet, 0, 4, "Longitude", null);
            xlSheetWriteStrW(hSheet, 0, 5, string.Format("Distance ({0})", LengthUnitsMetres ? "m" : "ft"), null);
            p = Marshal.StringToHGlobalUni(string.Format("Accumulated Distance ({0})", LengthUnitsMetres ? "m" : "ft"));
            Module1.xlSheetWriteStrW(hSheet, 0, 6, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);

            // After the block, colIdx is one past its last column, so the optional groups follow
            // on: 16 after VB, 10 after FF and 11 after depth. For example, depth with SD and ML
            // puts Signal Direction at 11, Marker Type at 12 and Marker Signal at 13.
            int colIdx;
            if (ShowVbInfo)
            {
                xlSheetWriteStrW(hSheet, 0, 7, "Status", null);
                xlSheetWriteStrW(hSheet, 0, 8, "Message", null);
                xlSheetWriteStrW(hSheet, 0, 9, "Acid", null);
                xlSheetWriteStrW(hSheet, 0, 10, string.Format("Depth ({0})", GetLengthUnitsStr()), null);
                xlSheetWriteStrW(hSheet, 0, 11, string.Format("Center ({0})", GetLengthUnitsStr()), null);
                xlSheetWriteStrW(hSheet, 0, 12, "Current (A)", null);
                xlSheetWriteStrW(hSheet, 0, 13, string.Format("Error ({0})", GetLengthUnitsStr()), null);
                xlSheetWriteStrW(hSheet, 0, 14, string.Format("Depth Err ({0})", GetLengthUnitsStr()), null);
                xlSheetWriteStrW(hSheet, 0, 15, string.Format("Center Err ({0})", GetLengthUnitsStr()), null);
                colIdx = 16;
            }
            else if (ShowAFrameInfo)
            {
                xlSheetWriteStrW(hSheet, 0, 7, "FF dBuV", null);
                xlSheetWriteStrW(hSheet, 0, 8, "FF Direction", null);
                xlSheetWriteStrW(hSheet, 0, 9, "FF Frequency", null);
                colIdx = 10;
            }
            else
            {
                xlSheetWriteStrW(hSheet, 0, 7, string.Format("Depth ({0})", GetLengthUnitsStr()), null);
                xlSheetWriteStrW(hSheet, 0, 8, "Current (A)", null);
                xlSheetWriteStrW(hSheet, 0, 9, "Frequency (Hz)", null);
                xlSheetWriteStrW(hSheet, 0, 10, "Mode", null);
                colIdx = 11;
            }
            if (ShowSdInfo)
            {
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "Signal Direction", null);
                ++colIdx;
            }
            if (ShowDmInfo)
            {
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "DM Current", null);
                ++colIdx;
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "DM Direction", null);
                ++colIdx;
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "DM Frequency", null);
                ++colIdx;
            }
            if (ShowMlInfo)
            {
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "Marker Type", null);
                ++colIdx;
                // Marker Signal is the last column, so colIdx is not advanced.
                xlSheetWriteStrW(hSheet, 0, (ushort)colIdx, "Marker Signal", null);
            }
        }
        unsafe protected override void WriteRecord()
        {
            int idx, colIdx;

            // Row 0 holds the titles, so record index 0 goes to row 1 and its Log No cell shows 1.
            idx = RecordIndex + 1;
            // The distance is added before writing, so column 6 includes this record's own
            // distance: distances 3, 5 and 2 give 3, 8 and 10.
            accumulatedDistance += GetDistance();

            // Log No.
            ushort xlrow = (ushort)idx; // +1
            // The row number was cast to ushort, so an index above 65535 wraps onto an earlier
            // row.
            Module1.xlSheetWriteNumW(hSheet, xlrow, 0, idx, null);

            // Date, Time, Latitude, Longitude, Distance
            IntPtr p;
            p = Marshal.StringToHGlobalUni(GetDateStr());
            Module1.xlSheetWriteStrW(hSheet, xlrow, 1, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);
            p = Marshal.StringToHGlobalUni(GetTimeStr());
            Module1.xlSheetWriteStrW(hSheet, xlrow, 2, (char*)p.ToPointer(), null);
            Marshal.FreeHGlobal(p);
            // Latitude and longitude are written as numbers in their stored form, with no unit
            // conversion.
            Module1.xlSheetWriteNumW(hSheet, xlrow, 3, Record.Latitude, null);
            Module1.xlSheetWriteNumW(hSheet, xlrow, 4, Record.Longitude, null);
            Module1.xlSheetWriteNumW(hSheet, xlrow, 5, GetDistance(), null);
            Module1.xlSheetWriteNumW(hSheet, xlrow, 6, accumulatedDistance, null);
            colIdx = 7;

            if (ShowVbInfo)
            {
                // Status, Message, Acid, Depth, Center, VB Current, Error, Depth Err, Center Err
                VectorBarRecord r = Record as VectorBarRecord;
                // A non-vector-bar record leaves these cells empty, and the SD, DM and ML columns
                // still start at 16 under their headers.
                if (r != null)
                {
                    // Status is written twice: as a number here and as its ToString text in the
                    // Message column.
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 7, r.Status, null);
                    xlSheetWriteStrW(hSheet, xlrow, 8, r.Status.ToString(), null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 9, r.Acid, null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 10, GetDepth(), null);
                    // Centre and the error lengths pass through ConvertLength to match the units
                    // named in the header; Depth comes from GetDepth.
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 11, ConvertLength(r.Centre), null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 12, r.VbCurrent, null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 13, ConvertLength(r.Error), null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 14, ConvertLength(r.DepthAccuracy), null);
                    Module1.xlSheetWriteNumW(hSheet, xlrow, 15, ConvertLength(r.CentreAccuracy), null);
                }
                colIdx = 16;
            }
            else if (ShowAFrameInfo)
            {
                // FF dBuV, FF Direction, FF Frequency
                Module1.xlSheetWriteNumW(hSheet, xlrow, 7, Record.AFrameDbMicrovolt, null);
                // FF direction and frequency are stored as text, while FF dBuV is stored as a
                // number.
                xlSheetWriteStrW(hSheet, xlrow, 8, Record.AFrameDirection.ToString(), null);
                xlSheetWriteStrW(hSheet, xlrow, 9, Record.AFrameFrequency.ToString(), null);
                colIdx = 10;
            }
            else
            {
                // Depth, Current, Frequency, Mode
                Module1.xlSheetWriteNumW(hSheet, xlrow, 7, GetDepth(), null);
                // Frequency goes in unscaled, matching the Hz header, unlike the KML output, which
                // switches to kHz at 1000.
                Module1.xlSheetWriteNumW(hSheet, xlrow, 8, Record.Current, null);
                Module1.xlSheetWriteNumW(hSheet, xlrow, 9, Record.Frequency, null);
                xlSheetWriteStrW(hSheet, xlrow, 10, Record.AntennaMode.ToString(), null);
                colIdx = 11;
            }

            if (ShowSdInfo)
            {
                // SD
                xlSheetWriteStrW(hSheet, xlrow, (ushort)colIdx, Record.SignalDirection.ToString(), null);
                ++colIdx;
            }
            if (ShowDmInfo)
            {
                // DM Current, DM Direction, DM Frequency
                Module1.xlSheetWriteNumW(hSheet, xlrow, (ushort)colIdx, Record.DmCurrent, null);
                ++colIdx;
                xlSheetWriteStrW(hSheet, xlrow, (ushort)colIdx, Record.DmDirection.ToString(), null);
                ++colIdx;
                xlSheetWriteStrW(hSheet, xlrow, (ushort)colIdx, Record.DmFrequency.ToString(), null);
                ++colIdx;
            }
            if (ShowMlInfo)
            {
                // Marker Type, Marker Signal
                xlSheetWriteStrW(hSheet, xlrow, (ushort)colIdx, Record.MarkerType.ToString(), null);
                ++colIdx;
                Module1.xlSheetWriteNumW(hSheet, xlrow, (ushort)colIdx, Record.MarkerSignal, null);
            }
        }

        /// <summary>
        /// Copies value into unmanaged UTF-16 memory for the native call, frees it afterwards, and
        /// returns the native result unchanged.
        /// </summary>
        unsafe protected int xlSheetWriteStrW(tagSheetHandle* handle, ushort row, ushort col, string value, tagFormatHandle* format)
        {
            IntPtr p = Marshal.StringToHGlobalUni(value);
            int retVal = Module1.xlSheetWriteStrW(handle, row, col, (char*)p.ToPointer(), format);
            Marshal.FreeHGlobal(p);
            return retVal;
        }
    }
}
