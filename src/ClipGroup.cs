/*
 * Holds clip file names that share a compression template, skeleton file and additive flag, and
 * writes them to a text file, one name per line, whose name encodes those three settings.
 */
using System.Collections.Generic;
using System.IO;

namespace LORVIVIO.Suite.Clips
{
    public class ClipGroup
    {
        #region Members

        /// <summary>
        /// Created empty by the constructor. The setter can replace it, and WriteClipList writes
        /// the entries in list order.
        /// </summary>
        private List<string> _ClipFiles;
        private string _CompressionTemplate;
        private string _SkeletonFile;
        private bool _Additive;

        #endregion // Members

        #region Properties

        public List<string> ClipFiles
        {
            get { return _ClipFiles; }
            set { _ClipFiles = value; }
        }

        public string CompressionTemplate
        {
            get { return _CompressionTemplate; }
            set { _CompressionTemplate = value; }
        }

        public string SkeletonFile
        {
            get { return _SkeletonFile; }
            set { _SkeletonFile = value; }
        }

        public bool Additive
        {
            get { return _Additive; }
            set { _Additive = value; }
        }
        #endregion // Properties

        #region Member Functions

        public void WriteClipList(string outputDir)
        {
            string outFilename = string.Format("{0}@{1}@{2}.cliplist", Path.GetFileNameWithoutExtension(_CompressionTemplate),
                Path.GetFileNameWithoutExtension(_SkeletonFile), _Additive ? "1" : "0");
            string outFilePath = Path.Combine(outputDir, outFilename);

            // StreamWriter creates the file, or overwrites one that already exists.
            using (StreamWriter sw = new StreamWriter(outFilePath))
            {
                foreach (string clipFile in _ClipFiles)
                {
                    sw.WriteLine(clipFile);
                }
            }
        }

        #endregion // Member Functions

        #region Constructor(s)

        public ClipGroup()
        {
            _ClipFiles = new List<string>();
        }

        #endregion // Constructor
    } // ClipGroup
} // LORVIVIO.Suite.Clips
