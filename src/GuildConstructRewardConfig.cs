/*
 * Holds one reward threshold that pairs a progress value with a ushort drop ID. Both are zero by
 * default and are serialized as progress first, then the drop ID.
 */
using OBBENOR;

public class GuildConstructRewardConfig : CData
{
    public uint m_dwProgress;
    public ushort m_wRewardDropID;

    public GuildConstructRewardConfig()
    {
        m_dwProgress = 0;
        m_wRewardDropID = 0;
    }

    public override void Clear()
    {
        m_dwProgress = 0;
        m_wRewardDropID = 0;
    }

    public override CData CreateData()
    {
        return new GuildConstructRewardConfig();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal((CData)this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.Marshal(m_dwProgress);
        // m_wRewardDropID is a ushort, so the ushort overload is chosen here and again in
        // UnMarshal. Widening the field changes the encoded layout for both the writer and the
        // reader.
        os.Marshal(m_wRewardDropID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // The read order must mirror Marshal: progress first, then the drop ID.
        os.UnMarshal(ref m_dwProgress);
        os.UnMarshal(ref m_wRewardDropID);

        return os;
    }

}
