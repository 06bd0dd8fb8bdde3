/*
 * Receives a list of hero IDs and installs it as the account's TianTi hero list. The message body
 * is just that list, marshalled in place, and Clone copies the message through a stream.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
/// 攻防阵容
/// </summary>
public class PtcM2CAck_SetTianTiHeroID : CProtocol
{
    public const uint PROTOCOL_TYPE = 620;

    //攻防阵容
    public List<uint> m_oVecTianTiHeroID;
    public PtcM2CAck_SetTianTiHeroID()
        : base(620)
    {
        // The list is created once here; UnMarshal fills this same object and Clear empties it.
        this.m_oVecTianTiHeroID = new List<uint>();

    }

    public override void Clear()
    {
        this.m_oVecTianTiHeroID.Clear();

    }

    public override CData CreateData()
    {
        return new PtcM2CAck_SetTianTiHeroID();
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

        _os_.Marshal(this.m_oVecTianTiHeroID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The existing list is passed in rather than replaced, so it must not be null when
        // UnMarshal runs.
        _os_.UnMarshal(this.m_oVecTianTiHeroID);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // This assigns the list reference, not a copy, so the account data and this message refer
        // to the same List object.
        _pCore.Account.AccountInfo.m_oAccountMainData.m_oVecTianTiHeroID = this.m_oVecTianTiHeroID;
    }


}
