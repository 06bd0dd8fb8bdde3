/*
 * Defines a protocol message carrying one ushort box ID, which is its only serialized field. It is
 * registered with the base CProtocol under PROTOCOL_TYPE.
 */
using OBBENOR;

public class PtcC2GReq_DrawBoxPrize : CProtocol
{
    public PtcC2GReq_DrawBoxPrize()
        : base(PROTOCOL_TYPE)
    {
        m_wBoxID = 0;
    }

    /// <summary>
    /// Passed to the base constructor, so every instance of this message carries this type value.
    /// </summary>
    public const uint PROTOCOL_TYPE = 530;
    public ushort m_wBoxID;
    

    public override void Clear()
    {
        m_wBoxID = 0;
    }


    public override bool IsCanCache() { return true; }

    public override CData CreateData() { return new PtcC2GReq_DrawBoxPrize(); }


    /// <summary>
    /// Copies by writing this message into a new stream and reading it into a fresh instance from
    /// CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_wBoxID);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_wBoxID);
        return os;
    }
}
