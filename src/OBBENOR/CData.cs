namespace OBBENOR
{
    /// <summary>
    /// Base of every record that crosses the wire or is stored in a binary table: each subclass
    /// writes and reads its own fields through an IOctetsStream.
    /// </summary>
    public abstract class CData
    {
        public abstract void Clear();

        public abstract CData CreateData();

        public abstract CData Clone();

        public abstract IOctetsStream Marshal(IOctetsStream os);

        public abstract IOctetsStream UnMarshal(IOctetsStream os);
    }
}
