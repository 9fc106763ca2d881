public abstract class CacheBase
{
    protected CacheBase()
    {
    }
}
