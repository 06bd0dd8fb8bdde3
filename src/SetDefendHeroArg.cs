/*
 * Holds one hero ID as a uint in a CData payload, written and read through a COctetsStream. Clone
 * copies the payload by serializing into a fresh stream and reading it back into a new instance.
 */
using OBBENOR;
using GameCore;

public class SetDefendHeroArg : CData
{
    public uint m_dwHeroID;                 

    public SetDefendHeroArg()
    {
        m_dwHeroID = 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
    }

    public override CData CreateData()
    {
        return new SetDefendHeroArg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        // The uint is the only field, so the payload is just this one value.
        MarshalStream.Marshal(this.m_dwHeroID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_dwHeroID);
        return os;
    }
}
