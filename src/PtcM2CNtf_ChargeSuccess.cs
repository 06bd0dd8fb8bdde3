/*
 * Reports a completed charge: the charge type, the sub ID, the cumulative total in fen, the amount
 * of this charge and the yuanbao added, marshalled in that order. Process stores only the
 * cumulative total on the account and then refreshes the first-recharge and wheel notices. For
 * level-goods charges it also posts a LevelGoodsBoughtMessage through the dispatcher, so other
 * listeners can react. Clone copies the message through a stream.
 */
using core.ativity;
using GameCore;
using OBBENOR;

/// <summary>
/// 充值成功通知
/// </summary>
public class PtcM2CNtf_ChargeSuccess : CProtocol
{
    public const uint PROTOCOL_TYPE = 551;

    //充值类型
    public ERMBChargeType m_eRMBChargeType;

    //充值子类型，若充值元宝，该字段为0，若充值VIP礼包，该字段为VIP礼包在VIP礼包表中对应的的ID
    public uint m_dwSubID;

    //累计充值钱数，单位为RMB分
    public ulong m_qwChargeFen;

    //充值钱数
    public uint m_dwFen;

    //添加的元宝数
    public ulong m_qwAddYuanBao;
    public PtcM2CNtf_ChargeSuccess()
        : base(551)
    {
        // A fresh or cleared instance reads as a yuanbao charge with every amount set to zero.
        this.m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        this.m_dwSubID = 0;
        this.m_qwChargeFen = 0;
        this.m_dwFen = 0;
        this.m_qwAddYuanBao = 0;
    }

    public override void Clear()
    {
        this.m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        this.m_dwSubID = 0;
        this.m_qwChargeFen = 0;
        this.m_dwFen = 0;
        this.m_qwAddYuanBao = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_ChargeSuccess();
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

        // The field order here must match UnMarshal exactly, because all five values are read back
        // in this sequence.
        _os_.Marshal(this.m_eRMBChargeType);
        _os_.Marshal(this.m_dwSubID);
        _os_.Marshal(this.m_qwChargeFen);
        _os_.Marshal(this.m_dwFen);
        _os_.Marshal(this.m_qwAddYuanBao);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_eRMBChargeType);
        _os_.UnMarshal(ref this.m_dwSubID);
        _os_.UnMarshal(ref this.m_qwChargeFen);
        _os_.UnMarshal(ref this.m_dwFen);
        _os_.UnMarshal(ref this.m_qwAddYuanBao);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // The cumulative total replaces the stored one outright, and it is stored before either
        // notice is refreshed. m_dwFen and m_qwAddYuanBao are not applied to the account here.
        _pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen = m_qwChargeFen;
        _pCore.NoticeProcessor.UpdateFirstRechargeNotice();
        _pCore.NoticeProcessor.UpdateZhuanPanNotice();

        // Only level-goods charges produce a dispatched message; every other type stops after the
        // notices.
        if (m_eRMBChargeType == ERMBChargeType.ECT_LEVEL_GOODS)
        {
            // The sub ID is narrowed to ushort, so in an unchecked context any value above 65535
            // keeps only its low 16 bits; for example, 65537 becomes 1.
            LevelGoodsBoughtMessage oMessage = new LevelGoodsBoughtMessage((ushort)m_dwSubID);
            _pCore.MessageDispatcher.PostMessage(oMessage);
        }
    }


}
