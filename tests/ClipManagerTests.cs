/*
 * Builds two small zip archives, loads each through ClipManager.Initialise and checks the lists
 * that SerialiseClipLists writes. Clips are expected to group by compression template, skeleton
 * and additive flag, and to keep archive order within a list. A second Initialise is expected to
 * replace the groups of the first.
 */
using System.IO;
using Ionic.Zip;
using Xunit;

namespace LORVIVIO.Suite.Clips.Tests
{
    public class ClipManagerTests
    {
        /// <summary>
        /// Each entry is read as Name=Value lines, so these two lines give a clip its compression
        /// template and skeleton; some entries add the additive flag after them.
        /// </summary>
        private const string BIPED = "Compressionfile_DO_NOT_RESOURCE=Default_Compress.txt\nSkelfile_DO_NOT_RESOURCE=biped.skel\n";

        [Fact]
        public void InitialiseGroupsArchiveClipsAndSerialiseWritesOneListPerGroup()
        {
            string workDir = Directory.CreateTempSubdirectory().FullName;
            string clipsZip = Path.Combine(workDir, "clips.zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("anims/walk.clip", BIPED);
                zip.AddEntry("anims/run.clip", BIPED + "Additive_DO_NOT_RESOURCE=false\n");
                zip.AddEntry("anims/lean.clip", BIPED + "Additive_DO_NOT_RESOURCE=true\n");
                zip.AddEntry("anims/walk.anim", BIPED);
                // Neither this entry nor the .anim and .txt ones appear in the expected lists, and
                // the count of two files shows none forms a group of its own.
                zip.AddEntry("anims/JUMP.CLIP", "Compressionfile_DO_NOT_RESOURCE=Other.txt\n");
                zip.AddEntry("readme.txt", BIPED);
                zip.Save(clipsZip);
            }
            string emptyZip = Path.Combine(workDir, "empty.zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("readme.txt", BIPED);
                zip.Save(emptyZip);
            }

            string outputDir = Directory.CreateDirectory(Path.Combine(workDir, "out")).FullName;
            ClipManager.Initialise(clipsZip);
            Assert.True(ClipManager.SerialiseClipLists(outputDir));
            Assert.Equal(2, Directory.GetFiles(outputDir).Length);
            Assert.Equal(new[] { "anims/walk.clip", "anims/run.clip" }, File.ReadAllLines(Path.Combine(outputDir, "Default_Compress@biped@0.cliplist")));
            Assert.Equal(new[] { "anims/lean.clip" }, File.ReadAllLines(Path.Combine(outputDir, "Default_Compress@biped@1.cliplist")));

            string emptyOutputDir = Directory.CreateDirectory(Path.Combine(workDir, "empty")).FullName;
            ClipManager.Initialise(emptyZip);
            Assert.True(ClipManager.SerialiseClipLists(emptyOutputDir));
            // An archive holding no clip entries still reports success and writes nothing.
            Assert.Empty(Directory.GetFiles(emptyOutputDir));
        }
    }
}
