/*
 * Builds pictures in a temp folder, saves settings pointing at that folder and asks
 * PrideRex.SaveSettingToDAT to scan it into the list file. The tests check which files land in the
 * list, how many, and what happens when there are none.
 */
using System.Drawing;
using System.IO;
using Pririnex.SELREFEN;
using Xunit;
using static SELREFEN.Tests.Fixture;

namespace SELREFEN.Tests
{
    /// <summary>壁紙リストの作成 saves the settings and has PrideRex scan the folder into the list.</summary>
    public class ListTests
    {
        static string[] MakeList(string dir, bool subFolders, int max, bool shuffle = false)
        {
            Save(dir, tc => { tc.SearchSubFolder = subFolders; tc.MaxWallpapers = max; tc.ShuffleDAT = shuffle; });
            PrideRex window = Load(dir);
            Assert.True(window.SaveSettingToDAT());
            string[] lines = File.ReadAllLines(window.DATFilename);
            // Sorted because shuffling and folder scan order would otherwise make the line order
            // vary.
            System.Array.Sort(lines);
            return lines;
        }

        [Fact]
        public void TheListHoldsThePicturesOfTheFolderAndItsSubfolders()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 4, 3, Color.Red);
            // The upper-case .JPEG extension is expected in the list, while notes.txt is not.
            string b = Picture(dir, "b.JPEG", 4, 3, Color.Red);
            string c = Picture(dir, Path.Combine("sub", "c.bmp"), 4, 3, Color.Red);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "");

            Assert.Equal(new[] { a, b, c }, MakeList(dir, true, 9999999, true));
            Assert.Equal(new[] { a, b }, MakeList(dir, false, 9999999));
            // A maximum of 1 cuts the three pictures down to one line.
            Assert.Single(MakeList(dir, true, 1));
        }

        [Fact]
        public void AnEmptyFolderFailsAndLeavesTheOldList()
        {
            string dir = NewFolder();
            // The program folder dir keeps the settings, while TargetPath points at a second,
            // empty folder.
            Save(dir, tc => tc.TargetPath = NewFolder());
            List(dir, "old.png");
            Assert.False(Load(dir).SaveSettingToDAT());
            Assert.Equal(new[] { "old.png" }, File.ReadAllLines(new PrideRex(dir).DATFilename));

            Save(dir, tc => tc.TargetPath = Path.Combine(dir, "missing"));
            Assert.False(Load(dir).SaveSettingToDAT());
        }
    }
}
