/*
 * Reads a zip archive, keeps its .clip and .anim entries, and sorts each clip into a group keyed
 * by three properties read from the clip itself. SerialiseClipLists then writes one list file per
 * group. Initialise must run first, because it creates the collection that SerialiseClipLists
 * walks, and each call starts afresh. Each clip entry is extracted to a temporary file so Clip can
 * open it by path. A one-clip ClipGroup is built from its properties and merged into
 * ClipGroupCollection, and then the temporary file is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using LORVIVIO.ManagedRage;

namespace LORVIVIO.Suite.Clips
{
    public static class ClipManager
    {
        #region Constants

        /// <summary>
        /// Every property name read from a clip carries this suffix.
        /// </summary>
        private const string PROPERTY_SUFFIX = "_DO_NOT_RESOURCE";
        private const string PROPERTY_COMPRESSION_TEMPLATE = "Compressionfile" + PROPERTY_SUFFIX;
        private const string PROPERTY_LINEAR_COMPRESSION = "LinearCompression" + PROPERTY_SUFFIX;
        private const string PROPERTY_SKELETON_FILE = "Skelfile" + PROPERTY_SUFFIX;
        private const string PROPERTY_ADDITIVE = "Additive" + PROPERTY_SUFFIX;
        #endregion // Constants

        #region Boot strapping

        private static List<ZipEntry> _ClipFiles;
        private static List<ZipEntry> _AnimFiles;

        private static ClipGroupCollection _ClipGroups;

        #endregion // Boot strapping

        public static void Initialise(string zipFilename)
        {
            Console.WriteLine("Unpacking files from {0}...", zipFilename);
            _ClipFiles = new List<ZipEntry>();
            _AnimFiles = new List<ZipEntry>();
            _ClipGroups = new ClipGroupCollection();

            using (ZipFile zip = ZipFile.Read(zipFilename))
            {
                foreach (ZipEntry entry in zip.Entries)
                {
                    // EndsWith here is case-sensitive, so an entry named X.CLIP matches neither
                    // branch and is skipped.
                    if (entry.FileName.EndsWith(".clip"))
                    {
                        _ClipFiles.Add(entry);

                        // Read the clip's grouping properties from a temporary copy, then merge it
                        // in as a group of one.
                        string clipPath = Path.GetTempFileName();
                        using (FileStream clipStream = File.Create(clipPath))
                        {
                            entry.Extract(clipStream);
                        }
                        Clip clip = new Clip(clipPath);
                        ClipGroup clipGroup = new ClipGroup();
                        clipGroup.CompressionTemplate = clip.GetProperty(PROPERTY_COMPRESSION_TEMPLATE);
                        clipGroup.SkeletonFile = clip.GetProperty(PROPERTY_SKELETON_FILE);
                        // Only an exact, ordinal match with "true" sets the flag, so "True" gives
                        // false.
                        clipGroup.Additive = clip.GetProperty(PROPERTY_ADDITIVE) == "true";
                        clipGroup.ClipFiles.Add(entry.FileName);
                        // A clip whose three properties match an existing group is appended to
                        // that group, and the new group is dropped.
                        _ClipGroups.AddOrMerge(ref clipGroup);
                        DeleteClipFile(clipPath);
                    }
                    else if (entry.FileName.EndsWith(".anim"))
                    {
                        _AnimFiles.Add(entry);
                    }
                }
            }
        }

        public static bool SerialiseClipLists(string outputDir)
        {
            // Groups come out in the order their first clip appeared in the archive.
            foreach (ClipGroup clipFileGrp in _ClipGroups)
            {
                clipFileGrp.WriteClipList(outputDir);
            }
            // Returns true whenever the loop finishes; an exception from WriteClipList propagates
            // instead.
            return true;
        }

        #region Private Static Functions

        private static void DeleteClipFile(string path)
        {
            File.Delete(path);
        }

        #endregion // Private Static Functions
    } // ClipManager

    internal class ClipGroupCollection : IEnumerable<ClipGroup>
    {
        #region Variables
        private List<ClipGroup> _Items = new List<ClipGroup>();
        #endregion // Variables

        #region IEnumerable interface implementation

        /// <summary>
        /// Two groups match when Additive, CompressionTemplate and SkeletonFile are all equal, with
        /// strings compared ordinally; the clip lists play no part.
        /// </summary>
        public bool Contains(ref ClipGroup inClipGroup)
        {
            foreach (ClipGroup clipGroup in _Items)
            {
                if (clipGroup.Additive == inClipGroup.Additive && clipGroup.CompressionTemplate == inClipGroup.CompressionTemplate && clipGroup.SkeletonFile == inClipGroup.SkeletonFile)
                {
                    return true;
                }
            }
            return false;
        }

        public bool AddIfUnique(ref ClipGroup inClipGroup)
        {
            if (!this.Contains(ref inClipGroup))
            {
                _Items.Add(inClipGroup);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Groups enter the collection only through AddOrMerge or AddIfUnique, and both refuse a
        /// second group with the same key. So at most one group matches, and the loop, which has no
        /// break, still merges once. For example, a.clip and b.clip, both with template T, skeleton
        /// S and additive false, end as one group listing a.clip then b.clip.
        /// </summary>
        public void AddOrMerge(ref ClipGroup inClipGroup)
        {
            bool bMerge = false;
            // Check the collection for a potential template to merge with
            foreach (ClipGroup clipGroup in _Items)
            {
                if (clipGroup.Additive == inClipGroup.Additive && clipGroup.CompressionTemplate == inClipGroup.CompressionTemplate &&
                    clipGroup.SkeletonFile == inClipGroup.SkeletonFile)
                {
                    clipGroup.ClipFiles.AddRange(inClipGroup.ClipFiles);
                    bMerge = true;
                }
            }

            if (!bMerge)
            {
                _Items.Add(inClipGroup);
            }
        }

        public IEnumerator<ClipGroup> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion // IEnumerable interface implementation
    } // ClipGroupCollection
} // LORVIVIO.Suite.Clips
