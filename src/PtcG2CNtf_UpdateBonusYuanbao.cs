/*
 * Defines message type 365 with one ulong, the current bonus Yuanbao amount. Process casts the
 * callback to CCore and hands the value to the account's ArenaMgr through UpdateBonus, without
 * writing ArenaMainData.m_qwBonusYuanbao itself.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateBonusYuanbao : CProtocol
{
    public const uint PROTOCOL_TYPE = 365;

    /// <summary>
    /// Unsigned 64-bit, the same width as ArenaMainData.m_qwBonusYuanbao and
    /// ArenaBonusConf.m_qwBonusYuanbao.
    /// </summary>
    public ulong m_qwBonusYuanbao;         // 当前奖励元宝

    public PtcG2CNtf_UpdateBonusYuanbao()
        : base(365)
    {
        m_qwBonusYuanbao = default(ulong);
    }
    
    public override void Clear()
    {
        m_qwBonusYuanbao = default(ulong);
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateBonusYuanbao();
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_qwBonusYuanbao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_qwBonusYuanbao);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore poCore = (CCore)pNetworkCallBack;
        // The value is passed on as received, with no range check here.
        poCore.GetAccount().ArenaMgr.UpdateBonus(m_qwBonusYuanbao);
    }
}
