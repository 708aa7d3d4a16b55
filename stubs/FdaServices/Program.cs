// 替代：药监局的 Web 服务（DictDownWS.asmx、DrugWS.asmx、CorpWS.asmx），服务端不在本项目中。
// SOAP 1.1（document/literal，命名空间 http://tempuri.org/），HttpListener 只监听 127.0.0.1。
// 用法：FdaServices.exe <端口>；数据取自程序旁的 FdaServicesData\*.txt（见 Services.cs）。
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace FdaServices
{
    /// <summary>
    /// Main takes the port from its first argument (exit code 2 when it is absent or not a number),
    /// builds Services over the data folder beside the assembly, and serves requests one at a time
    /// in its loop. Handle passes the .asmx file name, the operation name and an Args wrapper to
    /// Services.Invoke, then writes the result inside &lt;op&gt;Response/&lt;op&gt;Result: a byte
    /// array as base64, a DataSet through its own XML writer, and anything else cast to int.
    /// Args.Int throws on a missing argument, which reaches the client as a fault.
    /// </summary>
    static class Program
    {
        const string Tns = "http://tempuri.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("用法: FdaServices <端口>");
                return 2;
            }
            string dataDir = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "FdaServicesData");
            Services services = new Services(dataDir);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("FdaServices listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                Handle(services, ctx);
            }
        }

        /// <summary>
        /// 取 soap:Body 下的调用元素：元素名为操作名，子元素为参数；按请求路径的 .asmx 分派。
        /// 出错时回 SOAP Fault（HTTP 500），代理端抛出 SoapException。
        /// </summary>
        static void Handle(Services services, HttpListenerContext ctx)
        {
            byte[] body;
            int status = 200;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(ctx.Request.InputStream);
                XmlElement call = null;
                foreach (XmlNode n in doc.DocumentElement["Body", SoapNs].ChildNodes)
                {
                    if (n is XmlElement) { call = (XmlElement)n; break; }
                }
                Dictionary<string, XmlElement> args = new Dictionary<string, XmlElement>();
                foreach (XmlNode n in call.ChildNodes)
                {
                    if (n is XmlElement) args[n.LocalName] = (XmlElement)n;
                }
                string op = call.LocalName;
                object result = services.Invoke(Path.GetFileName(ctx.Request.Url.AbsolutePath), op, new Args(args));
                body = Envelope(w =>
                {
                    w.WriteStartElement(op + "Response", Tns);
                    w.WriteStartElement(op + "Result", Tns);
                    if (result is byte[]) w.WriteBase64((byte[])result, 0, ((byte[])result).Length);
                    else if (result is DataSet) ((IXmlSerializable)result).WriteXml(w);
                    else w.WriteString(XmlConvert.ToString((int)result));
                    w.WriteEndElement();
                    w.WriteEndElement();
                });
            }
            catch (Exception ex)
            {
                status = 500;
                body = Envelope(w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", ex.Message);
                    w.WriteEndElement();
                });
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static byte[] Envelope(Action<XmlWriter> writeBody)
        {
            MemoryStream ms = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter w = XmlWriter.Create(ms, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                writeBody(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return ms.ToArray();
        }
    }

    /// <summary>
    /// 请求参数（按元素名取）；缺少的字符串参数为空串，xsi:nil 的可空整数为 null
    /// </summary>
    class Args
    {
        private readonly Dictionary<string, XmlElement> _args;

        public Args(Dictionary<string, XmlElement> args)
        {
            _args = args;
        }

        public string Str(string name)
        {
            XmlElement e;
            return _args.TryGetValue(name, out e) ? e.InnerText : "";
        }

        public int Int(string name)
        {
            return XmlConvert.ToInt32(_args[name].InnerText);
        }

        public int? NullableInt(string name)
        {
            XmlElement e;
            if (!_args.TryGetValue(name, out e) || e.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true")
            {
                return null;
            }
            return XmlConvert.ToInt32(e.InnerText);
        }
    }
}
