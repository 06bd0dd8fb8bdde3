/*
 * Receives the fund sale count together with a result code. Process raises the account's stored
 * total when the reported count is larger, then refreshes the growth-plan notice. The fields are
 * marshalled as the result first and the count second, and Clone copies the message through a
 * stream.
 */
using GameCore;
using OBBENOR;

public class PtcM2CAck_GetFundSaleNumber : CProtocol
{
    public const uint PROTOCOL_TYPE = 565;

    //错误码
    public ECliRetCode m_eResult;

    //基金销售数量
    public uint m_dwFundSaleNumber;
    public PtcM2CAck_GetFundSaleNumber()
        : base(565)
    {
        // Defaults to success and a count of 0, which is also what Clear restores.
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwFundSaleNumber = 0;
    }

    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwFundSaleNumber = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CAck_GetFundSaleNumber();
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

        _os_.Marshal(this.m_eResult);
        _os_.Marshal(this.m_dwFundSaleNumber);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_eResult);
        _os_.UnMarshal(ref this.m_dwFundSaleNumber);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // This handler never lowers the stored total; it takes the reported count only if that
        // count is strictly larger. For example, with 120 stored, a reply of 100 keeps 120, while
        // 150 stores 150.
        if (_pCore.Account.m_dwTotalFundNumber < m_dwFundSaleNumber)
        {
            _pCore.Account.m_dwTotalFundNumber = m_dwFundSaleNumber;
        }
        // The notice is refreshed on every reply, whether or not the total changed, and m_eResult
        // is not checked first.
        _pCore.NoticeProcessor.UpdateGrowthPlayNotice();
    }


}
