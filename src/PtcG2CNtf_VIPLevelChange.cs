/*
 * Carries a VIP level change as two bytes, the old level and then the new one. Process applies the
 * new level to the account and then refreshes the VIP package notice. Clone copies the message by
 * marshalling it and unmarshalling the result into a new instance.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// VIP等级变化
/// </summary>
public class PtcG2CNtf_VIPLevelChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 432;

    //之前vip等级
    public byte m_btOldVIPLevel;

    //当前vip等级
    public byte m_btVIPLevel;
    public PtcG2CNtf_VIPLevelChange()
        : base(432)
    {
        // Both levels start at zero, which is also what Clear restores.
        this.m_btOldVIPLevel = 0;
        this.m_btVIPLevel = 0;

    }

    public override void Clear()
    {
        this.m_btOldVIPLevel = 0;
        this.m_btVIPLevel = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_VIPLevelChange();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The old level is written before the new one, and UnMarshal reads them in that order.
        // Reordering only one side would swap the two levels.
        _os_.Marshal(this.m_btOldVIPLevel);
        _os_.Marshal(this.m_btVIPLevel);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_btOldVIPLevel);
        _os_.UnMarshal(ref this.m_btVIPLevel);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Only m_btVIPLevel is passed to SetVIPLevel. The package notice is refreshed after the
        // level is set.
        pCore.Account.SetVIPLevel(m_btVIPLevel);
        pCore.NoticeProcessor.UpdateVipPackageNotice();
        
    }


}
