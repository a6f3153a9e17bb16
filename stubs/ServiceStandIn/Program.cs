// Stand-in: a small local replacement for the program's three SOAP services (admin OBVILIO, distance
// calculation ACTDCWS, geocoding BRAVEVIO) so that their callers can be run and tested here. It is not
// the real service and computes only simple answers. Usage: ServiceStandIn.exe [port] (default 80).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ServiceStandIn
{
    /// <summary>SOAP fault raised by a stand-in operation (sent as HTTP 500).</summary>
    public class SoapFault : Exception
    {
        public bool Client { get; }
        public SoapFault(string message, bool client = false) : base(message) { Client = client; }
    }

    public static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>URL path (as in each proxy's default URL) → service XML namespace and handler.</summary>
        static readonly Dictionary<string, (string Ns, Func<XElement, XElement> Handler)> Services =
            new Dictionary<string, (string, Func<XElement, XElement>)>(StringComparer.OrdinalIgnoreCase)
            {
                ["/dcadmin/admin.asmx"] = (AdminStandIn.Ns, AdminStandIn.Handle),
                ["/dcws/dcservice.asmx"] = (DcwsStandIn.Ns.NamespaceName, DcwsStandIn.Handle),
                ["/gcws/gcservice.asmx"] = (GeoStandIn.Ns.NamespaceName, GeoStandIn.Handle),
            };

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 80;
            var listener = Start(port);
            Console.WriteLine("Service stand-in listening on http://127.0.0.1:{0}/ ({1})", port, string.Join(", ", Services.Keys));
            Thread.Sleep(Timeout.Infinite);
            GC.KeepAlive(listener);
            return 0;
        }

        /// <summary>Starts listening on 127.0.0.1:port; stop with listener.Stop()/Close().</summary>
        public static HttpListener Start(int port)
        {
            GeoStandIn.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.tsv"));
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { break; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(HttpListenerContext ctx)
        {
            try
            {
                if (!Services.TryGetValue(ctx.Request.Url.AbsolutePath, out var service))
                {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    return;
                }
                if (ctx.Request.HttpMethod != "POST")
                {
                    ctx.Response.StatusCode = 405;
                    ctx.Response.Close();
                    return;
                }
                XElement body;
                try
                {
                    var doc = XDocument.Load(ctx.Request.InputStream);
                    var op = doc.Root?.Element(Soap + "Body")?.Elements().FirstOrDefault()
                        ?? throw new SoapFault("SOAP Body がありません。", true);
                    var action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
                    if (op.Name.NamespaceName != service.Ns || action != service.Ns + "/" + op.Name.LocalName)
                        throw new SoapFault($"このサービスの操作ではありません: {action}", true);
                    body = service.Handler(op);
                    Write(ctx.Response, 200, body);
                }
                catch (SoapFault f)
                {
                    Write(ctx.Response, 500, Fault(f.Client ? "soap:Client" : "soap:Server", f.Message));
                }
                catch (XmlException x)
                {
                    Write(ctx.Response, 500, Fault("soap:Client", x.Message));
                }
            }
            catch (Exception ex)
            {
                try { Write(ctx.Response, 500, Fault("soap:Server", ex.Message)); } catch { }
            }
        }

        static XElement Fault(string code, string text) =>
            new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", text));

        static void Write(HttpListenerResponse response, int status, XElement bodyContent)
        {
            var env = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", bodyContent));
            var ms = new MemoryStream();
            using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                env.WriteTo(w);
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = ms.Length;
            response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
            response.Close();
        }

        // ---- small helpers shared by the services ----

        /// <summary>Child element by local name (any namespace).</summary>
        public static XElement Child(XElement e, string name) =>
            e?.Elements().FirstOrDefault(c => c.Name.LocalName == name);

        /// <summary>Child element's text by local name, or null when absent.</summary>
        public static string Val(XElement e, string name) => Child(e, name)?.Value;

        public static int Int(XElement e, string name) =>
            int.TryParse(Val(e, name), out var v) ? v : 0;

        public static bool Flag(XElement e, string name) =>
            Val(e, name) is string s && (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase));

        public static string Num(double d) => d.ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture);
    }
}
