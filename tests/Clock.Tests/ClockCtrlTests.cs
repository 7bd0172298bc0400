/*
 * Renders a ClockCtrl off screen into a bitmap and checks its pixels. newClock gives the parts
 * distinct colours, and count and width find those colours within near's tolerance. One test
 * checks that the parts appear and that the second hand goes when hidden. The other compares the
 * width of the time text in the two clock forms.
 */
using System;
using System.Drawing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Clock.Tests
{
    public class ClockCtrlTests
    {
        private static ClockCtrl.ClockCtrl newClock()
        {
            return new ClockCtrl.ClockCtrl
            {
                Size = new Size(400, 400),
                BackColor = Color.White,
                ClockBorderColor = Color.Orange,
                ClockFaceColor = Color.FromArgb(255, 255, 224),
                ClockScaleColor = Color.Gray,
                ClockLabelsColor = Color.Purple,
                ClockTextColor = Color.Brown,
                ClockHourHandColor = Color.Red,
                ClockMinuteHandColor = Color.Green,
                ClockSecondHandColor = Color.Blue,
            };
        }

        private static Bitmap draw(ClockCtrl.ClockCtrl clock)
        {
            Bitmap bitmap = new Bitmap(clock.Width, clock.Height);
            // DrawToBitmap runs the control's paint code without showing it, so DateTime.Now at
            // this call decides where the hands land.
            clock.DrawToBitmap(bitmap, new Rectangle(Point.Empty, clock.Size));
            return bitmap;
        }

        private static bool near(Color pixel, Color color)
        {
            // The summed R, G and B differences must stay under 40. For example, (160, 40, 45)
            // against Brown (165, 42, 42) differs by 5 + 2 + 3 = 10 and matches.
            return Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 40;
        }

        private static int count(Bitmap bitmap, Color color)
        {
            int found = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (near(bitmap.GetPixel(x, y), color))
                        found++;
            return found;
        }

        /// <summary>The width of the columns that hold a pixel of the colour.</summary>
        private static int width(Bitmap bitmap, Color color)
        {
            int left = bitmap.Width, right = -1;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (near(bitmap.GetPixel(x, y), color))
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                    }
            // With no matching pixel, right stays -1 and left stays the width, so the result is
            // minus the bitmap width.
            return right - left + 1;
        }

        [Fact]
        public void DrawsEachPartInItsColourAndTheSecondHandOnlyWhenShown()
        {
            ClockCtrl.ClockCtrl clock = newClock();
            clock.ClockShowSecondHand = true;
            using (Bitmap bitmap = draw(clock))
            {
                foreach (Color color in new[] { Color.Orange, clock.ClockFaceColor, Color.Gray, Color.Purple, Color.Brown, Color.Red, Color.Green, Color.Blue })
                    Assert.True(count(bitmap, color) > 20, color.ToString());
            }

            clock.ClockShowSecondHand = false;
            using (Bitmap bitmap = draw(clock))
            {
                // Only the second hand is blue, so no blue may remain once it is hidden, while the
                // green minute hand still shows.
                Assert.Equal(0, count(bitmap, Color.Blue));
                Assert.True(count(bitmap, Color.Green) > 20);
            }
        }

        [Fact]
        public void StandardClockAddsAmOrPmToTheTimeThatTheEuClockShows()
        {
            ClockCtrl.ClockCtrl clock = newClock();
            clock.clockEUclock = true;
            int euWidth;
            using (Bitmap bitmap = draw(clock))
                euWidth = width(bitmap, Color.Brown);
            clock.clockEUclock = false;
            using (Bitmap bitmap = draw(clock))
                Assert.True(width(bitmap, Color.Brown) > euWidth * 1.2, euWidth.ToString());
        }
    }
}
