/*
 * Builds each test's world on disk: a unique temp folder that serves as both program folder and
 * picture folder, solid-colour pictures, saved settings and a raw list file. It then runs PrideRex
 * against that folder and reads back the wallpaper it wrote. The reflection helpers reach the
 * windows' private controls and event handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Pririnex.SELREFEN;

namespace SELREFEN.Tests
{
    /// <summary>Picture folders, saved settings and private members for the tests.</summary>
    static class Fixture
    {
        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets its own
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), "selrefen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Picture(string dir, string name, int width, int height, Color color, ImageFormat format = null)
        {
            string path = Path.Combine(dir, name);
            // Creates any subfolder named in name, such as "sub" in "sub/c.bmp".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
                bmp.Save(path, format ?? ImageFormat.Png);
            }
            return path;
        }

        /// <summary>Saves settings beside the program folder dir the way the settings window does.</summary>
        public static void Save(string dir, Action<PrideRex> set)
        {
            // Loading first keeps whatever an earlier Save wrote. Only the path, size 2 (a 640x480
            // wallpaper in the run tests) and four-in-one off are reset before set runs.
            PrideRex tc = new PrideRex(dir);
            tc.GetSettingFromConfig();
            tc.TargetPath = dir;
            tc.ImageSize = 2;
            tc.Use4in1 = 0;
            set(tc);
            tc.SaveSettingToConfig();
        }

        public static void List(string dir, params string[] lines)
        {
            File.WriteAllLines(new PrideRex(dir).DATFilename, lines);
        }

        /// <summary>What SELREFENRun.exe does in the program folder dir.</summary>
        public static bool Run(string dir)
        {
            return new PrideRex(dir).RunWallpaperMode();
        }

        public static PrideRex Load(string dir)
        {
            PrideRex tc = new PrideRex(dir);
            tc.GetSettingFromConfig();
            return tc;
        }

        public static Bitmap Wallpaper(string dir)
        {
            // Copies the bitmap and disposes the one read from the file, so the file is not held
            // open and the next run can overwrite it.
            using (Bitmap bmp = new Bitmap(new PrideRex(dir).TempWallpaperFilename)) return new Bitmap(bmp);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Call(object o, string name)
        {
            // The two nulls fill the sender and EventArgs parameters of an event handler.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, null });
        }
    }
}
