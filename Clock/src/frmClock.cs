/*
 * Shows an analog clock control as a screen saver window. The window is either borderless and
 * topmost over the primary screen, or embedded as a child of a preview window whose handle the
 * caller passes in. Settings live in Clock.xml beside the executable, in a DataSet whose single
 * Setup row holds two flags, an update rate and nine colors stored as ARGB integers.
 * loadClockSetting fills that row from the file or from defaults and copies it into a ClockCtrl,
 * and saveClockSetting copies a ClockCtrl back into the row and rewrites the file. Mouse and key
 * handlers close the form only when no parent handle was given.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using ClockCtrl;

namespace Clock
{
    public class frmClock : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created by InitializeComponent and docked to fill the form; the constructor pushes the
        /// loaded settings into it.
        /// </summary>
        private ClockCtrl.ClockCtrl clockCtrl;
        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to read or replace the window style
        /// bits.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_CHILD = 0x40000000;
        /// <summary>
        /// Last mouse position seen over clockCtrl, in its client coordinates; it stays Point.Empty
        /// until the first mouse event arrives.
        /// </summary>
        private Point MousePos;
        /// <summary>
        /// IntPtr.Zero means full-screen mode, and any other value is the preview window handle,
        /// which also disables closing on input.
        /// </summary>
        private IntPtr parentHwnd;

        /// <summary>
        /// Holds the single Setup table; every read and write goes to Rows[0].
        /// </summary>
        private System.Data.DataSet dsSetup;
        private System.Data.DataTable dtSetup;
        private System.Data.DataColumn dcEUClock;
        private System.Data.DataColumn dcShowSecondHand;
        private System.Data.DataColumn dcUpdatesPerSecond;
        private System.Data.DataColumn dcBackColor;
        private System.Data.DataColumn dcBorderColor;
        private System.Data.DataColumn dcFaceColor;
        private System.Data.DataColumn dcScaleColor;
        private System.Data.DataColumn dcLabelsColor;
        private System.Data.DataColumn dcTextColor;
        private System.Data.DataColumn dcHourHandColor;
        private System.Data.DataColumn dcMinuteHandColor;
        private System.Data.DataColumn dcSecondHandColor;

        /// <summary>
        /// Field order and types follow the Win32 RECT layout so GetClientRect can fill it by
        /// reference.
        /// </summary>
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);

        [DllImport("user32.DLL")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("User32", CharSet = CharSet.Auto)]
        private static extern int SetWindowLong(IntPtr hWnd, int Index, int Value);

        [DllImport("User32", CharSet = CharSet.Auto)]
        private static extern int GetWindowLong(IntPtr hWnd, int Index);

        [DllImport("user32.dll")]
        private static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        public frmClock(IntPtr ParentHwnd)
        {
            // Must run before loadClockSetting, because dsSetup and clockCtrl are only created
            // there.
            InitializeComponent();
            parentHwnd = ParentHwnd;
            loadClockSetting(clockCtrl);
        }

        public void loadClockSetting(ClockCtrl.ClockCtrl clockControl)
        {
            // Clearing first stops a second call from leaving an older row ahead of the freshly
            // read one at Rows[0].
            dsSetup.Tables["Setup"].Clear();
            if (File.Exists(Application.StartupPath + "\\Clock.xml"))
            {
                // If the file holds no Setup row, the Rows[0] reads below throw.
                dsSetup.ReadXml(Application.StartupPath + "\\Clock.xml");
            }
            else
            {
                // The default row exists only in memory until saveClockSetting writes the file.
                DataRow defaultRow = dsSetup.Tables["Setup"].NewRow();
                defaultRow["EUclock"] = true;
                defaultRow["ShowSecondHand"] = true;
                defaultRow["UpdatesPerSecond"] = 25;
                // Color.Empty.ToArgb() is 0, so BackColor reads back as Color.FromArgb(0), with
                // all four channels zero.
                defaultRow["BackColor"] = Color.Empty.ToArgb();
                defaultRow["BorderColor"] = Color.Black.ToArgb();
                defaultRow["FaceColor"] = Color.Blue.ToArgb();
                defaultRow["ScaleColor"] = Color.Yellow.ToArgb();
                defaultRow["LabelsColor"] = Color.Black.ToArgb();
                defaultRow["TextColor"] = Color.Black.ToArgb();
                defaultRow["HourHandColor"] = Color.Black.ToArgb();
                defaultRow["MinuteHandColor"] = Color.Black.ToArgb();
                defaultRow["SecondHandColor"] = Color.Red.ToArgb();
                dsSetup.Tables["Setup"].Rows.Add(defaultRow);
            }

            // The code writes "EUclock" while the column is named "EUClock"; column lookup by name
            // ignores case when only one column matches, so both resolve to the same column.
            // Colors round-trip as signed ints: for example, Color.Red.ToArgb() is 0xFFFF0000,
            // stored as -65536, and FromArgb(-65536) gives opaque red again.
            clockControl.clockEUclock = Convert.ToBoolean(dsSetup.Tables["Setup"].Rows[0]["EUclock"]);
            clockControl.ClockShowSecondHand = Convert.ToBoolean(dsSetup.Tables["Setup"].Rows[0]["ShowSecondHand"]);
            clockControl.ClockUpdatesPerSecond = Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["UpdatesPerSecond"]);
            clockControl.BackColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["BackColor"]));
            clockControl.ClockBorderColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["BorderColor"]));
            clockControl.ClockFaceColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["FaceColor"]));
            clockControl.ClockScaleColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["ScaleColor"]));
            clockControl.ClockLabelsColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["LabelsColor"]));
            clockControl.ClockTextColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["TextColor"]));
            clockControl.ClockHourHandColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["HourHandColor"]));
            clockControl.ClockMinuteHandColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["MinuteHandColor"]));
            clockControl.ClockSecondHandColor = Color.FromArgb(Convert.ToInt32(dsSetup.Tables["Setup"].Rows[0]["SecondHandColor"]));
        }

        /// <summary>
        /// Relies on Rows[0] existing, which loadClockSetting guarantees on this same instance, so
        /// load must run first. The whole DataSet overwrites Clock.xml.
        /// </summary>
        public void saveClockSetting(ClockCtrl.ClockCtrl clockControl)
        {
            dsSetup.Tables["Setup"].Rows[0]["EUclock"] = clockControl.clockEUclock;
            dsSetup.Tables["Setup"].Rows[0]["ShowSecondHand"] = clockControl.ClockShowSecondHand;
            dsSetup.Tables["Setup"].Rows[0]["UpdatesPerSecond"] = clockControl.ClockUpdatesPerSecond;
            dsSetup.Tables["Setup"].Rows[0]["BackColor"] = clockControl.BackColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["BorderColor"] = clockControl.ClockBorderColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["FaceColor"] = clockControl.ClockFaceColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["ScaleColor"] = clockControl.ClockScaleColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["LabelsColor"] = clockControl.ClockLabelsColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["TextColor"] = clockControl.ClockTextColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["HourHandColor"] = clockControl.ClockHourHandColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["MinuteHandColor"] = clockControl.ClockMinuteHandColor.ToArgb();
            dsSetup.Tables["Setup"].Rows[0]["SecondHandColor"] = clockControl.ClockSecondHandColor.ToArgb();
            dsSetup.WriteXml(Application.StartupPath + "\\Clock.xml");
        }

        /// <summary>
        /// MouseClick and MouseDoubleClick both come here. In full-screen mode any click closes the
        /// form, as does any event once a position has already been recorded.
        /// </summary>
        private void clockCtrl_MouseEvent(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (parentHwnd == IntPtr.Zero)
            {
                if (!this.MousePos.IsEmpty)
                    this.Close();

                if (e.Clicks > 0)
                    this.Close();

                this.MousePos = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// The first move after start only records the position, because MousePos is still empty at
        /// that point.
        /// </summary>
        private void clockCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (parentHwnd == IntPtr.Zero)
            {
                //if they're currently at the same position they were when they started the saver...
                //ignore these events
                if (!MousePos.IsEmpty && MousePos != new Point(e.X, e.Y))
                    Close();
                this.MousePos = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Any key closes the form in full-screen mode; preview mode ignores keys.
        /// </summary>
        private void clockCtrl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (parentHwnd == IntPtr.Zero)
                Close();
        }

        private void frmClock_Load(object sender, System.EventArgs e)
        {
            // Covers only the primary screen, not the other monitors.
            if (parentHwnd == IntPtr.Zero)
                this.Bounds = Screen.PrimaryScreen.Bounds;
            else
            {
                RECT prect = new RECT();
                // The style must gain WS_CHILD before SetParent so that the form behaves as a
                // child window of the preview.
                int Style = GetWindowLong(Handle, GWL_STYLE);

                Style = Style | WS_CHILD; // set this windows's style property to a Child window to the loeader
                SetWindowLong(Handle, GWL_STYLE, Style);

                SetParent(Handle, parentHwnd); // Attach this windows to the preview monitor window.

                // The client rectangle's left and top are 0, and a child's Bounds are relative to
                // the parent's client area. For example, a RECT of (0,0,152,112) becomes
                // Rectangle(0,0,152,112). If the call fails, the form gets a zero size.
                if (GetClientRect(parentHwnd, ref prect)) // we need to show in a small window in preview mode
                    Bounds = new Rectangle(prect.left, prect.top, prect.right - prect.left, prect.bottom - prect.top);
                else
                    Bounds = Rectangle.Empty;
            }
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClock));
            this.dsSetup = new System.Data.DataSet();
            this.dtSetup = new System.Data.DataTable();
            this.dcEUClock = new System.Data.DataColumn();
            this.dcShowSecondHand = new System.Data.DataColumn();
            this.dcUpdatesPerSecond = new System.Data.DataColumn();
            this.dcBackColor = new System.Data.DataColumn();
            this.dcBorderColor = new System.Data.DataColumn();
            this.dcFaceColor = new System.Data.DataColumn();
            this.dcScaleColor = new System.Data.DataColumn();
            this.dcLabelsColor = new System.Data.DataColumn();
            this.dcTextColor = new System.Data.DataColumn();
            this.dcHourHandColor = new System.Data.DataColumn();
            this.dcMinuteHandColor = new System.Data.DataColumn();
            this.dcSecondHandColor = new System.Data.DataColumn();
            this.clockCtrl = new ClockCtrl.ClockCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.dsSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSetup)).BeginInit();
            this.SuspendLayout();
            // 
            // dsSetup
            // 
            this.dsSetup.DataSetName = "NewDataSet";
            this.dsSetup.Tables.AddRange(new System.Data.DataTable[] {
            this.dtSetup});
            // 
            // dtSetup
            // 
            this.dtSetup.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcEUClock,
            this.dcShowSecondHand,
            this.dcUpdatesPerSecond,
            this.dcBackColor,
            this.dcBorderColor,
            this.dcFaceColor,
            this.dcScaleColor,
            this.dcLabelsColor,
            this.dcTextColor,
            this.dcHourHandColor,
            this.dcMinuteHandColor,
            this.dcSecondHandColor});
            this.dtSetup.TableName = "Setup";
            // 
            // dcEUClock
            // 
            this.dcEUClock.ColumnName = "EUClock";
            this.dcEUClock.DataType = typeof(bool);
            // 
            // dcShowSecondHand
            // 
            this.dcShowSecondHand.ColumnName = "ShowSecondHand";
            this.dcShowSecondHand.DataType = typeof(bool);
            // 
            // dcUpdatesPerSecond
            // 
            this.dcUpdatesPerSecond.ColumnName = "UpdatesPerSecond";
            this.dcUpdatesPerSecond.DataType = typeof(int);
            // 
            // dcBackColor
            // 
            this.dcBackColor.ColumnName = "BackColor";
            this.dcBackColor.DataType = typeof(int);
            // 
            // dcBorderColor
            // 
            this.dcBorderColor.ColumnName = "BorderColor";
            this.dcBorderColor.DataType = typeof(int);
            // 
            // dcFaceColor
            // 
            this.dcFaceColor.ColumnName = "FaceColor";
            this.dcFaceColor.DataType = typeof(int);
            // 
            // dcScaleColor
            // 
            this.dcScaleColor.ColumnName = "ScaleColor";
            this.dcScaleColor.DataType = typeof(int);
            // 
            // dcLabelsColor
            // 
            this.dcLabelsColor.ColumnName = "LabelsColor";
            this.dcLabelsColor.DataType = typeof(int);
            // 
            // dcTextColor
            // 
            this.dcTextColor.ColumnName = "TextColor";
            this.dcTextColor.DataType = typeof(int);
            // 
            // dcHourHandColor
            // 
            this.dcHourHandColor.ColumnName = "HourHandColor";
            this.dcHourHandColor.DataType = typeof(int);
            // 
            // dcMinuteHandColor
            // 
            this.dcMinuteHandColor.ColumnName = "MinuteHandColor";
            this.dcMinuteHandColor.DataType = typeof(int);
            // 
            // dcSecondHandColor
            // 
            this.dcSecondHandColor.ColumnName = "SecondHandColor";
            this.dcSecondHandColor.DataType = typeof(int);
            // 
            // clockCtrl
            // 
            this.clockCtrl.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clockCtrl.ClockBorderColor = System.Drawing.Color.Black;
            this.clockCtrl.clockEUclock = true;
            this.clockCtrl.ClockFaceColor = System.Drawing.Color.Blue;
            this.clockCtrl.ClockHourHandColor = System.Drawing.Color.Black;
            this.clockCtrl.ClockLabelsColor = System.Drawing.Color.Black;
            this.clockCtrl.ClockMinuteHandColor = System.Drawing.Color.Black;
            this.clockCtrl.ClockScaleColor = System.Drawing.Color.Black;
            this.clockCtrl.ClockSecondHandColor = System.Drawing.Color.Red;
            this.clockCtrl.ClockShowSecondHand = true;
            this.clockCtrl.ClockTextColor = System.Drawing.Color.Black;
            this.clockCtrl.ClockUpdatesPerSecond = 1;
            this.clockCtrl.Cursor = System.Windows.Forms.Cursors.Default;
            this.clockCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clockCtrl.Location = new System.Drawing.Point(0, 0);
            this.clockCtrl.Name = "clockCtrl";
            this.clockCtrl.Size = new System.Drawing.Size(377, 375);
            this.clockCtrl.TabIndex = 0;
            this.clockCtrl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.clockCtrl_MouseEvent);
            this.clockCtrl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.clockCtrl_MouseEvent);
            this.clockCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.clockCtrl_MouseMove);
            this.clockCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clockCtrl_KeyDown);
            // 
            // frmClock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 375);
            this.Controls.Add(this.clockCtrl);
            this.Cursor = System.Windows.Forms.Cursors.No;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmClock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Clock";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmClock_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSetup)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
