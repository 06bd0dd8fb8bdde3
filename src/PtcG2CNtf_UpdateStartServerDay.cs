/*
 * Receives the number of days since the server opened and stores it on the shop bag. The whole
 * message is one uint, written and read back in the same way, and Clone copies it by passing it
 * through a new stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 开服天数
/// </summary>
public class PtcG2CNtf_UpdateStartServerDay : CProtocol
{
    public const uint PROTOCOL_TYPE = 776;

    //开服天数
    public uint m_dwStartServerDay;
    /// <summary>
    /// A fresh instance holds zero until UnMarshal fills the field.
    /// </summary>
    public PtcG2CNtf_UpdateStartServerDay()
        : base(776)
    {
        this.m_dwStartServerDay = 0;

    }

    public override void Clear()
    {
        this.m_dwStartServerDay = 0;
    }

    /// <summary>
    /// Reports this message type as cacheable; Clear puts the field back to the constructor's zero.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateStartServerDay();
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

        _os_.Marshal(this.m_dwStartServerDay);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_dwStartServerDay);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // Overwrites the stored value outright; a smaller day count or zero replaces it just the
        // same.
        _pCore.Account.ShopBag.StartServerDay = this.m_dwStartServerDay;
    }


}
