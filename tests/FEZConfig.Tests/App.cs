/*
 * Runs the program's main window for UI tests. Each App copies the sample boards into a fresh
 * temporary folder and points the program at it through FEZCONFIG_BOARDS. It then builds the
 * window on one STA thread whose message loop every test shares. Ui sends calls to that thread
 * through a hidden control, and Click, Field and SetField reach private handlers and fields by
 * reflection. Dispose stops the message-box poller, closes the window and deletes the copied
 * boards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FEZConfig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FEZConfig.Tests
{
    /// <summary>
    /// Runs the program's main window on a copy of the sample boards, on one UI thread shared by
    /// all tests. Message boxes are answered (OK unless a test queues another answer) and their
    /// texts kept in Messages.
    /// </summary>
    public sealed class App : IDisposable
    {
        /// <summary>
        /// A hidden control owned by the UI thread, whose Invoke carries every Ui call there; once
        /// it is non-null, the thread counts as started.
        /// </summary>
        private static Control marshal;
        public readonly TinyConfiguaration Main;
        public readonly string Boards;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        private bool closed;

        public static void StartUiThread()
        {
            if (marshal != null) return;
            // The stand-in SDK is registered once, as the README's command does.
            Register();
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                // Reading Handle forces the window handle to exist before ready is set, because
                // Invoke cannot send calls to a control that has no handle.
                IntPtr handle = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that runs its message
            // loop.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks until marshal is created and usable, so the first Ui call cannot reach a null
            // control.
            ready.WaitOne();
        }

        public static void Register()
        {
            var register = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "stubs/sdk/register.cs") { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before waiting, so a full redirected pipe cannot stall the
            // child process.
            register.StandardOutput.ReadToEnd();
            register.WaitForExit();
        }

        public static string Root
        {
            get
            {
                // Walks up from the test binaries' folder to the first ancestor that contains a
                // stubs folder, and takes it as the project root.
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>Starts the program on fresh copies of the sample boards and waits for the board list.</summary>
        public App(bool waitForBoards = true)
        {
            // A unique folder per App, so what one test writes to a board is never seen by the
            // next.
            Boards = Path.Combine(Path.GetTempPath(), "fezboards-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "stubs", "boards"), "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to stubs\boards, so Root\stubs\boards\X\firmware
                // becomes Boards\X\firmware; the +1 drops the separator.
                string target = Path.Combine(Boards, file.Substring(Path.Combine(Root, "stubs", "boards").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Set before the window is created so it is in place for anything read at startup; it
            // is process-wide, so the latest App's folder wins.
            Environment.SetEnvironmentVariable("FEZCONFIG_BOARDS", Boards);
            StartUiThread();
            // The window is created and shown on the UI thread, so that thread's message loop owns
            // it.
            Main = Ui(() => { var main = new TinyConfiguaration(); main.Show(); return main; });
            new Thread(AnswerMessageBoxes) { IsBackground = true }.Start();
            // Waits up to 30 seconds for the device list to hold at least one board.
            if (waitForBoards) Assert.True(WaitFor(() => Ui(() => Main._connectionForm.cb_DeviceName.Items.Count) > 0), "no board listed");
        }

        public T Ui<T>(Func<T> func)
        {
            // Invoke blocks until func has run on the UI thread, and any exception it throws comes
            // back to the caller.
            return (T)marshal.Invoke(func);
        }

        public void Ui(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>Calls a form's event handler (any access) on the UI thread, as a click would.</summary>
        public void Click(object form, string handler)
        {
            // The handler is called with a null sender and EventArgs.Empty, so it must take an
            // object and an EventArgs.
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            Ui(() => method.Invoke(form, new object[] { null, EventArgs.Empty }));
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>The Connection page's output pane.</summary>
        public string Output
        {
            get { return Ui(() => Field<RichTextBox>(Main._connectionForm, "richTextBoxOutput").Text); }
        }

        public string StatusText
        {
            get { return Ui(() => Main.tt_ConnectionStatus.Text); }
        }

        /// <summary>Selects the listed board whose name starts with the prefix.</summary>
        public void Select(string prefix)
        {
            Ui(() =>
            {
                ComboBox list = Main._connectionForm.cb_DeviceName;
                // FindIndex gives -1 when no name matches, which leaves the list with no
                // selection.
                list.SelectedIndex = list.Items.Cast<object>().Select(o => o.ToString()).ToList().FindIndex(n => n.StartsWith(prefix));
            });
        }

        public string BoardFile(string board, string file)
        {
            string path = Path.Combine(Boards, board, file);
            // Gives the file's trimmed text, or null when the board has no such file.
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 30000)
        {
            // Checks every 100 ms and once more after the time is up, so the default 30000 ms
            // makes up to 301 checks.
            for (int waited = 0; waited < milliseconds; waited += 100)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        private void AnswerMessageBoxes()
        {
            while (!closed)
            {
                Thread.Sleep(100);
                Form box;
                try
                {
                    // OpenForms is read from this background thread while the UI thread may change
                    // it; a null Tag marks a box not yet handled.
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Tag == null);
                }
                catch (InvalidOperationException)
                {
                    // The form list changed during enumeration, so the next pass tries again.
                    continue;
                }
                if (box == null) continue;
                box.Tag = "answered";
                // The text is read from the box's private msgbox_text field.
                lock (Messages) Messages.Add(Field<string>(box, "msgbox_text"));
                DialogResult answer;
                // Tests queue answers from their own thread, so the queue is locked; with none
                // queued, OK is used.
                lock (Answers) answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                // The box is closed on its own thread; setting DialogResult ends a modal form.
                box.BeginInvoke((Action)(() => box.DialogResult = answer));
            }
        }

        public bool HasMessage(string text)
        {
            // Matches any recorded message containing the text and waits at most 10 seconds.
            return WaitFor(() => { lock (Messages) return Messages.Any(m => m.Contains(text)); }, 10000);
        }

        public void Dispose()
        {
            // Ends the poller's loop on its next pass.
            closed = true;
            Ui(() => Main.Close());
            try
            {
                // A delete that fails, for example on a file still open, is ignored.
                Directory.Delete(Boards, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
