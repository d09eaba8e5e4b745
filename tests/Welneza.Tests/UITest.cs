/*
 * Base of the UI tests. Temp is a fresh random folder under the system temp path for each
 * instance, and Start creates and shows the MainForm and stores it in Program.MainForm. The
 * helpers pump Windows Forms messages while polling, read private fields, and invoke private
 * handlers by name. Parallel runs are disabled for the whole assembly, since tests share
 * Program.MainForm, XMLSGlobal.Directory and the process PATH.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welneza.Tests
{
    /// <summary>
    /// Each test starts the main window as Program.Main does and drives it from the test's own
    /// thread, pumping its messages while it waits.
    /// </summary>
    public abstract class UITest : IDisposable
    {
        protected readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        protected MainForm Main;

        protected UITest()
        {
            // Installs a Windows Forms context on the test thread, so work posted to it runs when
            // WaitUntil and Pump drive the message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        protected MainForm Start()
        {
            // Also stored in Program.MainForm, so code reaching the main window through it finds
            // this instance.
            Main = Program.MainForm = new MainForm();
            Main.Show();
            Application.DoEvents();
            return Main;
        }

        public virtual void Dispose()
        {
            if (Main != null)
            {
                Main.Dispose();
            }
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(Temp, name);
            // Creates parent folders, so nested names such as Apps/Good/data/start.xml work.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        protected static void WaitUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The condition is checked before each pump, and the test fails after 15 seconds.
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static void Pump()
        {
            // A fixed pump of 30 rounds, each a DoEvents call plus a 10 ms sleep.
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Field<T>(object target, string name)
        {
            // A wrong name makes GetField return null and this line throw NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Calls one of the window's private event handlers, as its control would.</summary>
        protected static void Handle(object target, string name, EventArgs e)
        {
            // Passes a null sender, so the handler must not use it. Exceptions arrive wrapped in
            // TargetInvocationException.
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, e });
        }
    }
}
