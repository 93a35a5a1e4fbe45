using System.Collections.Generic;

namespace SOLVETRA.Database
{
    /// <summary>
    /// CacheItems for one bulk copy, written into the copy stream in their order.
    /// </summary>
    public class CacheItemCollection : List<CacheItem>
    {
    }
}
