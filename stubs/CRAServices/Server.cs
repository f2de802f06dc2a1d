// Stands in for the outside servers that the Mac and Windows programs talk to: the CRA's NETFILE/ReFILE and T1135
// filing service, its tax data service (auto-fill my return, notice of assessment), and the update, news and sign-in
// pages. Every answer is made from the request and the data folder given on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace CRAServices
{
    /// <summary>
    /// Listens on http://127.0.0.1:PORT/. A GET answers the data folder's file named by the address's last part; a POST
    /// is a SOAP request, answered after the element in its body. The returns filed are kept while it runs.
    /// </summary>
    public class Server : IDisposable
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Rsp = "http://www.cra-arc.gc.ca/xmlns/t1rq/response/1-0-0";
        const string Tdd = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0";
        const string Tdd1 = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0";

        readonly HttpListener listener = new HttpListener();
        readonly string data;
        readonly HashSet<string> filed = new HashSet<string>();

        /// <summary>mono CRAServices.exe DATA-FOLDER [PORT]: serves until it is ended; the port is 8780 unless given.</summary>
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono CRAServices.exe DATA-FOLDER [PORT]");
                Environment.Exit(2);
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8780;
            using (new Server(args[0], port))
            {
                Console.WriteLine("Serving http://127.0.0.1:" + port + "/ from " + Path.GetFullPath(args[0]));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public Server(string data, int port)
        {
            this.data = data;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Answer(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Answer, null);
            }
            catch (Exception)
            {
                return; // closed
            }
            string reply;
            try
            {
                if (context.Request.HttpMethod == "GET")
                    reply = File.ReadAllText(Path.Combine(data, Path.GetFileName(context.Request.Url.AbsolutePath)));
                else
                {
                    using (StreamReader body = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                        reply = "<soapenv:Envelope xmlns:soapenv=\"" + Soap + "\"><soapenv:Body>" + Reply(Read(body.ReadToEnd())) + "</soapenv:Body></soapenv:Envelope>";
                    context.Response.ContentType = "text/xml; charset=utf-8";
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = e is IOException ? 404 : 500;
                reply = e.Message;
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        string Reply(XmlDocument request)
        {
            XmlNode asked = Find(request, "Body").SelectSingleNode("*");
            switch (Local(asked))
            {
            case "TermsAndConditionsRequest":
                return Terms();
            case "FileReturnRequest":
                return FileReturn(request);
            case "StageTDDNetfile":
                return Stage(Value(asked, "Sin") + "-" + Value(asked, "TaxYear"));
            case "RefreshToken":
                return Authorize(Value(asked, "TokenIdentifier"));
            case "RetrieveTDD":
                XmlDocument kept = new XmlDocument();
                kept.Load(TaxData(Value(asked, "TokenIdentifier"), ".xml"));
                return kept.DocumentElement.OuterXml;
            case "RetrieveNOA":
                return "<tdd:RetrieveNOAResponse xmlns:tdd=\"" + Tdd + "\">" + Text(File.ReadAllText(TaxData(Value(asked, "TokenIdentifier"), ".html"))) + "</tdd:RetrieveNOAResponse>";
            }
            throw new NotSupportedException(asked.Name);
        }

        /// <summary>
        /// The terms from terms.txt: its lines are the label, the link's title and the link's address, in English, then
        /// (when there are six) in French.
        /// </summary>
        string Terms()
        {
            string[] lines = File.ReadAllLines(Path.Combine(data, "terms.txt"));
            Func<string, int, string> message = (name, at) => E(name, E("t1rsp:Label", Text(lines[at])), E("t1rsp:Link", E("t1rsp:Title", Text(lines[at + 1])), E("t1rsp:Address", Text(lines[at + 2]))));
            return Response("TermsAndConditionsResponse", message("t1rsp:EnglishMessage", 0) + message("t1rsp:FrenchMessage", lines.Length >= 6 ? 3 : 0));
        }

        /// <summary>
        /// A return or T1135 statement filed: refused, with the code that the client reads, when a required element is
        /// missing (2), the SIN fails its check digit (1) or it was filed before and is not amended (3); else confirmed
        /// with a number made from the SIN, the year and the form, so that the same form gets the same number.
        /// </summary>
        string FileReturn(XmlDocument request)
        {
            XmlNode form = Find(request, "T1Return") ?? Find(request, "ForeignIncomeVerificationStatement");
            string sin = Value(request, "TaxpayerSocialInsuranceNumber"), year = Value(request, "TaxYear");
            foreach (string name in new[] { "TaxpayerSocialInsuranceNumber", "TaxpayerBirthDate", "TaxYear", "T1Return" })
                if (string.IsNullOrEmpty(name == "T1Return" ? form?.InnerText.Trim() : Value(request, name)))
                    return Refusal("2", "A required element is missing: " + name + ".", "Un élément obligatoire manque : " + name + ".");
            if (!CheckDigit(sin))
                return Refusal("1", "The social insurance number " + sin + " is not valid.", "Le numéro d'assurance sociale " + sin + " n'est pas valide.");
            bool amended = Value(form, "AmendedTaxReturnIndicator") == "1" || Value(form, "AmendedReturnIndicator") == "1";
            lock (filed)
                if (!filed.Add(Local(form) + sin + year) && !amended)
                    return Refusal("3", "This " + year + " form was already filed for SIN " + sin + ".", "Ce formulaire de " + year + " a déjà été transmis pour le NAS " + sin + ".");

            byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(sin + year + form.InnerXml));
            string number = (char)('A' + hash[0] % 26) + "" + (char)('A' + hash[1] % 26) + (BitConverter.ToUInt32(hash, 2) % 1000000).ToString("D6");
            bool t1 = Local(form) == "T1Return";
            return Response("FileReturnResponse", E("t1rsp:ConfirmationCode", number)
                + E("t1rsp:EnglishMessage", E("t1rsp:Paragraph", Text("We received your " + year + (t1 ? " return" : " T1135") + ". Your confirmation number is " + number + ". Please keep this number for your records.")))
                + E("t1rsp:FrenchMessage", E("t1rsp:Paragraph", Text("Nous avons reçu votre " + (t1 ? "déclaration" : "T1135") + " de " + year + ". Votre numéro de confirmation est " + number + ". Conservez ce numéro dans vos dossiers."))));
        }

        static string Refusal(string code, string english, string french)
        {
            return Response("FileReturnResponse", E("t1rsp:ProcessingError",
                E("t1rsp:EnglishMessage", E("t1rsp:Paragraph", "The form was not accepted. Corrections:")),
                E("t1rsp:FrenchMessage", E("t1rsp:Paragraph", "Le formulaire n'a pas été accepté. Corrections :")),
                E("t1rsp:ErrorCodeDescription", E("t1rsp:ErrorCode", code), E("t1rsp:English", E("t1rsp:Line", Text(english))), E("t1rsp:French", E("t1rsp:Line", Text(french))))));
        }

        static string Response(string name, string content)
        {
            return "<t1rsp:" + name + " xmlns:t1rsp=\"" + Rsp + "\">" + content + "</t1rsp:" + name + ">";
        }

        /// <summary>A SIN and year staged get a token that names them, when the data folder keeps tax data for them.</summary>
        string Stage(string token)
        {
            return "<tdd:StageTDDNetfileResponse xmlns:tdd=\"" + Tdd + "\" xmlns:tdd1=\"" + Tdd1 + "\">" + E("tdd1:ReturnCode", Kept(token) ? "0" : "1")
                + E("tdd:TokenIdentifier", Text(token)) + "</tdd:StageTDDNetfileResponse>";
        }

        /// <summary>A token signed in for is the data's access token, when the data folder keeps tax data for it.</summary>
        string Authorize(string token)
        {
            return "<tdd1:RefreshTokenResponse xmlns:tdd1=\"" + Tdd1 + "\">" + E("tdd1:ReturnCode", Kept(token) ? "0" : "1")
                + E("tdd1:DataAccessTokenIdentifier", Text(token)) + "</tdd1:RefreshTokenResponse>";
        }

        /// <summary>taxdata/SIN-YEAR.xml (the slips and figures) or .html (the notice of assessment) of the data folder.</summary>
        string TaxData(string token, string kind)
        {
            return Path.Combine(data, "taxdata", Path.GetFileName(token) + kind);
        }

        bool Kept(string token)
        {
            return File.Exists(TaxData(token, ".xml")) || File.Exists(TaxData(token, ".html"));
        }

        static bool CheckDigit(string sin)
        {
            if (sin.Length != 9 || !int.TryParse(sin, out int _))
                return false;
            int sum = 0;
            for (int i = 0; i < 9; i++)
            {
                int digit = (sin[i] - '0') * (i % 2 + 1);
                sum += digit / 10 + digit % 10;
            }
            return sum % 10 == 0;
        }

        /// <summary>The request as it comes: its prefixes need not be declared (a form is sent without its own root).</summary>
        static XmlDocument Read(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new XmlTextReader(new StringReader(xml)) { Namespaces = false, DtdProcessing = DtdProcessing.Prohibit });
            return doc;
        }

        static string Local(XmlNode node)
        {
            return node.Name.Substring(node.Name.IndexOf(':') + 1);
        }

        static XmlNode Find(XmlNode under, string name)
        {
            foreach (XmlNode node in under.SelectNodes(".//*"))
                if (Local(node) == name)
                    return node;
            return null;
        }

        static string Value(XmlNode under, string name)
        {
            return Find(under, name)?.InnerText.Trim();
        }

        static string E(string name, params string[] content)
        {
            return "<" + name + ">" + string.Concat(content) + "</" + name + ">";
        }

        static string Text(string text)
        {
            return SecurityElement.Escape(text);
        }
    }
}
