/*
 * Applies an updated LotteryInfo that arrives with protocol type 194. The packet owns one
 * LotteryInfo, created in its constructor, which UnMarshal fills and Clear empties. Process passes
 * that LotteryInfo to the account's UpdateLotteryInfo and then refreshes the gold, yuanbao and
 * sword-tomb lottery notices.
 */
using GameCore;
using OBBENOR;

// 广播抽奖信息
public class PtcG2CNtf_UpdateLotteryInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 194;

    // 抽奖信息
    public LotteryInfo			m_oLottery = null;

    public PtcG2CNtf_UpdateLotteryInfo()
		: base( PROTOCOL_TYPE )
    {
        m_oLottery = new LotteryInfo();
    }

    public override void Clear()
    {
        m_oLottery.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateLotteryInfo();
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
    public override IOctetsStream Marshal(IOctetsStream os)
    {
		COctetsStream OctetStream = (COctetsStream)os;
        // The cast to CData makes the call use the stream's CData overload. UnMarshal uses the
        // same overload.
        OctetStream.Marshal((CData) m_oLottery);
		return os;
    }

    // 反序列化
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal((CData) m_oLottery);
		return os;
    }

    // 处理逻辑
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The account is updated before the notice refreshes run, so anything those refreshes read
        // from the account already holds the new lottery info.
        pCore.GetAccount().UpdateLotteryInfo( m_oLottery );

        // 更新抽奖通知信息
        pCore.NoticeProcessor.UpdateLotteryGoldNotice();
        pCore.NoticeProcessor.UpdateLotteryYuanbaoNotice();
        pCore.NoticeProcessor.UpdateLotterySwordTombNotice();
    }
}
