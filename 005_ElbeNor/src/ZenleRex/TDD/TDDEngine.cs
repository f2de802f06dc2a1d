using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using ZenleRex.TaxEngine;
using ZenleRex.TDD_SOAP;

namespace ZenleRex.TDD
{
    /// <summary>
    /// Hands work from a background task to the thread that created it (the main thread), without
    /// waiting for it.
    /// </summary>
    public class WorkerThread
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public void Invoke(Action action)
        {
            if (_context == null)
                action();
            else
                _context.Post(state => action(), null);
        }
    }

    /// <summary>
    /// Downloads a taxpayer's tax data (Auto-fill my return) or notice of assessment from the CRA: the
    /// SIN is staged for the tax year, the taxpayer signs in to the CRA in the browser, which hands the
    /// program a URL back (UtilityCtrl.AFR_TokenURL), its token is exchanged for a data access token,
    /// and the data is fetched with it. Progress goes to the worker; a report of 10 is an error. The
    /// service and sign-in addresses are the settings TDDServer and TDDSignInUrl.
    /// </summary>
    public class TDDEngine
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Tdd = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0";
        private static TDDEngine _current;

        public delegate void TasKCompletedEventHandler(TDDEngine sender);
        public event TasKCompletedEventHandler TasKCompleted;
        public delegate void TaskExceptionEventHandler(string exception);
        public event TaskExceptionEventHandler TaskException;

        /// <summary>
        /// The last engine created gets the events of the next download.
        /// </summary>
        public TDDEngine()
        {
            _current = this;
        }

        public static TaxPayerData[] TDDData { get; private set; }
        public static string NOAHtmlContent { get; private set; } = "";

        private static string Server
        {
            get { return ApplicationStorage.GetProperty("TDDServer") ?? new CRAWebServiceHandler().Server; }
        }

        private static string SignInUrl
        {
            get { return ApplicationStorage.GetProperty("TDDSignInUrl") ?? "http://www.cra-arc.gc.ca/myaccount/"; }
        }

        private static bool English
        {
            get { return TaxApplication.taxFormLanguage != TaxFormLanguage.French; }
        }

        /// <summary>
        /// Fetches the slips and carry-overs of the current (or prior) tax year into TDDData.
        /// </summary>
        public static async Task GetTaxData(BackgroundWorker bgw, bool efile, bool currentYear, int sin, WorkerThread mainThread)
        {
            await Run(bgw, mainThread, async () =>
            {
                string token = await Authorize(bgw, currentYear, sin, mainThread);
                if (token == null)
                    return;
                bgw.ReportProgress(60, English ? "Downloading the tax data..." : "Téléchargement des données fiscales...");
                XmlElement reply = await Send("RetrieveTDD", token);
                TDDparser parser = efile ? new TDDparser(Read<EFileTaxDataDelivery>(reply)) : new TDDparser(Read<TaxDataDelivery>(reply));
                TDDData = parser.TaxPayers;
            });
        }

        /// <summary>
        /// Fetches the notice of assessment as HTML into NOAHtmlContent.
        /// </summary>
        public static async Task GetNOAData(BackgroundWorker bgw, bool efile, bool currentYear, int sin, WorkerThread mainThread)
        {
            await Run(bgw, mainThread, async () =>
            {
                string token = await Authorize(bgw, currentYear, sin, mainThread);
                if (token == null)
                    return;
                bgw.ReportProgress(60, English ? "Downloading the notice of assessment..." : "Téléchargement de l'avis de cotisation...");
                NOAHtmlContent = (await Send("RetrieveNOA", token)).InnerText;
            });
        }

        private static async Task Run(BackgroundWorker bgw, WorkerThread mainThread, Func<Task> work)
        {
            TDDEngine engine = _current;
            try
            {
                await work();
                mainThread.Invoke(() => engine?.TasKCompleted?.Invoke(engine));
            }
            catch (Exception e)
            {
                mainThread.Invoke(() => engine?.TaskException?.Invoke(e.Message));
            }
        }

        /// <summary>
        /// Stages the request, has the taxpayer sign in and returns the data access token; null when the
        /// service refused (reported) or the worker was cancelled.
        /// </summary>
        private static async Task<string> Authorize(BackgroundWorker bgw, bool currentYear, int sin, WorkerThread mainThread)
        {
            bgw.ReportProgress(20, English ? "Connecting to the CRA..." : "Connexion à l'ARC...");
            StageTDDType stage = new StageTDDType { TaxYear = Convert.ToString(TaxEngineManager.TAX_YEAR - (currentYear ? 0 : 1)), Sin = new[] { sin.ToString("D9") } };
            StageTDDResponseType staged = Read<StageTDDResponseType>(await Post(Write(stage)));
            if (!Accepted(bgw, staged.ReturnCode))
                return null;

            UtilityCtrl.AFR_TokenURL = "";
            mainThread.Invoke(() => Process.Start(SignInUrl + "?token=" + Uri.EscapeDataString(staged.TokenIdentifier)));
            bgw.ReportProgress(40, English ? "Sign in to the CRA in your browser to authorize the request." : "Connectez-vous à l'ARC dans votre navigateur pour autoriser la demande.");
            while (UtilityCtrl.AFR_TokenURL.Length == 0)
            {
                if (bgw.CancellationPending)
                    return null;
                await Task.Delay(500);
            }

            // The URL handed back carries the authorized token as its query's token value.
            string query = new Uri(UtilityCtrl.AFR_TokenURL).Query.TrimStart('?');
            string token = staged.TokenIdentifier;
            foreach (string pair in query.Split('&'))
                if (pair.StartsWith("token="))
                    token = Uri.UnescapeDataString(pair.Substring(6));
            AccessTokenResponseType access = Read<AccessTokenResponseType>(await Send("RefreshToken", token));
            return Accepted(bgw, access.ReturnCode) ? access.DataAccessTokenIdentifier : null;
        }

        /// <summary>
        /// Return code 0 accepts the request; any other is reported as an error with the code.
        /// </summary>
        private static bool Accepted(BackgroundWorker bgw, int returnCode)
        {
            if (returnCode != 0)
                bgw.ReportProgress(10, (English ? "The CRA service refused the request, code " : "Le service de l'ARC a refusé la demande, code ") + returnCode);
            return returnCode == 0;
        }

        private static Task<XmlElement> Send(string request, string token)
        {
            return Post(string.Format("<tdd:{0} xmlns:tdd=\"{1}\"><tdd:TokenIdentifier>{2}</tdd:TokenIdentifier></tdd:{0}>",
                request, Tdd, System.Security.SecurityElement.Escape(token)));
        }

        /// <summary>
        /// Posts a request in a SOAP envelope and returns the first element of the reply's body.
        /// </summary>
        private static async Task<XmlElement> Post(string body)
        {
            string envelope = "<soapenv:Envelope xmlns:soapenv=\"" + Soap + "\"><soapenv:Body>" + body + "</soapenv:Body></soapenv:Envelope>";
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.PostAsync(Server, new StringContent(envelope, Encoding.UTF8, "text/xml")))
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(await response.Content.ReadAsStringAsync());
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("soapenv", Soap);
                return (XmlElement)doc.SelectSingleNode("/soapenv:Envelope/soapenv:Body/*", ns);
            }
        }

        private static string Write<T>(T request)
        {
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, settings))
                new XmlSerializer(typeof(T)).Serialize(w, request);
            return sb.ToString();
        }

        private static T Read<T>(XmlElement reply)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(reply));
        }
    }
}
