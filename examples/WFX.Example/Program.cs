// Example of WFX (034), the WinForms helper library: the program starts through WFX.Application with a
// WFX form holding a WFX Button, a WFX ComboBox (its text is trimmed when it loses the focus) and a
// ConsoleBox that prints through HConsole; the "Busy" button sets the application's busy state (input is
// blocked, the wait cursor shows) for a few seconds of background work and then clears it.
// Under Mono: xvfb-run -a mono bin/Debug/net48/WFX.Example.exe (run.sh clicks through it and takes screenshots).
using System;
using System.Drawing;
using System.Threading;
using CommonHelpers;

namespace WFX.Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // The main thread is the UI thread; WFX is loaded by CommonHelpersLibrary by its simple name.
            CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.SpecifyMainThread | CommonHelpersInitFlags.SecondAssemblyUsage |
                                            CommonHelpersInitFlags.WFXAssemblyUsage);

            int busySeconds = args.Length > 0 ? HInt32.ParseInvariant(args[0]) : 4;
            WFX.Application.SpecifyTitle("WFX example");
            WFX.Application.Run(WFX.Application.SpecifyMainForm(new MainForm(busySeconds)));
            Console.WriteLine("exited");
            return 0;
        }
    }

    public class MainForm : WFX.Form
    {
        private readonly ConsoleBox _ConsoleBox_ = new ConsoleBox();
        private readonly WFX.Button _CountButton_ = new WFX.Button();
        private readonly WFX.ComboBox _ComboBox_ = new WFX.ComboBox();
        private readonly WFX.Button _BusyButton_ = new WFX.Button();
        private readonly WFX.Button _ExitButton_ = new WFX.Button();
        private readonly int _BusySeconds_;
        private HConsole _Console_;
        private int _Clicks_;

        public MainForm(int busySeconds)
        {
            _BusySeconds_ = busySeconds;
            Text = WFX.Application.Title;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Location = new Point(20, 20);
            ClientSize = new Size(640, 400);

            _ConsoleBox_.SetBounds(10, 10, 620, 300);
            _ConsoleBox_.Anchor = WFX.AnchorStyles.LTRB;
            _CountButton_.SetBounds(10, 325, 120, 30);
            _CountButton_.Text = "Count";
            _ComboBox_.SetBounds(140, 328, 200, 24);
            _ComboBox_.Items.AddRange(new object[] { "first", "second", "third" });
            _BusyButton_.SetBounds(350, 325, 150, 30);
            _BusyButton_.Text = "Busy for " + busySeconds + " s";
            _ExitButton_.SetBounds(510, 325, 120, 30);
            _ExitButton_.Text = "Exit";
            Controls.AddRange(new System.Windows.Forms.Control[] { _ConsoleBox_, _CountButton_, _ComboBox_, _BusyButton_, _ExitButton_ });

            // The console box is set up once it stands in the form: its proxy console prints into it.
            _Console_ = new HConsole(_ConsoleBox_.PrepareProxyConsoleSettings());
            _ConsoleBox_.Initialize(_Console_);

            _CountButton_.Click += (sender, e) => Log(ConsoleColor.Green, "Click " + (++_Clicks_) + " accepted");
            _ComboBox_.Leave += (sender, e) => Log(ConsoleColor.Cyan, "Combo box left with [" + _ComboBox_.Text + "]");
            _BusyButton_.Click += (sender, e) => StartBusyWork();
            _ExitButton_.Click += (sender, e) => WFX.Application.Exit();
            WFX.Application.IsBusyChangedHandler += () =>
            {
                UseWaitCursor = WFX.Application.IsBusy;
                Log(ConsoleColor.Yellow, "Busy: " + (WFX.Application.IsBusy ? "on (input blocked: " + WFX.Application.IsBlockedForInput + ")" : "off"));
            };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Log(ConsoleColor.White, "WFX example on " + Environment.OSVersion.Platform + "; main form: " + WFX.Application.IsMainFormSpecified);
            // Screen bounds of the controls, for whoever drives the example (run.sh clicks them with xdotool).
            foreach (System.Windows.Forms.Control control in new System.Windows.Forms.Control[] { _CountButton_, _ComboBox_, _BusyButton_, _ExitButton_ })
            {
                Rectangle r = WFX.Control.BoundsToStreen(control);
                Console.WriteLine("bounds {0} {1} {2} {3} {4}", control == _ComboBox_ ? "Combo" : control.Text.Split(' ')[0], r.X, r.Y, r.Width, r.Height);
            }
            Console.WriteLine("ready");
        }

        private void StartBusyWork()
        {
            WFX.Application.IsBusy = true;
            new Thread(() =>
            {
                Thread.Sleep(_BusySeconds_ * 1000);
                // Printed from the worker thread: the console box hands it to the UI thread.
                Log(ConsoleColor.Gray, "Background work done after " + _BusySeconds_ + " s");
                BeginInvoke((Action)(() => WFX.Application.IsBusy = false));
            }) { IsBackground = true }.Start();
        }

        private void Log(ConsoleColor color, string text)
        {
            _Console_.Print(color, text);
            Console.WriteLine(text);
        }
    }
}
