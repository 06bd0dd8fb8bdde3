namespace OBBENOR
{
    /// <summary>
    /// What an AI instance drives: a unit or a scene controller. The engine only hands it to the
    /// actions and conditions, which cast it to the type they work on.
    /// </summary>
    public interface IAiUnit
    {
    }
}
