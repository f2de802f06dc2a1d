using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>
    /// The Windows program started through its Main on a thread of its own, as the start command
    /// runs it, with its settings in a folder of its own. A timer on the program's message loop
    /// answers each modal window with OK, as a user would, and notes its type.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public A.a Window;
        public readonly List<string> Dialogs = new List<string>();
        private readonly Thread thread;

        public ProgramFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "a-" + Guid.NewGuid().ToString("N")));
            ManualResetEvent shown = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.Modal)
                        {
                            lock (Dialogs) Dialogs.Add(form.GetType().Name);
                            form.DialogResult = DialogResult.OK;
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
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne(TimeSpan.FromSeconds(60));
        }

        public T Field<T>(string name)
        {
            return (T)typeof(A.a).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
        }

        /// <summary>Runs an action on the program's thread; what it throws is thrown here.</summary>
        public void OnWindow(Action action)
        {
            Exception thrown = null;
            Window.Invoke((MethodInvoker)(() =>
            {
                try { action(); }
                catch (Exception e) { thrown = e; }
            }));
            if (thrown != null) throw thrown;
        }

        /// <summary>
        /// Closes the program. Its window stays subscribed to the engine's events, which a process
        /// ending would drop; the other tests of this process must not reach it, so they go.
        /// </summary>
        public void Dispose()
        {
            if (Window != null) Window.BeginInvoke((MethodInvoker)Window.Close);
            thread.Join(TimeSpan.FromSeconds(30));
            foreach (FieldInfo field in typeof(TaxApplication).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                if (field.GetValue(null) is Delegate handlers)
                    foreach (Delegate handler in handlers.GetInvocationList())
                        if (handler.Target is A.a)
                            field.SetValue(null, Delegate.Remove((Delegate)field.GetValue(null), handler));
        }
    }

    public class MainWindowTests : IClassFixture<ProgramFixture>
    {
        private readonly ProgramFixture program;

        public MainWindowTests(ProgramFixture program) { this.program = program; }

        [Fact]
        public void StartShowsTheMainWindowWithItsMenusAndToolbar()
        {
            Assert.NotNull(program.Window);
            program.OnWindow(() =>
            {
                MenuStrip menus = program.Field<MenuStrip>("FP");
                Assert.Equal(5, menus.Items.Count);
                Assert.All(menus.Items.Cast<ToolStripMenuItem>(), menu => Assert.NotEmpty(menu.DropDownItems));
                // With no return open the toolbar holds New, Open, the language and help buttons.
                Assert.Equal(4, program.Field<A.ZX>("KV").Controls.OfType<A.OX>().Count());
                Assert.Equal(A.OJ.V(48268) + TaxEngineManager.TAX_YEARST, program.Window.Text);
            });
        }

        /// <summary>
        /// File > New reads the return allowance from a hidden string; with the tokens that stand
        /// for them it is no number, so the handler throws before the licence and trial test, and
        /// neither the wizard nor a return is made.
        /// </summary>
        [Fact]
        public void FileNewStopsAtTheAllowanceItCannotRead()
        {
            int returns = TaxApplication.NumberOfReturns();
            int dialogs = program.Dialogs.Count;
            program.OnWindow(() =>
            {
                ToolStripMenuItem file = (ToolStripMenuItem)program.Field<MenuStrip>("FP").Items[0];
                Assert.Throws<FormatException>(() => file.DropDownItems[0].PerformClick());
            });
            Assert.Equal(returns, TaxApplication.NumberOfReturns());
            Assert.Equal(dialogs, program.Dialogs.Count);
        }
    }
}
