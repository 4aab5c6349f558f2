/*
 * Checks how a clip group writes its list. The expected file name joins the compression template
 * and skeleton names, without folders or extensions, with 1 for additive. A repeated write
 * replaces the file, and an emptied group still writes an empty file at that path.
 */
using System.IO;
using Xunit;

namespace LORVIVIO.Suite.Clips.Tests
{
    public class ClipGroupTests
    {
        [Fact]
        public void WriteClipListOverwritesOneClipPerLineAndEmptyGroupWritesEmptyFile()
        {
            string outputDir = Directory.CreateTempSubdirectory().FullName;
            ClipGroup clipGroup = new ClipGroup();
            clipGroup.CompressionTemplate = "templates/Default_Compress.txt";
            clipGroup.SkeletonFile = "skel/biped.skel";
            clipGroup.Additive = true;
            clipGroup.ClipFiles.Add("anims/walk.clip");
            clipGroup.ClipFiles.Add("anims/run.clip");
            string listPath = Path.Combine(outputDir, "Default_Compress@biped@1.cliplist");

            clipGroup.WriteClipList(outputDir);
            // The second call must overwrite, not append, or the clips would appear twice.
            clipGroup.WriteClipList(outputDir);
            Assert.Equal(new[] { "anims/walk.clip", "anims/run.clip" }, File.ReadAllLines(listPath));

            clipGroup.ClipFiles.Clear();
            clipGroup.WriteClipList(outputDir);
            Assert.Equal("", File.ReadAllText(listPath));
            Assert.Single(Directory.GetFiles(outputDir));
        }
    }
}
