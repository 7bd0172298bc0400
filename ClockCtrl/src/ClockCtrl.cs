/*
 * Paints an analog clock from a fresh read of DateTime.Now on every repaint and keeps no time
 * state of its own. InitializeComponent creates the timer and the constructor starts it; each tick
 * only invalidates the control. The property setters store into private fields and invalidate, and
 * OnPaint reads those fields. OnPaint places the scale, labels and hands through pointAt, the
 * hands by way of drawHand.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ClockCtrl
{
    /// <summary>
    /// Draws an analog clock with the current time. A timer repaints it ClockUpdatesPerSecond
    /// times a second, and every setter repaints at once, so the setup dialog's preview follows
    /// each edit.
    /// </summary>
    public class ClockCtrl : UserControl
    {
        /// <summary>
        /// Container that owns the timer, so disposing it releases the timer too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Timer timer;

        private bool euClock = true;
        private bool showSecondHand = true;
        private int updatesPerSecond = 1;
        private Color borderColor = Color.Black;
        private Color faceColor = Color.White;
        private Color scaleColor = Color.Black;
        private Color labelsColor = Color.Black;
        private Color textColor = Color.Black;
        private Color hourHandColor = Color.Black;
        private Color minuteHandColor = Color.Black;
        private Color secondHandColor = Color.Red;

        public ClockCtrl()
        {
            InitializeComponent();
            // Transparent back colours, such as loadClockSetting's default, are allowed; the key
            // events need the control to take focus.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            // Paints into an off-screen buffer first, so the timer's repaints do not flicker.
            DoubleBuffered = true;
            // Ticks begin as soon as the control is built, at the 1000 ms start interval until
            // ClockUpdatesPerSecond changes it.
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The container, and with it the timer, is released only on an explicit Dispose, not
            // from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The interval is taken from updatesPerSecond's start value, 1, so it is 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timer = new Timer(components);

            timer.Interval = 1000 / updatesPerSecond;
            timer.Tick += new System.EventHandler(timer_Tick);

            Name = "ClockCtrl";
            Size = new System.Drawing.Size(200, 200);
        }

        /// <summary>
        /// True shows the time in 24-hour form (the EU clock), false in 12-hour form with AM/PM.
        /// </summary>
        public bool clockEUclock
        {
            get { return euClock; }
            set { euClock = value; Invalidate(); }
        }

        public bool ClockShowSecondHand
        {
            get { return showSecondHand; }
            set { showSecondHand = value; Invalidate(); }
        }

        public int ClockUpdatesPerSecond
        {
            get { return updatesPerSecond; }
            set
            {
                updatesPerSecond = value;
                // Valid values are 1 to 1000. The integer division gives 40 ms for 25 and 333 ms
                // for 3. A value of 0 throws DivideByZeroException. Values above 1000 give an
                // interval of 0, which the Windows Forms timer refuses with
                // ArgumentOutOfRangeException.
                timer.Interval = 1000 / value;
                Invalidate();
            }
        }

        public Color ClockBorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Color ClockFaceColor
        {
            get { return faceColor; }
            set { faceColor = value; Invalidate(); }
        }

        public Color ClockScaleColor
        {
            get { return scaleColor; }
            set { scaleColor = value; Invalidate(); }
        }

        public Color ClockLabelsColor
        {
            get { return labelsColor; }
            set { labelsColor = value; Invalidate(); }
        }

        public Color ClockTextColor
        {
            get { return textColor; }
            set { textColor = value; Invalidate(); }
        }

        public Color ClockHourHandColor
        {
            get { return hourHandColor; }
            set { hourHandColor = value; Invalidate(); }
        }

        public Color ClockMinuteHandColor
        {
            get { return minuteHandColor; }
            set { minuteHandColor = value; Invalidate(); }
        }

        public Color ClockSecondHandColor
        {
            get { return secondHandColor; }
            set { secondHandColor = value; Invalidate(); }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DateTime now = DateTime.Now;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The clock is centred and sized to the smaller side of the control.
            float radius = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 2;
            // Below a radius of 10 pixels, only the background from base.OnPaint is drawn. In a
            // 400 by 400 control the radius is 198 and the face radius 186.12, which leaves a
            // border ring about 12 pixels wide.
            if (radius < 10)
                return;
            PointF center = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            float faceRadius = radius * 0.94f;

            using (Brush borderBrush = new SolidBrush(borderColor))
                g.FillEllipse(borderBrush, center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
            using (Brush faceBrush = new SolidBrush(faceColor))
                g.FillEllipse(faceBrush, center.X - faceRadius, center.Y - faceRadius, 2 * faceRadius, 2 * faceRadius);

            // 60 minute marks, longer and thicker at the hours.
            using (Pen minutePen = new Pen(scaleColor, Math.Max(1f, radius / 100)))
            using (Pen hourPen = new Pen(scaleColor, Math.Max(2f, radius / 40)))
            {
                // Mark n lies at n times 6 degrees. Every fifth mark (0, 5 … 55) starts at 0.84 of
                // the face radius instead of 0.9. With radius 198 the pens are 4.95 and 1.98
                // pixels wide.
                for (int mark = 0; mark < 60; mark++)
                {
                    bool hourMark = mark % 5 == 0;
                    g.DrawLine(hourMark ? hourPen : minutePen,
                        pointAt(center, faceRadius * (hourMark ? 0.84f : 0.9f), mark * 6),
                        pointAt(center, faceRadius * 0.96f, mark * 6));
                }
            }

            using (StringFormat centered = new StringFormat())
            {
                centered.Alignment = StringAlignment.Center;
                centered.LineAlignment = StringAlignment.Center;

                using (Font labelsFont = new Font(Font.FontFamily, radius / 8, FontStyle.Bold, GraphicsUnit.Pixel))
                using (Brush labelsBrush = new SolidBrush(labelsColor))
                {
                    // Hour h sits at h times 30 degrees, so 12 lands at 360 (the top) and 3 at 90
                    // (the right).
                    for (int hour = 1; hour <= 12; hour++)
                        g.DrawString(hour.ToString(), labelsFont, labelsBrush, pointAt(center, faceRadius * 0.7f, hour * 30), centered);
                }

                // The invariant culture fixes the separators and the AM and PM designators
                // whatever the machine's culture. The 12-hour form is three characters longer:
                // 03:30:15 PM against 15:30:15.
                string text = now.ToString(euClock ? "HH:mm:ss" : "hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
                using (Font textFont = new Font(Font.FontFamily, radius / 10, FontStyle.Bold, GraphicsUnit.Pixel))
                using (Brush textBrush = new SolidBrush(textColor))
                    g.DrawString(text, textFont, textBrush, new PointF(center.X, center.Y + faceRadius * 0.4f), centered);
            }

            // The hour hand moves on with the minutes, and the second hand with the milliseconds.
            float seconds = now.Second + now.Millisecond / 1000f;
            float minutes = now.Minute + seconds / 60;
            // Hour % 12 puts 15:30 where 3:30 is. At 15:30:15.500, seconds is 15.5, minutes 30.258
            // and hours 3.504. The hands then point at 105.1, 181.5 and 93 degrees.
            float hours = now.Hour % 12 + minutes / 60;
            // The hands are drawn hour, minute, second, so a later hand lies over an earlier one
            // where they cross.
            drawHand(g, center, hourHandColor, radius / 14, faceRadius * 0.5f, hours * 30);
            drawHand(g, center, minuteHandColor, radius / 22, faceRadius * 0.75f, minutes * 6);
            if (showSecondHand)
                drawHand(g, center, secondHandColor, Math.Max(2f, radius / 60), faceRadius * 0.85f, seconds * 6);
        }

        private static void drawHand(Graphics g, PointF center, Color color, float width, float length, float angle)
        {
            using (Pen handPen = new Pen(color, width))
            {
                handPen.StartCap = LineCap.Round;
                handPen.EndCap = LineCap.Round;
                g.DrawLine(handPen, center, pointAt(center, length, angle));
            }
        }

        /// <summary>
        /// The point at the given distance from the centre, at an angle in degrees clockwise from
        /// twelve o'clock.
        /// </summary>
        private static PointF pointAt(PointF center, float distance, float angle)
        {
            // Screen y grows downwards, so the cosine is subtracted. Angle 0 gives the point
            // straight above the centre, 90 the point to its right and 180 the one below.
            double radians = angle * Math.PI / 180;
            return new PointF(center.X + distance * (float)Math.Sin(radians), center.Y - distance * (float)Math.Cos(radians));
        }
    }
}
