// Stand-in for the maker's LORVIVIO.ManagedRage clip reader, which can't be had: it reads a clip
// file as plain text, one property a line, in the form Name=Value.
using System.Collections.Generic;
using System.IO;

namespace LORVIVIO.ManagedRage
{
    /// <summary>
    /// One clip file loaded from disk, with its properties by name.
    /// </summary>
    public class Clip
    {
        #region Members

        private Dictionary<string, string> _Properties = new Dictionary<string, string>();

        #endregion // Members

        #region Member Functions

        /// <summary>
        /// Returns the value of the named property, or null where the clip has none.
        /// </summary>
        public string GetProperty(string name)
        {
            string value;
            return _Properties.TryGetValue(name, out value) ? value : null;
        }

        #endregion // Member Functions

        #region Constructor(s)

        /// <summary>
        /// Loads the clip at the path; lines without '=' are skipped, and a repeated name keeps its
        /// last value.
        /// </summary>
        public Clip(string filename)
        {
            foreach (string line in File.ReadAllLines(filename))
            {
                int separator = line.IndexOf('=');
                if (separator >= 0)
                {
                    _Properties[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }
        }

        #endregion // Constructor
    } // Clip
} // LORVIVIO.ManagedRage
