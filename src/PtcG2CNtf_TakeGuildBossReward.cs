/*
 * Carries the drop information for a guild boss kill reward as a single nested BattleDropInfo,
 * which is serialized and cloned through the usual stream round trip.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_TakeGuildBossReward : CProtocol
{
    public PtcG2CNtf_TakeGuildBossReward() : base (757)
    {
		// Built once in the constructor, because Clear and UnMarshal both work on this existing
		// object and need it in place before either is called.
		m_oDropInfo = new BattleDropInfo();

    }

    public override void Clear()
    {
        m_oDropInfo.Clear();
    }

    
    public override CData CreateData()
    {
        return new PtcG2CNtf_TakeGuildBossReward();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_oDropInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.UnMarshal(m_oDropInfo);
        return os;
    }
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore Core = (CCore)pNetworkCallBack;
            
    }

    public const uint PROTOCOL_TYPE = 757;
    public BattleDropInfo m_oDropInfo   ;//击杀奖励
    
}
