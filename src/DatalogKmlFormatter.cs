/*
 * Writes the data log as a KML document. Open emits the XML prolog, opens the Document and defines
 * red, green and blue circle-icon styles. WriteRecord adds one Placemark per record, with a
 * multi-line description and a style chosen from the direction sections. Close appends a single
 * LineString through every point, then closes the Document and the stream. Open must run first,
 * because it creates both the writer s and the pathCoordinates list that WriteRecord fills and
 * WritePath reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace vLocFormsCpp
{
    class DatalogKmlFormatter : DatalogFormatter
    {
        /// <summary>
        /// Longitude,latitude strings in record order, collected by WriteRecord so that Close can
        /// draw the track after all the placemarks.
        /// </summary>
        protected List<string> pathCoordinates;
        protected StreamWriter s;

        protected override void Open(string filename)
        {
            s = new StreamWriter(filename);

            s.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            s.WriteLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\">");
            s.WriteLine("<Document>");

            // These three style ids are the only values WriteRecord puts in styleUrl, so a new
            // balloon colour needs a matching style here.
            WriteMarkerStyle("red", 0xff0000ff);
            WriteMarkerStyle("green", 0xff00ff00);
            WriteMarkerStyle("blue", 0xffff0000);

            pathCoordinates = new List<string>();
        }

        protected override void Close()
        {
            // The track is written before </Document> so that it stays inside the document.
            WritePath();

            s.WriteLine("</Document>");
            s.WriteLine("</kml>");

            s.Close();
        }

        protected override void WriteRecord()
        {
            // A "." separator keeps coordinates valid on machines whose culture uses a decimal
            // comma; only the coordinate formatting uses this object.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            // Blue stays unless a shown direction section picks green (forward) or red (backward).
            // The sections run FF, SD, DM, so a later one overrides an earlier one: SD forward
            // then DM backward gives red. A direction that is neither value leaves the earlier
            // colour.
            string balloonStyle = "blue";

            s.WriteLine("<Placemark>");
            // Placemarks are numbered from 1, so RecordIndex 0 is named 1.
            s.WriteLine(string.Format("<name>{0}</name>", RecordIndex + 1));
            s.WriteLine("<Point>");

            // KML takes longitude first, and both values get nine decimals, e.g. -1.5 and 52.25
            // become "-1.500000000,52.250000000". The same string is reused for the track so each
            // point and the path line up exactly.
            string coords = string.Format(nfi, "{0:0.000000000},{1:0.000000000}",
                new object[]{(double)Record.Longitude, (double)Record.Latitude});
            s.WriteLine(string.Format(nfi, "<coordinates>{0}</coordinates>",
                new object[]{coords}));

            pathCoordinates.Add(coords);

            s.WriteLine("</Point>");

            s.Write("<description>");
            s.WriteLine("Date= " + GetDateStr());
            s.WriteLine("Time= " + GetTimeStr());
            s.WriteLine(string.Format("Distance= {0:0} {1}", GetDistance(), LengthUnitsMetres ? "m" : "ft"));

            // Only one of the VB, FF or plain depth blocks is written, checked in that order;
            // under ShowVbInfo a record that is not a VectorBarRecord gets none of the VB lines.
            if (ShowVbInfo)
            {
                VectorBarRecord vbRecord = Record as VectorBarRecord;
                if (vbRecord != null)
                {
                    s.WriteLine("Status= " + vbRecord.Status.Value);
                    s.WriteLine("Message= " + vbRecord.Status);
                    s.WriteLine("Acid= " + vbRecord.Acid);
                    s.WriteLine(string.Format("Depth= {0:0.00} {1}", GetDepth(), LengthUnitsMetres ? "m" : "ft"));
                    // Vector bar lengths are in metres, and dividing by 0.3048 gives feet, e.g.
                    // 1.2 m prints as 3.94 ft; the same conversion is used for Error and both
                    // accuracy lines.
                    s.WriteLine(string.Format("Center= {0:0.00} {1}",
                        LengthUnitsMetres ? vbRecord.Centre : vbRecord.Centre / 0.3048, 
                        LengthUnitsMetres ? "m" : "ft"));
                    s.WriteLine(string.Format("VB Current= {0:0.000} A", vbRecord.VbCurrent));
                    s.WriteLine(string.Format("Error= {0:0.00} {1}",
                        LengthUnitsMetres ? vbRecord.Error : vbRecord.Error / 0.3048, 
                        LengthUnitsMetres ? "m" : "ft"));
                    s.WriteLine(string.Format("Depth Err= {0:0.00} {1}",
                        LengthUnitsMetres ? vbRecord.DepthAccuracy : vbRecord.DepthAccuracy / 0.3048, 
                        LengthUnitsMetres ? "m" : "ft"));
                    s.WriteLine(string.Format("Center Err= {0:0.00} {1}",
                        LengthUnitsMetres ? vbRecord.CentreAccuracy : vbRecord.CentreAccuracy / 0.3048, 
                        LengthUnitsMetres ? "m" : "ft"));
                }
            }
            else if (ShowAFrameInfo)
            {
                s.WriteLine("FF dBuV= " + Record.AFrameDbMicrovolt);
                s.WriteLine("FF Direction= " + Record.AFrameDirection.ToString());
                s.WriteLine("FF Frequency= " + Record.AFrameFrequency);
                if (Record.AFrameDirection == AFrameDirectionType.forward)
                    balloonStyle = "green";
                else
                    if (Record.AFrameDirection == AFrameDirectionType.backward)
                    balloonStyle = "red";
            }
            else
            {
                s.WriteLine(string.Format("Depth= {0:0.00} {1}", GetDepth(), LengthUnitsMetres ? "m" : "ft"));
                s.WriteLine("Current= " + GetCurrentStr() + " A");
                // Below 1000 Hz the value prints as Hz; otherwise it prints as kHz with three
                // decimals, e.g. 12500 becomes "12.500 kHz".
                if (Record.Frequency < 1000)
                    s.WriteLine(string.Format("Frequency= {0} Hz", Record.Frequency));
                else
                    s.WriteLine(string.Format("Frequency= {0:0.000} kHz", Record.Frequency * 0.001));
                s.WriteLine("Mode= " + Record.AntennaMode.ToString());
            }

            if (ShowSdInfo)
            {
                s.WriteLine("SD= " + Record.SignalDirection.ToString());
                if (Record.SignalDirection == SignalDirectionType.forward)
                    balloonStyle = "green";
                else
                    if (Record.SignalDirection == SignalDirectionType.backward)
                    balloonStyle = "red";
            }

            if (ShowDmInfo)
            {
                s.WriteLine(string.Format("DM Current= {0:0.000} A", Record.DmCurrent));
                s.WriteLine("DM Direction= " + Record.DmDirection.ToString());
                s.WriteLine("DM Frequency= " + Record.DmFrequency);
                if (Record.DmDirection == DmDirectionType.forward)
                    balloonStyle = "green";
                else
                    if (Record.DmDirection == DmDirectionType.backward)
                    balloonStyle = "red";
            }

            if (ShowMlInfo)
            {
                s.WriteLine("Marker Type= " + Record.MarkerType);
                s.WriteLine("Marker Signal= " + string.Format("{0:0.000}", Record.MarkerSignal));
            }

            s.WriteLine("</description>");

            s.WriteLine(string.Format("<styleUrl>#{0}</styleUrl>", balloonStyle));

            s.WriteLine("</Placemark>");
        }

        protected void WriteMarkerStyle(string styleId, uint argbColor)
        {
            s.WriteLine(string.Format("<Style id=\"{0}\">", styleId));
            s.WriteLine("<IconStyle>");
            // x8 writes the value as eight lowercase hex digits, the form the KML color element
            // takes.
            s.WriteLine(string.Format("<color>{0:x8}</color>", argbColor));
            s.WriteLine("<scale>0.8</scale>");
            s.WriteLine("<Icon>");
            s.WriteLine("<href>http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png</href>");
            s.WriteLine("</Icon>");
            s.WriteLine("</IconStyle>");
            s.WriteLine("</Style>");
        }

        /// <summary>
        /// Draws the track as one Placemark with a 3-wide line through every collected point, one
        /// coordinate pair per line; with no records it writes an empty coordinates element.
        /// </summary>
        protected void WritePath()
        {
            s.WriteLine("<Placemark>");
            s.WriteLine("<Style>");
            s.WriteLine("<LineStyle>");
            s.WriteLine("<color>ffff0000</color>");
            s.WriteLine("<width>3</width>");
            s.WriteLine("</LineStyle>");
            s.WriteLine("</Style>");
            s.WriteLine("<LineString>");
            s.WriteLine("<coordinates>");
            for (int i = 0; i < pathCoordinates.Count; ++i)
            {
                s.WriteLine(pathCoordinates[i]);
            }
            s.WriteLine("</coordinates>");
            s.WriteLine("</LineString>");
            s.WriteLine("</Placemark>");
        }
    }
}
