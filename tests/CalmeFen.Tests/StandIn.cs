using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalmeFen.Tests
{
    /// <summary>
    /// Runs the device stand-in (stubs/ldsbus_devices.py) on a pty of its own for one test.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        internal static readonly string Root = FindRoot();

        static StandIn()
        {
            // The program reads bridgeadapter/ from its working folder, the tests' output.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }
        public readonly string Port = Path.Combine(Path.GetTempPath(), "ldsbus-test-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public StandIn(params string[] files) : this("", files)
        {
        }

        /// <summary>
        /// The stand-in with a bit of line noise in the given firmware piece.
        /// </summary>
        public static StandIn WithNoise(int piece, params string[] files) => new StandIn("--noise " + piece + " ", files);

        private StandIn(string options, string[] files)
        {
            var start = new ProcessStartInfo("python3", "stubs/ldsbus_devices.py " + options + Port + " " + string.Join(" ", files))
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            File.Delete(Port);
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// Acts on the next modal form of type T once it is up (a modal dialog blocks the test
        /// otherwise).
        /// </summary>
        internal static void WhenShown<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                Application.Idle -= idle;
                Pending.Remove(idle);
                act(form);
            };
            Pending.Add(idle);
            Application.Idle += idle;
        }

        private static readonly System.Collections.Generic.List<EventHandler> Pending = new System.Collections.Generic.List<EventHandler>();

        /// <summary>
        /// Drops the answers a finished test left waiting, so they cannot answer the next test's
        /// dialogs.
        /// </summary>
        internal static void ForgetPending()
        {
            foreach (EventHandler idle in Pending)
                Application.Idle -= idle;
            Pending.Clear();
        }
    }

    /// <summary>
    /// Each test class: after each test, its unanswered dialog answers are dropped.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        public void Dispose() => StandIn.ForgetPending();
    }
}
