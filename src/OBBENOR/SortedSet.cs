namespace OBBENOR
{
    /// <summary>The engine's ordered set: the framework's SortedSet under the engine's namespace.</summary>
    public class SortedSet<T> : System.Collections.Generic.SortedSet<T>
    {
    }
}
