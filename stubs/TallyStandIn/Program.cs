// Stand-in for Tally's HTTP XML server, used to run the program here: the HTTP server and its start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace TallyStandIn
{
    /// <summary>
    /// Usage: TallyStandIn.exe [port] [seedfile]. Listens on 127.0.0.1 (port 9000 by default),
    /// seeds the companies from the seed file (seed.xml beside the program by default) and answers
    /// each POSTed ENVELOPE from one in-memory store, one request at a time: TALLYREQUEST Import
    /// Data through Importer, Export through Exporter.
    /// </summary>
    public static class Program
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
            string seedFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml");
            List<Company> companies = Seed(seedFile);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Tally stand-in on http://127.0.0.1:" + port + "/ with " +
                string.Join(", ", companies.Select(c => c.Name)));

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Utf8))
                        body = reader.ReadToEnd();
                    byte[] reply = Utf8.GetBytes(Answer(body, companies));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        /// <summary>The reply text for one request body; XML that does not parse, or a request
        /// that is neither import nor export, gets a RESPONSE with a LINEERROR.</summary>
        private static string Answer(string body, List<Company> companies)
        {
            XDocument request;
            try
            {
                request = Parse(body);
            }
            catch (XmlException ex)
            {
                return Write(Unknown(ex.Message));
            }

            string kind = (string)request.Root?.Element("HEADER")?.Element("TALLYREQUEST") ?? string.Empty;
            Console.WriteLine(kind + " " + (string)request.Root?.Element("HEADER")?.Element("ID"));
            if (kind.Trim().StartsWith("Import", StringComparison.OrdinalIgnoreCase))
                return Write(Importer.Run(request, companies));
            if (kind.Trim().StartsWith("Export", StringComparison.OrdinalIgnoreCase))
                return Write(Exporter.Run(request, companies));
            return Write(Unknown("TALLYREQUEST '" + kind + "'"));
        }

        /// <summary>Reads the seed file: a COMPANIES root whose COMPANY elements give a company
        /// each; their child elements are imported into it as an import request's masters and
        /// vouchers would be.</summary>
        private static List<Company> Seed(string seedFile)
        {
            var companies = new List<Company>();
            foreach (XElement seed in Parse(File.ReadAllText(seedFile)).Root.Elements("COMPANY"))
            {
                var company = new Company(seed);
                var importer = new Importer(company, "Ignore Duplicates");
                foreach (XElement record in seed.Elements())
                    importer.Apply(record);
                foreach (string error in importer.LineErrors)
                    Console.WriteLine("Seed of " + company.Name + ": " + error);
                companies.Add(company);
            }
            return companies;
        }

        /// <summary>Parses as Tally does, taking character references such as &amp;#4; that XML 1.0
        /// forbids.</summary>
        private static XDocument Parse(string xml)
        {
            var settings = new XmlReaderSettings { CheckCharacters = false, IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Prohibit };
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                return XDocument.Load(reader);
        }

        /// <summary>The element's text with no XML declaration, since the program's response parser
        /// reads the first node as the root.</summary>
        private static string Write(XElement element)
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, CheckCharacters = false };
            using (var text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text, settings))
                    element.WriteTo(writer);
                return text.ToString();
            }
        }

        private static XElement Unknown(string what)
        {
            return new XElement("RESPONSE", new XElement("LINEERROR", "Unknown request: " + what), new XElement("ERRORS", 1));
        }
    }
}
