/*
 * Message carrying a map ID and a BattleDropInfo; on receipt, Process hands both to the core's
 * drop bag update. The map ID is serialized before the nested drop info, and UnMarshal fills the
 * existing m_oDrops object, since it is passed without ref.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_BattleDrops : OBBENOR.CProtocol
{

    public PtcG2CNtf_BattleDrops() : base(PROTOCOL_TYPE)
    {
        m_wMapID = 0;
        m_oDrops = new BattleDropInfo();
    }
    public override void Clear()
    {
        m_wMapID = 0;
        m_oDrops.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_BattleDrops();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_wMapID);
        s.Marshal(m_oDrops);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_wMapID);
        s.UnMarshal(m_oDrops);
        return os;
    }
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The network callback must be a CCore; otherwise core is null and the next call throws.
        CCore core = pNetworkCallBack as CCore;
        // Passes the current stage ID together with the drop record for it.
        core.UpdateBattleDropBag(m_wMapID, m_oDrops);
    }
    public const uint PROTOCOL_TYPE = 188;
    public ushort m_wMapID;  //当前关卡
    public BattleDropInfo m_oDrops;  //掉落记录
}
