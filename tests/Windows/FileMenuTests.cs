using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>
    /// The Windows program started through its Main on a thread of its own, with its settings and
    /// the licence's trial count in a folder of its own, no recent return on record (the File menu
    /// cannot be built with one: it splits each entry at a hidden separator) and its update check
    /// pointed at the update pages on this machine (stubs/CRAServices), which offer a new version.
    /// A timer on the program's message loop answers each modal window: with Answer when that
    /// takes it, else with OK; Seen notes each one as "type: text".
    /// </summary>
    public class RunningProgram : IDisposable
    {
        public A.a Window;
        public readonly List<string> Seen = new List<string>();
        public Func<Form, bool> Answer = form => false;
        private readonly CRAServices.Server updates;
        private readonly string[] recent;
        private readonly Thread thread;

        public RunningProgram()
        {
            string folder = Path.Combine(Path.GetTempPath(), "a-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            Engine.ReturnTests.CloseReturns();
            // The settings are shared with the other programs' tests in this process; the program starts in English.
            TaxApplication.taxFormLanguage = TaxFormLanguage.English;
            recent = TaxApplication.RecentReturns.Cast<string>().ToArray();
            TaxApplication.RecentReturns.Clear();
            TcpListener port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int free = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "CheckVerUpdatesEnt.txt"), "17.2.0 2017-04-30 a new version is available");
            updates = new CRAServices.Server(folder, free);
            ApplicationStorage.SetProperty("VersionUrl", "http://127.0.0.1:" + free + "/CheckVerUpdatesEnt.txt");
            ApplicationStorage.SetProperty("CheckVerUpdatesEnt", "");

            ManualResetEvent shown = new ManualResetEvent(false);
            HashSet<Form> answering = new HashSet<Form>();
            thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.Modal && form.IsHandleCreated && answering.Add(form))
                        {
                            lock (Seen) Seen.Add(form.GetType().Name + ": " + Text(form));
                            // Answered after the tick, so that a window it opens gets answered too.
                            form.BeginInvoke((MethodInvoker)(() =>
                            {
                                if (!Answer(form)) form.DialogResult = DialogResult.OK;
                                answering.Remove(form);
                            }));
                        }
                        else if (Window == null && form is A.a main && main.Visible)
                        {
                            Window = main;
                            shown.Set();
                        }
                    }
                };
                timer.Start();
                typeof(A.a).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                timer.Dispose();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne(TimeSpan.FromSeconds(60));
        }

        /// <summary>What a window says: its controls' texts, or a message box's message.</summary>
        private static string Text(Control control)
        {
            object message = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(control);
            return message as string ?? string.Join(" ", control.Controls.Cast<Control>().Where(c => !(c is ButtonBase)).Select(c => c.Text + Text(c)).Where(t => t.Length != 0));
        }

        public bool Running { get { return thread.IsAlive; } }

        public T Field<T>(string name)
        {
            return (T)typeof(A.a).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
        }

        public ToolStripMenuItem Menu(int menu, int item)
        {
            return (ToolStripMenuItem)((ToolStripMenuItem)Field<MenuStrip>("FP").Items[menu]).DropDownItems[item];
        }

        /// <summary>Runs an action on the program's thread; what it throws is thrown here.</summary>
        public void OnWindow(Action action)
        {
            Exception thrown = null;
            Window.Invoke((MethodInvoker)(() =>
            {
                try { action(); }
                catch (TargetInvocationException e) { thrown = e.InnerException; }
                catch (Exception e) { thrown = e; }
            }));
            if (thrown != null) throw thrown;
        }

        /// <summary>Runs the handler of a menu item that the window leaves disabled (it shows no return).</summary>
        public void Handler(string name)
        {
            OnWindow(() => typeof(A.a).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>
        /// A return saved in a file of its own and put on record as the engine records a file it
        /// opens, then opened through its link on the start page, which the language button
        /// (clicked twice) lists again. Returns the file.
        /// </summary>
        public string OpenFromStartPage(int sin)
        {
            string file = Path.Combine(Path.GetTempPath(), "a-" + sin + ".16t");
            TaxEngineManager saved = TaxApplication.NewReturn(true);
            foreach (var (column, value) in new[] { ("FirstName", "Jane"), ("LastName", "Doe"), ("DateOfBirth", "19800115"), ("MaritalStatus", "5"), ("ResDec31", "Manitoba"), ("ResCur", "Manitoba") })
                saved.SetData("UserInfo", column, value);
            saved.SIN = sin;
            saved.SetData("UserInfo", "SIN", 0, sin);
            File.Delete(file);
            SQLiteDbDriver driver = new SQLiteDbDriver(file, "");
            driver.CreateNewDb();
            saved.SaveAsToDb(driver);
            saved.CloseDriverDb();
            saved.AddFileToHistory(file);
            saved.Close();
            OnWindow(() =>
            {
                Field<A.OX>("YP").PerformClick();
                Field<A.OX>("YP").PerformClick();
                LinkLabel link = Field<Control>("AV").Controls.OfType<A.LM>().Single().Controls[0].Controls.OfType<LinkLabel>().Single(l => l.Text == "Jane Doe");
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            });
            return file;
        }

        /// <summary>
        /// Closes the program and takes its returns out of the engine. The return list is emptied
        /// first: closing would close each return listed, and fail on its missing page. The window
        /// stays subscribed to the engine's events, which a process ending would drop; the other
        /// tests of this process must not reach it, so they go. The recent returns are put back.
        /// </summary>
        public void Dispose()
        {
            if (thread.IsAlive && Window.IsHandleCreated)
                Window.BeginInvoke((MethodInvoker)(() =>
                {
                    Field<A.XL>("DP")?.Controls.OfType<TreeView>().First().Nodes.Clear();
                    Window.Close();
                }));
            thread.Join(TimeSpan.FromSeconds(30));
            foreach (FieldInfo field in typeof(TaxApplication).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                if (field.GetValue(null) is Delegate handlers)
                    foreach (Delegate handler in handlers.GetInvocationList())
                        if (handler.Target is A.a)
                            field.SetValue(null, Delegate.Remove((Delegate)field.GetValue(null), handler));
            while (TaxApplication.NumberOfReturns() > 0)
                TaxApplication.RemoveReturnById(TaxApplication.CurrentEngineManager.ID);
            TaxApplication.RecentReturns.Clear();
            TaxApplication.RecentReturns.AddRange(recent);
            updates.Dispose();
        }
    }

    /// <summary>
    /// The File menu on the program as it runs here: the hidden strings stop most of
    /// its commands, and these tests show where. No return can be shown in the window (the
    /// province of its page is read under a hidden table name), so the items that need one stay
    /// disabled and their handlers are run directly.
    /// </summary>
    public class FileMenuTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public FileMenuTests(RunningProgram program)
        {
            this.program = program;
            program.Answer = form => false;
        }

        /// <summary>File > Open (and the start page's Open link, which runs it) sets the file dialog's filter to a hidden string, which the dialog refuses.</summary>
        [Fact]
        public void OpenStopsAtTheFileDialogsFilter()
        {
            int returns = TaxApplication.NumberOfReturns();
            int seen = program.Seen.Count;

            Assert.Throws<ArgumentException>(() => program.OnWindow(() => program.Menu(0, 2).PerformClick()));

            Assert.Equal(returns, TaxApplication.NumberOfReturns());
            Assert.Equal(seen, program.Seen.Count);
        }

        /// <summary>
        /// A recent return's link on the start page loads the file into the engine; building its
        /// page stops at the province, so the window reports the file as unreadable and shows no return.
        /// </summary>
        [Fact]
        public void RecentReturnIsLoadedButNotShown()
        {
            string title = program.Window.Text;

            program.OpenFromStartPage(210000006);

            Assert.Equal(210000006, TaxApplication.CurrentEngineManager.SIN);
            Assert.StartsWith("SL: " + TaxEngineNLS.ErrorMessage1(MSGID.NN, "Object reference not set"), program.Seen.Last());
            Assert.Equal(title, program.Window.Text);
            Assert.False(program.Menu(0, 5).Enabled);
        }

        /// <summary>
        /// Save of a return with no file of the window goes through Save As, whose file dialog
        /// refuses its hidden filter: the error is reported and the file stays as it was.
        /// </summary>
        [Fact]
        public void SaveGoesThroughSaveAsAndStopsAtItsFilter()
        {
            string file = program.OpenFromStartPage(310000005);
            DateTime written = File.GetLastWriteTimeUtc(file);

            program.Handler("IN");

            Assert.StartsWith("SL: " + A.OJ.V(65550) + A.OJ.V(64208) + A.OJ.V(65753), program.Seen.Last());
            Assert.Equal(written, File.GetLastWriteTimeUtc(file));
            Assert.Equal("", program.Field<string>("HP"));
        }

        /// <summary>Tools > Password sets the password typed on the return; with no file of the window, no file is rewritten.</summary>
        [Fact]
        public void PasswordIsSetOnTheReturn()
        {
            string file = program.OpenFromStartPage(410000004);
            DateTime written = File.GetLastWriteTimeUtc(file);
            program.Answer = form =>
            {
                if (form is A.RL) form.Controls.OfType<TextBox>().Single().Text = "secret";
                return false;
            };

            program.OnWindow(() => program.Menu(1, 15).PerformClick());

            Assert.StartsWith("RL", program.Seen.Last());
            Assert.Equal("secret", TaxApplication.CurrentEngineManager.Password);
            Assert.Equal(written, File.GetLastWriteTimeUtc(file));
        }

        /// <summary>
        /// File > Close asks whether to save, closes the return in the engine and takes it off the
        /// return list; it stops at the province page, never built since its type is hidden.
        /// </summary>
        [Fact]
        public void CloseTakesTheReturnOutOfTheEngine()
        {
            program.OpenFromStartPage(610000002);

            Record.Exception(() => program.Handler("GB"));

            Assert.StartsWith("MessageBoxForm: " + TaxEngineNLS.ErrorMessage(MSGID.DataSaveAndAnalyzerQuestion), program.Seen.Last());
            Assert.Null(TaxApplication.Engine(610000002));
            Assert.False(program.Field<A.XL>("DP").A(610000002));
        }

        /// <summary>A stored serial that the licence does not validate leaves the program unregistered: File > Print shows the licence notice.</summary>
        [Fact]
        public void StoredSerialIsValidatedBeforePrint()
        {
            ApplicationStorage.SetProperty(A.OJ.V(74679), "not-a-serial");
            try
            {
                Assert.True(A.Joins.OP());

                program.Handler("BE");

                Assert.Contains(program.Seen.Last(), new[] { "MessageBoxForm: " + A.OJ.V(54219), "MessageBoxForm: " + A.OJ.V(54100) });
            }
            finally
            {
                ApplicationStorage.SetProperty(A.OJ.V(74679), "");
            }
        }
    }

    /// <summary>File > Exit, on a program of its own since it ends it.</summary>
    public class ExitTests
    {
        /// <summary>The unregistered edition's exit notice is shown, the window's size is kept in the settings and the program ends.</summary>
        [Fact]
        public void ExitKeepsTheWindowSizeAndEnds()
        {
            using (RunningProgram program = new RunningProgram())
            {
                int width = program.Window.Size.Width;

                program.OnWindow(() => program.Menu(0, 14).PerformClick());

                for (int wait = 0; wait < 100 && program.Running; wait++)
                    Thread.Sleep(100);
                Assert.False(program.Running);
                Assert.StartsWith("KB", program.Seen.First());
                Assert.Equal(width.ToString(), ApplicationStorage.GetProperty(A.OJ.V(48761)));
            }
        }
    }
}
