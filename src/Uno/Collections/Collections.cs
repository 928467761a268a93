/*
 * Thin subclasses that give the System.Collections.Generic collections names in Uno.Collections,
 * with all behaviour inherited.
 */
namespace Uno.Collections
{
    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
    }

    public class List<T> : System.Collections.Generic.List<T>
    {
    }

    public class HashSet<T> : System.Collections.Generic.HashSet<T>
    {
    }
}
