/*
 * Drives single runs of PrideRex.RunWallpaperMode over a folder prepared by Fixture, then checks
 * the saved state and the wallpaper bitmap. The tests cover which list line is shown and how the
 * number advances and wraps, the interval and pause rules, per-line attributes, four-in-one
 * tiling, scaling and colour filters. Each test saves settings and a list first, since the run
 * reads both from the program folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Pririnex.SELREFEN;
using Xunit;
using static SELREFEN.Tests.Fixture;

namespace SELREFEN.Tests
{
    /// <summary>SELREFENRun.exe: each run of it, and the conversion rules the runs rest on.</summary>
    public class RunTests
    {
        static void AssertColor(int r, int g, int b, Color c)
        {
            // Each channel may differ by 2, so rounding in scaling and filters does not fail the
            // check.
            Assert.True(Math.Abs(c.R - r) <= 2 && Math.Abs(c.G - g) <= 2 && Math.Abs(c.B - b) <= 2,
                "expected " + r + "," + g + "," + b + " got " + c);
        }

        /// <summary>Top-left, top-right, bottom-left and bottom-right of a 640x480 wallpaper.</summary>
        static void AssertQuarters(string dir, params Color[] colors)
        {
            // For i = 0..3 the points are (160,120), (480,120), (160,360) and (480,360), the
            // centres of the four 320x240 quarters.
            using (Bitmap w = Wallpaper(dir))
                for (int i = 0; i < 4; i++)
                    Assert.Equal(colors[i].ToArgb(), w.GetPixel(160 + 320 * (i % 2), 120 + 240 * (i / 2)).ToArgb());
        }

        /// <summary>Runs one list line over saved settings and returns the wallpaper it wrote.</summary>
        static Bitmap ConvertLine(string dir, string line)
        {
            Save(dir, tc => tc.CurrentImageNo = -1);
            List(dir, line);
            Assert.True(Run(dir));
            return Wallpaper(dir);
        }

        [Fact]
        public void EachRunShowsTheNextPictureAndWrapsToTheTop()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 400, 300, Color.Red);
            string b = Picture(dir, "b.jpg", 300, 400, Color.Blue, ImageFormat.Jpeg);
            Save(dir, tc => { });
            List(dir, a, b);

            string[] shown = new string[3];
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Run(dir));
                PrideRex tc = Load(dir);
                shown[i] = tc.CurrentImagePath;
                Assert.NotEqual("", tc.ChangedDate);
                using (Bitmap w = Wallpaper(dir)) Assert.Equal(new Size(640, 480), w.Size);
            }
            // With two lines, the third run wraps back to a and leaves the number at 0.
            Assert.Equal(new[] { a, b, a }, shown);
            Assert.True(File.Exists(Path.Combine(dir, "SELREFEN_" + Environment.UserName + ".BMP")));
            Assert.Equal(0, Load(dir).CurrentImageNo);
        }

        [Fact]
        public void AnEmptyListFailsWithTheNumberReset()
        {
            string dir = NewFolder();
            Save(dir, tc => tc.CurrentImageNo = 5);
            List(dir);
            Assert.False(Run(dir));
            Assert.Equal(-1, Load(dir).CurrentImageNo);
            Assert.False(File.Exists(Load(dir).TempWallpaperFilename));
        }

        [Fact]
        public void AttributesOfALineOverrideTheSavedSettingsForThatPictureOnly()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 400, 300, Color.FromArgb(200, 100, 0));
            Save(dir, tc => { tc.ImageSize = 3; });
            // The first line's attributes, with spaces and a lower-case g, are stored normalised
            // as "S=2,G=1,B=5". The second line has none and falls back to the saved size 3.
            List(dir, a + " ;S=2, g=1,B=5", a);

            Assert.True(Run(dir));
            Assert.Equal("S=2,G=1,B=5", Load(dir).CurrentImageAttr);
            using (Bitmap w = Wallpaper(dir))
            {
                Assert.Equal(new Size(640, 480), w.Size);
                // From (200,100,0), G=1 gives the mean 100 in every channel, and B=5 halves it to
                // 50.
                AssertColor(50, 50, 50, w.GetPixel(320, 240));
            }
            Assert.True(Run(dir));
            using (Bitmap w = Wallpaper(dir))
            {
                // Size 3 gives 800x600, so the centre is (400,300) and the colour is untouched.
                Assert.Equal(new Size(800, 600), w.Size);
                AssertColor(200, 100, 0, w.GetPixel(400, 300));
            }
        }

        [Fact]
        public void FourInOneDrawsFourPicturesIntoTheQuarters()
        {
            string dir = NewFolder();
            Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
            string[] lines = new string[4];
            for (int i = 0; i < 4; i++) lines[i] = Picture(dir, i + ".png", 200, 150, colors[i]);
            Save(dir, tc => tc.Use4in1 = 1);
            List(dir, lines);

            Assert.True(Run(dir));
            PrideRex after = Load(dir);
            Assert.True(after.CurrentImageIs4in1);
            Assert.Equal(lines[0], after.CurrentImagePath);
            // The saved number is the line of the last of the four pictures, 3, while the path
            // shown is the first.
            Assert.Equal(3, after.CurrentImageNo);
            AssertQuarters(dir, colors);
        }

        [Fact]
        public void FourInOneSkipsMissingPicturesAndWrapsToTheTop()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 200, 150, Color.Red);
            string b = Picture(dir, "b.png", 200, 150, Color.Blue);
            Save(dir, tc => { tc.Use4in1 = 1; tc.CurrentImageNo = -1; });
            List(dir, a, Path.Combine(dir, "gone.png"), b, a + ";G=1");

            Assert.True(Run(dir));
            AssertQuarters(dir, Color.Red, Color.Blue, Color.Red, Color.Red);
            // The saved number is the line of the fourth picture, so the next run starts after it.
            Assert.Equal(0, Load(dir).CurrentImageNo);
        }

        [Fact]
        public void CountdownChangesOnEveryNthRun()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 40, 30, Color.Red);
            Save(dir, tc => { tc.IntervalMode = 1; tc.CountDownInterval = 3; });
            List(dir, a, a, a);

            int[] numbers = new int[4];
            for (int i = 0; i < 4; i++)
            {
                Assert.True(Run(dir));
                numbers[i] = Load(dir).CurrentImageNo;
            }
            Assert.Equal(new[] { 0, 0, 0, 1 }, numbers);
        }

        [Fact]
        public void ElapsedTimeWaitsForTheHoursAndPauseChangesNothing()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 40, 30, Color.Red);
            List(dir, a);

            Save(dir, tc => { tc.IntervalMode = 2; tc.ElapsedTimeInterval = 12; tc.ChangedDate = DateTime.Now.AddHours(-11).ToString(); });
            // Only 11 of the 12 hours have passed, so the run still returns true but the number
            // stays at -1.
            Assert.True(Run(dir));
            Assert.Equal(-1, Load(dir).CurrentImageNo);

            // Save loads first, so mode 2 and the 12 hours carry over. IsHold false pauses, and
            // even an empty change date then forces no change and writes no wallpaper.
            Save(dir, tc => { tc.IsHold = false; tc.ChangedDate = ""; });
            Assert.True(Run(dir));
            Assert.Equal(-1, Load(dir).CurrentImageNo);
            Assert.False(File.Exists(Load(dir).TempWallpaperFilename));

            Save(dir, tc => { tc.IsHold = true; tc.ChangedDate = DateTime.Now.AddHours(-13).ToString(); });
            Assert.True(Run(dir));
            Assert.Equal(0, Load(dir).CurrentImageNo);
        }

        [Fact]
        public void KeepRatioCentresThePictureAndBordersItInTheDesktopColour()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 400, 200, Color.Red);
            int r = 0, g = 0, b = 0;
            // The border colour is read from PrideRex, so the test follows whatever the desktop
            // colour currently is.
            new PrideRex(dir).GetDesktopBackgroundColor(ref r, ref g, ref b);

            // A 400x200 picture at 2:1 on 640x480 scales to 640x320, centred from row 80 to row
            // 399. So rows 81 and 240 are red, and rows 78 and 402 are border.
            using (Bitmap w = ConvertLine(dir, a + ";A=2,D=1"))
            {
                AssertColor(255, 0, 0, w.GetPixel(320, 240));
                AssertColor(255, 0, 0, w.GetPixel(320, 81));
                AssertColor(r, g, b, w.GetPixel(320, 78));
                AssertColor(r, g, b, w.GetPixel(320, 402));
            }
            using (Bitmap w = ConvertLine(dir, a + ";A=2,D=0"))
                Assert.NotEqual(Color.FromArgb(r, g, b).ToArgb(), w.GetPixel(320, 10).ToArgb());
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void CropAndStretchFillTheWholeWallpaper(int align)
        {
            string dir = NewFolder();
            // 3:2 on 4:3: a crop must take the full height and cut the width.
            string a = Picture(dir, "a.png", 960, 640, Color.Red);
            using (Bitmap w = ConvertLine(dir, a + ";A=" + align))
            {
                AssertColor(255, 0, 0, w.GetPixel(0, 0));
                // Both corners red means no border remains at either align value.
                AssertColor(255, 0, 0, w.GetPixel(639, 479));
            }
        }

        [Fact]
        public void SizeZeroKeepsThePictureSizeAndSizeOneTakesTheScreen()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.gif", 123, 77, Color.Red, ImageFormat.Gif);
            using (Bitmap w = ConvertLine(dir, a + ";S=0")) Assert.Equal(new Size(123, 77), w.Size);
            using (Bitmap w = ConvertLine(dir, a + ";S=1")) Assert.Equal(Screen.PrimaryScreen.Bounds.Size, w.Size);
        }

        [Theory]
        [InlineData("G=1", 100, 100, 100)]
        [InlineData("G=2", 135, 115, 90)]
        [InlineData("G=2,B=5", 67, 57, 45)]
        [InlineData("B=3", 60, 30, 0)]
        public void FiltersAndBrightnessChangeThePixels(string attributes, int r, int g, int b)
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.bmp", 40, 30, Color.FromArgb(200, 100, 0), ImageFormat.Bmp);
            using (Bitmap w = ConvertLine(dir, a + ";S=0," + attributes)) AssertColor(r, g, b, w.GetPixel(20, 15));
        }

        [Fact]
        public void AnUnsupportedOrMissingPictureFails()
        {
            string dir = NewFolder();
            Save(dir, tc => { });
            // Neither notes.txt nor gone.png is a picture the run can open, and each one makes it
            // return false.
            List(dir, Path.Combine(dir, "notes.txt"));
            Assert.False(Run(dir));
            List(dir, Path.Combine(dir, "gone.png"));
            Assert.False(Run(dir));
        }
    }
}
