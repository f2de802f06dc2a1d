using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// The application around the engine: the registry of open returns and the current one, the
    /// language and product, the preparer's NETFILE settings, the recent returns, and the events
    /// by which the engine tells the program about loading, processing and errors.
    /// </summary>
    public static class TaxApplication
    {
        private static List<TaxEngineManager> _returns = new List<TaxEngineManager>();
        private static int _nextId;
        private static TaxEngineManager _current;
        private static StringCollection _recentReturns;

        public delegate void ProcessEndProcessingEventHandler(object sender);
        public delegate void ProcessEndLoadingEventHandler(object sender);
        public delegate void ProcessStartLoadingEventHandler(object sender, string filename);
        public delegate void ProcessRefreshLinkedReturnsToStartHandler(object sender);
        public delegate void ProcessRefreshLinkedReturnsEndHandler(object sender);
        public delegate void ProcessErrorEventHandler(object sender, string Msg, TaxEngineSeverity sev);
        public delegate void ProcessChangeFormEventHandler(object sender, string toForm);

        public static event ProcessEndProcessingEventHandler ProcessEndProcessing;
        public static event ProcessEndLoadingEventHandler ProcessEndLoading;
        public static event ProcessStartLoadingEventHandler ProcessStartLoading;
        public static event ProcessRefreshLinkedReturnsToStartHandler RefreshLinkedReturnsToStart;
        public static event ProcessRefreshLinkedReturnsEndHandler RefreshLinkedReturnsEnd;
        public static event ProcessErrorEventHandler ProcessError;
        public static event ProcessChangeFormEventHandler ProcessChangeForm;

        /// <summary>
        /// The settings of the preparer who files returns electronically.
        /// </summary>
        public class EfileSettingsType
        {
            public string DiscounterNumber = "";
        }

        public static EfileSettingsType EfileSettings = new EfileSettingsType();
        public static string eFilerNumber = "";
        public static string eFilerPassword = "";
        public static string QCPreparerNumber = "";
        public static string DCN_Number2 = "";
        public static ProductVersionType ProductVersion = ProductVersionType.NORMAL;

        /// <summary>
        /// While true, the program's views skip their reloads.
        /// </summary>
        public static bool SuspendUI;

        public static ProductVersionType ProductType
        {
            get { return ProductVersion; }
        }

        public static bool IsProductVersionNetfile
        {
            get { return ProductVersion == ProductVersionType.NORMAL; }
        }

        public static TaxFormLanguage taxFormLanguage
        {
            get { return ApplicationStorage.Language; }
            set { ApplicationStorage.Language = value; }
        }

        public static string UserDocumentsFilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); }
        }

        /// <summary>
        /// The returns opened lately, each as "name|file path", kept in the user's settings by
        /// SaveReturnSettings.
        /// </summary>
        public static StringCollection RecentReturns
        {
            get
            {
                if (_recentReturns == null)
                {
                    _recentReturns = new StringCollection();
                    string saved = ApplicationStorage.GetProperty("RecentReturns");
                    if (!string.IsNullOrEmpty(saved))
                        _recentReturns.AddRange(saved.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
                return _recentReturns;
            }
        }

        public static void SaveReturnSettings()
        {
            string[] all = new string[RecentReturns.Count];
            RecentReturns.CopyTo(all, 0);
            ApplicationStorage.SetProperty("RecentReturns", string.Join("\n", all));
        }

        #region open returns

        /// <summary>
        /// The current return; before any return is open, a manager with no return (no data, saved).
        /// </summary>
        public static TaxEngineManager CurrentEngineManager
        {
            get { return _current ?? TaxEngineManager.NewDisconnectedManager(); }
        }

        /// <summary>
        /// Registers a return and gives it its id.
        /// </summary>
        public static int AddNewReturn(TaxEngineManager engine)
        {
            engine.ID = _nextId++;
            _returns.Add(engine);
            if (_current == null)
                _current = engine;
            return engine.ID;
        }

        /// <summary>
        /// A new empty return, made the current one when activate is set.
        /// </summary>
        public static TaxEngineManager NewReturn(bool activate)
        {
            TaxEngineManager engine = new TaxEngineManager(false);
            AddNewReturn(engine);
            if (activate)
                _current = engine;
            return engine;
        }

        /// <summary>
        /// Reads the return of one taxpayer from an open tax file and registers it.
        /// </summary>
        public static int Load(DbDriverInterface driver, UserId user)
        {
            if (ProcessStartLoading != null)
                ProcessStartLoading(null, driver.ConnectionDescription);
            TaxEngineManager engine = new TaxEngineManager(driver, user);
            int id = AddNewReturn(engine);
            FireEndLoading(engine);
            return id;
        }

        /// <summary>
        /// Makes the return of this SIN the current one; its id, or -1 when none is open.
        /// </summary>
        public static int Activate(int sin)
        {
            TaxEngineManager engine = Engine(sin);
            if (engine == null)
                return -1;
            _current = engine;
            engine.Activated();
            return engine.ID;
        }

        public static TaxEngineManager Engine(int sin)
        {
            return _returns.Find(e => e.SIN == sin);
        }

        public static TaxEngineManager EngineForId(int id)
        {
            return _returns.Find(e => e.ID == id);
        }

        public static bool SinExists(int sin)
        {
            return Engine(sin) != null;
        }

        public static int NumberOfReturns()
        {
            return _returns.Count;
        }

        public static void RemoveReturn(int sin)
        {
            Remove(Engine(sin));
        }

        public static void RemoveReturnById(int id)
        {
            Remove(EngineForId(id));
        }

        private static void Remove(TaxEngineManager engine)
        {
            if (engine == null)
                return;
            _returns.Remove(engine);
            if (_current == engine)
                _current = _returns.Count > 0 ? _returns[0] : null;
        }

        /// <summary>
        /// Refreshes the table in every linked return, so that a change one spouse makes reaches
        /// the other.
        /// </summary>
        public static void RefreshIfLinkedReturn(string tableName)
        {
            foreach (TaxEngineManager engine in _returns.ToArray())
            {
                if (engine.IsLinkedReturns)
                    engine.RefreshTable(tableName);
            }
        }

        /// <summary>
        /// Refreshes the dependants of a return, so that the forms and credits built from them follow.
        /// </summary>
        public static void InitListOfdependants(TaxEngineManager engine)
        {
            if (engine != null)
                engine.RefreshTable("Dependant");
        }

        public static void InitListOfdependants()
        {
            InitListOfdependants(_current);
        }

        #endregion

        #region events

        public static void FireProcessEndProcessing(object sender)
        {
            if (ProcessEndProcessing != null)
                ProcessEndProcessing(sender);
        }

        public static void FireEndLoading(object sender)
        {
            if (ProcessEndLoading != null)
                ProcessEndLoading(sender);
        }

        public static void FireRefreshLinkedReturnsToStart(object sender)
        {
            if (RefreshLinkedReturnsToStart != null)
                RefreshLinkedReturnsToStart(sender);
        }

        public static void FireRefreshLinkedReturnsEnd(object sender)
        {
            if (RefreshLinkedReturnsEnd != null)
                RefreshLinkedReturnsEnd(sender);
        }

        public static void GotoForm(object sender, string toForm)
        {
            if (ProcessChangeForm != null)
                ProcessChangeForm(sender, toForm);
        }

        public static void ReportError(TaxEngineSeverity sev, MSGID msgId)
        {
            ReportError(TaxEngineNLS.ErrorMessage(msgId), sev);
        }

        public static void ReportError(string msg, TaxEngineSeverity sev)
        {
            if (ProcessError != null)
                ProcessError(null, msg, sev);
        }

        #endregion
    }
}
