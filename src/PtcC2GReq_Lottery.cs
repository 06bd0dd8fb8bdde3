/*
 * Carries the client's request for one lottery draw, which holds only the lottery type. The
 * request is sent with protocol type 192 through the base constructor. Clear sets the type back to
 * ELT_LOTTERY_NONE, which is also its default value.
 */
using GameCore;
using OBBENOR;

public class PtcC2GReq_Lottery : CProtocol
{
    public const uint PROTOCOL_TYPE = 192;

    public ELotteryType m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;

	public PtcC2GReq_Lottery()
		: base( PROTOCOL_TYPE )
	{
	}

	public override void Clear()
    {
        m_eLotteryType = ELotteryType.ELT_LOTTERY_NONE;
    }

    /// <summary>
    /// Always returns true to the base class's cache query.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_Lottery();
    }

    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }

    // 序列化
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream OctetStream = (COctetsStream)os;
        // The lottery type is the only field in this packet's encoding, so Marshal and UnMarshal
        // each handle just this one value.
        OctetStream.Marshal( m_eLotteryType );
		return os;
	}

    // 反序列化
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal( ref m_eLotteryType );
		return os;
	}
}
