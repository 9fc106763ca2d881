/*
 * Static store of CachedRecord entries with a fixed path and a readonly lock object.
 */
using System.Collections.Generic;

public class TaskRegistry
{
    private static readonly string storePath;
    private static List<CachedRecord> records;
    private static readonly object syncRoot;
}
