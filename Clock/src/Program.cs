/*
 * Acts on the screen saver command-line switch. "/c" loads the saved settings into a separate
 * clock control through an frmClock that is never shown, runs the setup dialog on that control,
 * and writes the file back only if the dialog reports a change. "/s" or no argument shows the
 * clock full screen with the cursor hidden. "/p" embeds the clock in the preview window whose
 * handle follows.
 */
using System;
using System.Windows.Forms;
using ClockCtrl;

namespace Clock
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            IntPtr parentHwnd = IntPtr.Zero;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length > 0)
            {
                // Only the first two characters are compared here, so "/c:1234" also opens setup,
                // while "/s" and "/p" must match exactly after lowercasing.
                if (args[0].ToLower().Trim().Substring(0, 2) == "/c")
                {
                    frmClock clockForm = new frmClock(parentHwnd);
                    ClockCtrl.ClockCtrl clockCtrl = new ClockCtrl.ClockCtrl();
                    clockForm.loadClockSetting(clockCtrl);
                    frmClockSetup frmClockSetup = new frmClockSetup(clockCtrl);
                    Application.Run(frmClockSetup);
                    if (frmClockSetup.ClockPropertiesChanged == true)
                        clockForm.saveClockSetting(clockCtrl);
                }
                else if (args[0].ToLower() == "/s")
                {
                    Cursor.Hide();
                    Application.Run(new frmClock(parentHwnd));
                }
                else if (args[0].ToLower() == "/p")
                {
                    // The second argument is the preview window handle in decimal; a non-zero
                    // handle puts frmClock into child-window preview mode.
                    parentHwnd = new IntPtr(uint.Parse(args[1]));
                    Application.Run(new frmClock(parentHwnd));
                }
            }
            else
            {
                Cursor.Hide();
                Application.Run(new frmClock(parentHwnd));
            }
        }
    }
}
