/*
 * Abstract base for items that know how to write themselves into a stream.
 */
using System.IO;

namespace SOLVETRA.Database
{
    public abstract class CacheItem
    {
        public abstract void WriteToStream(Stream stream);
    }
}
