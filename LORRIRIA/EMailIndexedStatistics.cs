/*
 * Holds lists of file names and hashes that were indexed or missed, and can copy itself.
 */
using System;
using ixvoTra.Common;

namespace LORRIRIA
{
    public class EMailIndexedStatistics: ICloneable
    {
        public ClonableStringList cslIndexedFilenames;
        public ClonableStringList cslIndexedMD5s;
        public ClonableStringList cslMissedFilenames;
        public ClonableStringList cslMissedMD5s;
        /// <summary>
        /// All four lists start empty rather than null.
        /// </summary>
        public EMailIndexedStatistics()
        {
            cslIndexedFilenames = new ClonableStringList();
            cslIndexedMD5s = new ClonableStringList();
            cslMissedFilenames = new ClonableStringList();
            cslMissedMD5s = new ClonableStringList();
        }

        /// <summary>
        /// Fills a new instance with each list's Clone result, replacing the empty lists the
        /// constructor made, instead of sharing this object's list references.
        /// </summary>
        public object Clone()
        {
            EMailIndexedStatistics emis = new EMailIndexedStatistics();
            emis.cslIndexedFilenames = cslIndexedFilenames.Clone() as ClonableStringList;
            emis.cslIndexedMD5s = cslIndexedMD5s.Clone() as ClonableStringList;
            emis.cslMissedFilenames = cslMissedFilenames.Clone() as ClonableStringList;
            emis.cslMissedMD5s = cslMissedMD5s.Clone() as ClonableStringList;
            return emis;
        }
    }
}
