// Stand-in for Microsoft.Reporting.WinForms.LocalReport and its data types (the local report
// renderer, served by no package registry). It keeps the report definition, the parameters and the
// data sources it is given; it lays nothing out: Render gives one blank page, sized as asked, as
// an EMF stream.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// The definition is read from ReportPath only when first needed, and setting ReportPath drops
    /// any definition loaded before. Rendering or looking up the data source throws
    /// InvalidOperationException when there is no definition. Parameters are kept by name, and a
    /// later one replaces one of the same name.
    /// </summary>
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public sealed class Warning
    {
    }

    public class ReportParameter
    {
        /// <summary>
        /// The value is dropped here, unlike the real ReportParameter, which keeps it in Values.
        /// </summary>
        public ReportParameter(string name, string value)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportPageSettings
    {
        internal ReportPageSettings(PaperSize paperSize, Margins margins)
        {
            PaperSize = paperSize;
            Margins = margins;
        }

        public PaperSize PaperSize { get; private set; }
        public Margins Margins { get; private set; }
    }

    public class LocalReport
    {
        private string reportPath;
        private string definition;
        private readonly Dictionary<string, ReportParameter> parameters = new Dictionary<string, ReportParameter>();
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        public string ReportPath
        {
            get { return reportPath; }
            set { reportPath = value; definition = null; }
        }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        public void LoadReportDefinition(Stream report)
        {
            using (StreamReader reader = new StreamReader(report))
                definition = reader.ReadToEnd();
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters)
                this.parameters[p.Name] = p;
        }

        /// <summary>A4 portrait, 1 cm margins (hundredths of an inch).</summary>
        public ReportPageSettings GetDefaultPageSettings()
        {
            // Always A4, whatever page size the definition sets, whereas the real LocalReport
            // takes the page settings from the definition.
            PaperSize a4 = new PaperSize("A4", 827, 1169);
            a4.RawKind = (int)PaperKind.A4;
            return new ReportPageSettings(a4, new Margins(39, 39, 39, 39));
        }

        /// <summary>The data source the definition names in a DataSet, or null.</summary>
        internal ReportDataSource DataSourceOfDefinition()
        {
            XDocument doc = XDocument.Parse(Definition());
            foreach (XElement dataSet in doc.Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                foreach (ReportDataSource ds in dataSources)
                    if (ds.Name == name)
                        return ds;
            }
            return null;
        }

        private string Definition()
        {
            if (definition == null && !string.IsNullOrEmpty(reportPath))
                definition = File.ReadAllText(reportPath);
            if (definition == null)
                throw new InvalidOperationException("No report definition was loaded.");
            return definition;
        }

        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            byte[] page = RenderPage(format, deviceInfo);
            Stream stream = createStream("Report_1", "EMF", null, "image/x-emf", true);
            stream.Write(page, 0, page.Length);
            warnings = new Warning[0];
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            byte[] page = RenderPage(format, deviceInfo);
            mimeType = "image/x-emf";
            encoding = null;
            fileNameExtension = "EMF";
            streams = new string[0];
            warnings = new Warning[0];
            return page;
        }

        private byte[] RenderPage(string format, string deviceInfo)
        {
            Definition();
            // Other formats throw here, where the real LocalReport also renders PDF and Excel. For
            // Image, OutputFormat in the device info is not read, and the page is always EMF.
            if (format != "Image")
                throw new NotSupportedException("The report stand-in renders only the Image format (EMF pages), not " + format);
            double widthMm = 210, heightMm = 297;
            if (!string.IsNullOrEmpty(deviceInfo))
            {
                XElement info = XElement.Parse(deviceInfo);
                widthMm = Millimetres((string)info.Element("PageWidth"), widthMm);
                heightMm = Millimetres((string)info.Element("PageHeight"), heightMm);
            }
            return BlankEmf(widthMm, heightMm);
        }

        private static double Millimetres(string size, double fallback)
        {
            if (string.IsNullOrEmpty(size)) return fallback;
            size = size.Trim();
            double factor = 1;
            if (size.EndsWith("mm")) size = size.Substring(0, size.Length - 2);
            else if (size.EndsWith("cm")) { size = size.Substring(0, size.Length - 2); factor = 10; }
            else if (size.EndsWith("in")) { size = size.Substring(0, size.Length - 2); factor = 25.4; }
            return double.Parse(size, CultureInfo.InvariantCulture) * factor;
        }

        /// <summary>An EMF of one empty page: an EMR_HEADER (96 dpi reference device) and an EMR_EOF.</summary>
        private static byte[] BlankEmf(double widthMm, double heightMm)
        {
            int wPx = (int)Math.Round(widthMm / 25.4 * 96), hPx = (int)Math.Round(heightMm / 25.4 * 96);
            int wMm = (int)Math.Round(widthMm), hMm = (int)Math.Round(heightMm);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(1); w.Write(108);                                   // EMR_HEADER, size
            w.Write(0); w.Write(0); w.Write(wPx - 1); w.Write(hPx - 1); // rclBounds (pixels)
            w.Write(0); w.Write(0); w.Write((int)(widthMm * 100) - 1); w.Write((int)(heightMm * 100) - 1); // rclFrame (0.01 mm)
            w.Write(0x464D4520); w.Write(0x10000);                      // " EMF", version
            w.Write(128); w.Write(2);                                   // bytes, records
            w.Write((short)1); w.Write((short)0);                       // handles, reserved
            w.Write(0); w.Write(0); w.Write(0);                         // description, palette
            w.Write(wPx); w.Write(hPx); w.Write(wMm); w.Write(hMm);     // device pixels and millimetres
            w.Write(0); w.Write(0); w.Write(0);                         // no pixel format, no OpenGL
            w.Write(wMm * 1000); w.Write(hMm * 1000);                   // micrometres
            w.Write(14); w.Write(20); w.Write(0); w.Write(16); w.Write(20); // EMR_EOF
            w.Flush();
            return ms.ToArray();
        }
    }
}
