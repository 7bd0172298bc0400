/*
 * Drives frmClock and frmClockSetup through live Windows Forms controls. Each test starts and ends
 * with no Clock.xml beside the application, so the first frmClock finds no saved settings. find
 * fetches controls by name. raise fires protected input handlers and then pumps messages, so a
 * close or other queued work takes effect. The tests cover full-screen mode, saving and reloading
 * settings through the setup dialog, and the preview hosted in another window.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ClockCtrl;
using Xunit;

namespace Clock.Tests
{
    public class frmClockTests : IDisposable
    {
        private static readonly string settingsFile = Path.Combine(Application.StartupPath, "Clock.xml");

        public frmClockTests()
        {
            // File.Delete raises no error when the file does not exist, so a first run needs no
            // file.
            File.Delete(settingsFile);
        }

        public void Dispose()
        {
            File.Delete(settingsFile);
        }

        private static T find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls. A missing name makes the [0] index throw, and a
            // control of another type fails the cast.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static ClockCtrl.ClockCtrl clockOf(frmClock form)
        {
            return find<ClockCtrl.ClockCtrl>(form, "clockCtrl");
        }

        private static void raise(Control control, string method, EventArgs e)
        {
            // OnMouseMove, OnKeyDown and OnMouseClick are protected on Control, so they are
            // reached through reflection. DoEvents then handles what the handler queued, such as a
            // close.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        [Fact]
        public void FullScreenShowsTheDefaultClockOverTheScreenAndClosesOnAKey()
        {
            frmClock form = new frmClock(IntPtr.Zero);
            form.Show();
            Application.DoEvents();
            Assert.Equal(Screen.PrimaryScreen.Bounds, form.Bounds);

            ClockCtrl.ClockCtrl clock = clockOf(form);
            Assert.True(clock.clockEUclock);
            Assert.True(clock.ClockShowSecondHand);
            Assert.Equal(25, clock.ClockUpdatesPerSecond);
            // ARGB 0 is fully transparent, which the control accepts through
            // SupportsTransparentBackColor.
            Assert.Equal(0, clock.BackColor.ToArgb());
            Assert.Equal(Color.Black.ToArgb(), clock.ClockBorderColor.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), clock.ClockFaceColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), clock.ClockScaleColor.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), clock.ClockSecondHandColor.ToArgb());

            // A move reported where the mouse already is, as when the form appears, is no move.
            Point mouse = clock.PointToClient(Cursor.Position);
            raise(clock, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, mouse.X, mouse.Y, 0));
            raise(clock, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, mouse.X, mouse.Y, 0));
            Assert.False(form.IsDisposed);
            Assert.True(clock.Focused);
            // A key press, here A, closes the full-screen form.
            raise(clock, "OnKeyDown", new KeyEventArgs(Keys.A));
            Assert.True(form.IsDisposed);
        }

        /// <summary>Program's /c branch, with changes made through the dialog's own controls.</summary>
        private static void configure(bool euClock, int updatesPerSecond, Color borderColor)
        {
            frmClock clockForm = new frmClock(IntPtr.Zero);
            ClockCtrl.ClockCtrl clockCtrl = new ClockCtrl.ClockCtrl();
            clockForm.loadClockSetting(clockCtrl);
            using (frmClockSetup setup = new frmClockSetup(clockCtrl))
            {
                setup.Show();
                find<RadioButton>(setup, euClock ? "rbEUclock" : "rbStandardClock").Checked = true;
                // Both configure calls clear this box, so the reloaded clock expects no second
                // hand.
                find<CheckBox>(setup, "chkShowSecondHand").Checked = false;
                find<NumericUpDown>(setup, "numUpdatesPerSecond").Value = updatesPerSecond;
                // The colour button's handler hands its ColorDialog's choice to the preview clock.
                find<ClockCtrl.ClockCtrl>(setup, "clockCtrl").ClockBorderColor = borderColor;
                find<Button>(setup, "btnOK").PerformClick();
                Assert.True(setup.ClockPropertiesChanged);
            }
            // Saving reads clockCtrl, the clock handed to the dialog, not the dialog's own
            // preview.
            clockForm.saveClockSetting(clockCtrl);
        }

        [Fact]
        public void SettingsChangedInTheDialogAreSavedAndLoadedBackInOneRow()
        {
            configure(false, 10, Color.Green);
            // The second call overwrites the first: its values are the ones read back, and the
            // file holds one Setup row.
            configure(true, 5, Color.Orange);

            ClockCtrl.ClockCtrl clock = clockOf(new frmClock(IntPtr.Zero));
            Assert.True(clock.clockEUclock);
            Assert.False(clock.ClockShowSecondHand);
            Assert.Equal(5, clock.ClockUpdatesPerSecond);
            Assert.Equal(Color.Orange.ToArgb(), clock.ClockBorderColor.ToArgb());
            // The face colour is never edited, so the default blue survives both save and load.
            Assert.Equal(Color.Blue.ToArgb(), clock.ClockFaceColor.ToArgb());

            DataSet saved = new DataSet();
            saved.ReadXml(settingsFile);
            Assert.Equal(1, saved.Tables["Setup"].Rows.Count);
        }

        [Fact]
        public void PreviewFillsItsParentWindowAndIgnoresInput()
        {
            using (Form host = new Form { ClientSize = new Size(300, 200) })
            {
                Panel preview = new Panel { Bounds = new Rectangle(20, 10, 152, 112) };
                host.Controls.Add(preview);
                host.Show();
                Application.DoEvents();

                frmClock form = new frmClock(preview.Handle);
                form.Show();
                // Right after Show, the form sits at the preview panel's origin with the panel's
                // size, 152 by 112.
                Assert.Equal(new Rectangle(0, 0, 152, 112), form.Bounds);
                // Mono takes the form for a top-level window, so its Bounds then turn to screen
                // coordinates; on the screen it lies over the preview window.
                Application.DoEvents();
                Assert.Equal(preview.PointToScreen(Point.Empty), form.PointToScreen(Point.Empty));

                ClockCtrl.ClockCtrl clock = clockOf(form);
                raise(clock, "OnKeyDown", new KeyEventArgs(Keys.A));
                // Neither a key nor a click closes the preview, unlike the full-screen form.
                raise(clock, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
                form.Close();
            }
        }
    }
}
