/*
 * Drives the WFX WinForms helpers through real windows: forms are shown at a fixed place, then
 * focus and the mouse cursor are moved, and results are read back through WinForms and User32. The
 * constructor registers each test's thread as the main thread. Dispose puts the static
 * WFX.Application input flags back, since that state outlives the test instance. Forms are closed
 * by using blocks, which keeps OpenForms empty for the test that counts open forms.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CommonHelpers;
using Xunit;

// The WinForms state (WFX.Application's busy state, focus) is process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WFX.Tests
{
    public class WfxTests : IDisposable
    {
        /// <summary>
        /// Message ids fed to the filter: a click and a key press stand for input, and paint is a
        /// message that must always pass.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201, WM_KEYDOWN = 0x0100, WM_PAINT = 0x000F;

        // Reads the state of the Close item of a window's system menu (MF_GRAYED 1) and puts it back; the library
        // file is the one WFX loads (its spelling "User32.dll"), so the two see the same menus.
        [DllImport("User32.dll")] private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("User32.dll")] private static extern uint EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        /// <summary>
        /// EnableMenuItem returns the item's previous state, so enabling with 0 and then applying
        /// the returned state reads the flags and leaves the menu as it was; GetSystemMenu with
        /// false returns the window's current menu rather than resetting it.
        /// </summary>
        private static uint CloseItemState(System.Windows.Forms.Form form)
        {
            IntPtr menu = GetSystemMenu(form.Handle, false);
            uint state = EnableMenuItem(menu, 0xF060, 0);
            EnableMenuItem(menu, 0xF060, state);
            return state;
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test first marks its thread as the
        /// main thread, the only thread allowed to set the busy state.
        /// </summary>
        public WfxTests()
        {
            HProgram.SpecifyMainThread();
        }

        /// <summary>
        /// Restores not busy, input accepted and IgnoreInputWhenBusy true, the values the other
        /// tests start from, even after a failed assertion.
        /// </summary>
        public void Dispose()
        {
            WFX.Application.IsBusy = false;
            WFX.Application.IgnoreInput = false;
            WFX.Application.IgnoreInputWhenBusy = true;
        }

        /// <summary>
        /// A manual position and fixed size make the bounds predictable, and DoEvents pumps pending
        /// messages so the window exists and is shown before the test reads it.
        /// </summary>
        private static T Shown<T>(T form) where T : System.Windows.Forms.Form
        {
            form.StartPosition = FormStartPosition.Manual;
            form.SetBounds(40, 30, 300, 200);
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        [Theory]
        [InlineData(false, true, true, true)]
        [InlineData(false, true, false, false)]
        [InlineData(true, false, true, true)]
        [InlineData(false, false, true, false)]
        public void MessageFilterSwallowsInputOnlyWhileBlocked(bool ignoreInput, bool busy, bool ignoreInputWhenBusy, bool blocked)
        {
            // The rows encode blocked = IgnoreInput or (busy and IgnoreInputWhenBusy): busy alone
            // blocks only when IgnoreInputWhenBusy is set, and IgnoreInput blocks even when idle.
            WFX.Application.IgnoreInput = ignoreInput;
            WFX.Application.IgnoreInputWhenBusy = ignoreInputWhenBusy;
            WFX.Application.IsBusy = busy;
            var filter = new AppMessageFilter();

            Assert.Equal(blocked, WFX.Application.IsBlockedForInput);
            // The messages carry no window handle, so the filter decides by message id alone;
            // returning true swallows a message.
            Message click = Message.Create(IntPtr.Zero, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
            Message key = Message.Create(IntPtr.Zero, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
            Message paint = Message.Create(IntPtr.Zero, WM_PAINT, IntPtr.Zero, IntPtr.Zero);
            Assert.Equal(blocked, filter.PreFilterMessage(ref click));
            Assert.Equal(blocked, filter.PreFilterMessage(ref key));
            Assert.False(filter.PreFilterMessage(ref paint));
        }

        [Fact]
        public void BusyStateChangeRaisesEventsOnceAndGraysCloseItemsOfFormsNotBlocked()
        {
            using (var free = Shown(new WFX.Form()))
            using (var blocked = Shown(new WFX.Form { IsBlockedForClose = true }))
            {
                int changes = 0;
                Action onChange = () => changes++;
                WFX.Application.IsBusyChangedHandler += onChange;
                // The handler is static, so it is removed in finally to keep it from counting
                // changes in later tests.
                try
                {
                    // Setting the same value twice raises the event only once, and going busy
                    // grays the Close item (state 1) of both forms.
                    WFX.Application.IsBusy = true;
                    WFX.Application.IsBusy = true;
                    Assert.Equal(1, changes);
                    Assert.Equal(1u, CloseItemState(free));
                    Assert.Equal(1u, CloseItemState(blocked));

                    // Leaving busy re-enables Close only on the form not marked IsBlockedForClose.
                    WFX.Application.IsBusy = false;
                    Assert.Equal(2, changes);
                    Assert.Equal(0u, CloseItemState(free));
                    Assert.Equal(1u, CloseItemState(blocked));
                }
                finally { WFX.Application.IsBusyChangedHandler -= onChange; }

                // Set off the main thread, the busy state throws.
                Exception offThread = null;
                // The exception is caught on the worker thread and stored, since xUnit would not
                // see it there; Join makes the stored value visible before the assertion.
                var thread = new Thread(() => { try { WFX.Application.IsBusy = true; } catch (Exception e) { offThread = e; } });
                thread.Start();
                thread.Join();
                Assert.IsType<InvalidOperationException>(offThread);
            }
        }

        [Theory]
        [InlineData(true, "some text")]
        [InlineData(false, "some text  \t ")]
        public void ComboBoxTrimsItsTextEndWhenLeft(bool trimEndOnLeave, string expected)
        {
            using (var form = Shown(new System.Windows.Forms.Form()))
            {
                // The text gets trailing spaces and a tab while the combo box has focus; moving
                // focus to the button makes it leave, which is when the trim happens.
                var combo = new WFX.ComboBox { TrimEndOnLeave = trimEndOnLeave };
                var button = new WFX.Button();
                form.Controls.AddRange(new System.Windows.Forms.Control[] { combo, button });
                combo.Focus();
                combo.Text = "some text  \t ";
                button.Focus();

                Assert.Equal(expected, combo.Text);
                Assert.Equal(Cursors.Hand, button.Cursor);
            }
        }

        [Theory]
        [InlineData(ConsoleColor.Black, 0, 0, 0)]
        [InlineData(ConsoleColor.DarkYellow, 0x7F, 0x7F, 0)]
        [InlineData(ConsoleColor.Cyan, 0, 0xFF, 0xFF)]
        public void ConsoleColorsMapToDrawingColors(ConsoleColor consoleColor, int r, int g, int b)
        {
            // ToArgb is compared so that named and unnamed colors with equal channels count as
            // equal.
            Color color = ConsoleColorConverter.ToDrawingColor(consoleColor);
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), color.ToArgb());
            // ConsoleColor has sixteen values, 0 to 15, so 16 lies outside the enum and must be
            // rejected.
            Assert.Throws<ArgumentException>(() => ConsoleColorConverter.ToDrawingColor((ConsoleColor)16));
        }

        [Fact]
        public void FocusEnabledStateAndScreenBoundsComeFromTheWindows()
        {
            using (var form = Shown(new System.Windows.Forms.Form()))
            {
                var first = new System.Windows.Forms.TextBox();
                var second = new System.Windows.Forms.Button();
                var hidden = new System.Windows.Forms.Button { Visible = false };
                form.Controls.AddRange(new System.Windows.Forms.Control[] { first, second, hidden });
                first.SetBounds(10, 20, 100, 24);
                second.SetBounds(10, 60, 100, 30);

                // Focus is moved both ways to show that GetFocus follows the focused window.
                second.Focus();
                Assert.Same(second, WFX.Control.GetFocus());
                first.Focus();
                Assert.Same(first, WFX.Control.GetFocus());

                Assert.True(WFX.Control.IsWindowEnabled(second));
                second.Enabled = false;
                Assert.False(WFX.Control.IsWindowEnabled(second));
                Assert.False(WFX.Control.IsWindowEnabled(hidden));

                // The expected rectangle is the button's place in the form's client area mapped to
                // the screen, size unchanged: (10, 60) becomes form.PointToScreen(10, 60), with
                // 100 by 30.
                Rectangle screen = WFX.Control.BoundsToStreen(second);
                Assert.Equal(new Rectangle(form.PointToScreen(new Point(10, 60)), new Size(100, 30)), screen);
                // Moves the real cursor 5 pixels inside the button, which spans y 60 to 90, clear
                // of the text box at y 20 to 44.
                System.Windows.Forms.Cursor.Position = new Point(screen.X + 5, screen.Y + 5);
                Assert.True(WFX.Control.IsMouseWithin(second));
                Assert.False(WFX.Control.IsMouseWithin(first));
            }
        }

        [Fact]
        public void ClientAndTopLevelBoundsMapToTheScreenOnce()
        {
            using (var form = Shown(new System.Windows.Forms.Form()))
            {
                var button = new System.Windows.Forms.Button();
                form.Controls.Add(button);
                button.SetBounds(10, 60, 100, 30);

                // A top-level form's bounds already are screen coordinates, so they must come back
                // unchanged rather than be offset a second time.
                Assert.Equal(form.Bounds, WFX.Control.BoundsToStreen(form));
                // The test expects a plain button's client and display bounds on screen to equal
                // its outer bounds.
                Assert.Equal(WFX.Control.BoundsToStreen(button), WFX.Control.ClientBoundsToStreen(button));
                Assert.Equal(WFX.Control.BoundsToStreen(button), WFX.Control.DisplayBoundsToStreen(button));
            }
        }

        [Fact]
        public void ProcessOpenFormsLetsTheCallbackCloseForms()
        {
            using (var first = Shown(new System.Windows.Forms.Form()))
            using (var second = Shown(new System.Windows.Forms.Form()))
            {
                int processed = 0;
                // Each Close removes a form from OpenForms while the helper walks the open forms;
                // both must still be visited once and none left open.
                WFX.Application.ProcessOpenForms(form => { processed++; form.Close(); });
                Assert.Equal(2, processed);
                Assert.Equal(0, System.Windows.Forms.Application.OpenForms.Count);
            }
        }

        [Fact]
        public void ConsoleBoxWrapsPrintedTextAtTheConsoleWidth()
        {
            using (var form = Shown(new System.Windows.Forms.Form()))
            {
                var box = new ConsoleBox();
                form.Controls.Add(box);
                box.SetBounds(0, 0, 280, 150);
                HConsole console = new HConsole(box.PrepareProxyConsoleSettings());
                box.Initialize(console);
                // After Initialize the box refuses a color change.
                Assert.Throws<InvalidOperationException>(() => box.ForegroundColor = ConsoleColor.Red);
                var picture = box.Controls[0];
                // This height is the unit for the checks below: one printed line makes the picture
                // twice as tall.
                int emptyHeight = picture.Height;

                console.Print("short");
                Assert.Equal(2 * emptyHeight, picture.Height);
                // Two and a half console widths make three more lines.
                console.Print(new string('x', console.Width * 5 / 2));
                // With a width of 40, for example, the string has 100 characters, wrapped as 40,
                // 40 and 20, so three lines join the two already counted.
                Assert.Equal(5 * emptyHeight, picture.Height);
            }
        }
    }
}
