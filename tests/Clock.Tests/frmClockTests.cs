using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Clock.Tests
{
    public class frmClockTests : IDisposable
    {
        private static readonly string settingsFile = Path.Combine(Application.StartupPath, "Clock.xml");

        public frmClockTests()
        {
            File.Delete(settingsFile);
        }

        public void Dispose()
        {
            File.Delete(settingsFile);
        }

        private static T find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static ClockCtrl.ClockCtrl clockOf(frmClock form)
        {
            return find<ClockCtrl.ClockCtrl>(form, "clockCtrl");
        }

        private static void raise(Control control, string method, EventArgs e)
        {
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
            raise(clock, "OnKeyDown", new KeyEventArgs(Keys.A));
            Assert.True(form.IsDisposed);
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
                Assert.Equal(new Rectangle(0, 0, 152, 112), form.Bounds);
                // Mono takes the form for a top-level window, so its Bounds then turn to screen
                // coordinates; on the screen it lies over the preview window.
                Application.DoEvents();
                Assert.Equal(preview.PointToScreen(Point.Empty), form.PointToScreen(Point.Empty));

                ClockCtrl.ClockCtrl clock = clockOf(form);
                raise(clock, "OnKeyDown", new KeyEventArgs(Keys.A));
                raise(clock, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
                form.Close();
            }
        }
    }
}
