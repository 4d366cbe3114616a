using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DxLibDLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a program's own code on a thread of its own, in the folder that its start command
    /// runs it in, and reaches its windows between its frames.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        private static readonly MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo onKeyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly Thread thread;
        private Exception error;

        public ProgramRun(string part, System.Action main)
        {
            Directory.SetCurrentDirectory(PartFolder(part));
            thread = new Thread(() =>
            {
                try
                {
                    main();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch (Exception e)
                {
                    error = e;
                }
                // What the end of the process would close.
                DX.DxLib_End();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
                Application.DoEvents();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        // The folder that the build puts the part's program and its files in.
        public static string PartFolder(string part)
        {
            string tests = Path.GetDirectoryName(new Uri(typeof(ProgramRun).Assembly.CodeBase).LocalPath);
            string configuration = Path.GetFileName(Path.GetDirectoryName(tests));
            return Path.GetFullPath(Path.Combine(tests, "..", "..", "..", "..", part, "bin", configuration, "net48"));
        }

        public void WaitFor(Func<bool> condition, string what, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(error == null, "the program failed: " + error);
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "waited in vain for " + what);
                Thread.Sleep(20);
            }
        }

        public bool Ended(int milliseconds = 10000)
        {
            bool ended = thread.Join(milliseconds);
            Assert.True(error == null, "the program failed: " + error);
            return ended;
        }

        // The newest open form of the type, once it is there.
        public T Window<T>(Func<T, bool> which = null) where T : Form
        {
            T window = null;
            WaitFor(() => (window = Application.OpenForms.OfType<T>().LastOrDefault(f => !f.IsDisposed && (which == null || which(f)))) != null, "a " + typeof(T).Name);
            return window;
        }

        // The window that the DX Library draws in.
        public Form DxWindow()
        {
            return Window<Form>(f => f.BackgroundImage != null);
        }

        // Runs the work on the program's thread, between its frames.
        public static T On<T>(Control control, Func<T> work)
        {
            return (T)control.Invoke(work);
        }

        public static void On(Control control, System.Action work)
        {
            control.Invoke(work);
        }

        // Presses or lets go of a key of the window, as the keyboard does.
        public static void Key(Control window, Keys key, bool down)
        {
            On(window, () => (down ? onKeyDown : onKeyUp).Invoke(window, new object[] { new KeyEventArgs(key) }));
        }

        // Holds the key for the time given, then leaves frames to pass before the next key, as
        // no hand presses twice within one frame.
        public static void Press(Control window, Keys key, int milliseconds = 100)
        {
            Key(window, key, true);
            Thread.Sleep(milliseconds);
            Key(window, key, false);
            Thread.Sleep(100);
        }

        // The colour that the window shows at (x, y) in its frame.
        public static Color Pixel(Form window, int x, int y)
        {
            return On(window, () => ((Bitmap)window.BackgroundImage).GetPixel(x, y));
        }

        public static Bitmap Frame(Form window)
        {
            return On(window, () => new Bitmap(window.BackgroundImage));
        }

        public static bool Near(Color color, int red, int green, int blue)
        {
            return Math.Abs(color.R - red) < 8 && Math.Abs(color.G - green) < 8 && Math.Abs(color.B - blue) < 8;
        }

        // Starts the part's program as its start command does, then runs each xdotool command
        // line in turn: keys sent by a line with no window search go through the X server to the
        // focused window, so the server never keeps a key held after the window is gone. In a
        // line, {window} stands for the next top-level window that the program opens; windows
        // that were on the display before it started are passed over.
        public static int RunWithXdotool(string part, string program, params string[] commands)
        {
            HashSet<string> seen = new HashSet<string>(TopLevelWindows());
            ProcessStartInfo start = new ProcessStartInfo("mono", program);
            start.WorkingDirectory = PartFolder(part);
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                foreach (string command in commands)
                {
                    string line = command;
                    if (line.Contains("{window}"))
                    {
                        string window = null;
                        Stopwatch watch = Stopwatch.StartNew();
                        while ((window = TopLevelWindows().FirstOrDefault(id => !seen.Contains(id))) == null && watch.Elapsed.TotalSeconds < 20)
                        {
                            Thread.Sleep(100);
                        }
                        seen.Add(window);
                        line = line.Replace("{window}", window ?? "none");
                    }
                    Xdotool(line);
                }
                bool ended = process.WaitForExit(20000);
                if (!ended)
                {
                    process.Kill();
                }
                Assert.True(ended, program + " did not end");
                return process.ExitCode;
            }
        }

        private static string[] TopLevelWindows()
        {
            return Xdotool("search --onlyvisible --maxdepth 1 --name .").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Runs one xdotool command line and gives what it prints.
        public static string Xdotool(string command)
        {
            ProcessStartInfo xdotool = new ProcessStartInfo("xdotool", command);
            xdotool.UseShellExecute = false;
            xdotool.RedirectStandardOutput = true;
            using (Process step = Process.Start(xdotool))
            {
                string output = step.StandardOutput.ReadToEnd();
                if (!step.WaitForExit(20000))
                {
                    step.Kill();
                }
                return output;
            }
        }

        // A game loop that only ends by leaving the process is stopped between two frames, where
        // it handles its window's messages, so that no painting is cut off halfway.
        public void Dispose()
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed && f.IsHandleCreated);
            if (thread.IsAlive && form != null)
            {
                form.BeginInvoke((System.Action)(() => Thread.CurrentThread.Abort()));
                thread.Join(10000);
            }
            if (thread.IsAlive)
            {
                thread.Abort();
                thread.Join(10000);
            }
        }
    }
}
