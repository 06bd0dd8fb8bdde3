/*
 * Receives the latest spend record from the server and merges it into the account's list of spend
 * records. Marshal and UnMarshal carry only that one record, so both ends must agree on its
 * layout. Clone copies the message by marshalling it into a fresh stream and reading the result
 * back into a new instance. Process appends the record to the list or updates the newest stored
 * record, depending on how the two timestamps compare.
 */
using core.ativity;
using GameCore;
using OBBENOR;

/// <summary>
/// 最近一条消费元宝消费记录更新通知
/// </summary>
public class PtcG2CNtf_UpdateSpendYuanBaoRecord : CProtocol
{
    public const uint PROTOCOL_TYPE = 784;

    /// <summary>
    /// UnMarshal fills this existing object in place, and Clear resets it in place, so the
    /// constructor must create it first.
    /// </summary>
    public SpendYuanBaoRecord m_oLastSpendYuanBaoRecord;
    public PtcG2CNtf_UpdateSpendYuanBaoRecord()
        : base(784)
    {
        this.m_oLastSpendYuanBaoRecord = new SpendYuanBaoRecord();

    }

    public override void Clear()
    {
        this.m_oLastSpendYuanBaoRecord.Clear();

    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateSpendYuanBaoRecord();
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

        _os_.Marshal(this.m_oLastSpendYuanBaoRecord);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(this.m_oLastSpendYuanBaoRecord);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // An empty list has no newest record to compare against, so the incoming record is simply
        // added.
        if (_pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Count == 0)
        {
            _pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Add(this.m_oLastSpendYuanBaoRecord);
        }
        else
        {
            // Only the last element is checked; older entries are never touched.
            SpendYuanBaoRecord oOldRecord = _pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord[_pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Count - 1];
            // A time no later than the newest stored time counts as an update to that record. For
            // example, with a stored time of 100, an incoming time of 100 or 90 replaces the
            // count, while 101 appends a new record.
            if (this.m_oLastSpendYuanBaoRecord.m_dwTime <= oOldRecord.m_dwTime)
            {
                // Only the count is copied; the stored record keeps its own time.
                oOldRecord.m_dwCount = this.m_oLastSpendYuanBaoRecord.m_dwCount;
            }
            else
            {
                _pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Add(this.m_oLastSpendYuanBaoRecord);
            }
        }

    }


}
