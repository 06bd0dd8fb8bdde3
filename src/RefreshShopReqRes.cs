/*
 * Holds the reply to a shop refresh: an error code followed by the shop's goods. The goods use the
 * same ShopTypeDBData as the shop protocols. The nested object is created once and then cleared
 * and filled in place, never replaced.
 */
#region auto generated 2013-04-10 10:22:05

using OBBENOR;


/// <summary>
/// 刷新商店返回
/// </summary>
public class RefreshShopReqRes : CData
{
    public ECliRetCode m_eErrCode;
    public ShopTypeDBData m_oGoodsToSell;


    public RefreshShopReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // Created in the constructor because UnMarshal fills it without ref and Clear calls Clear
        // on it; neither would work on null.
        m_oGoodsToSell = new ShopTypeDBData();

    }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oGoodsToSell.Clear();

    }

    public override CData CreateData()
    {
        return new RefreshShopReqRes();
    }
	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
		CData _d = CreateData();
		os.Marshal(this);
		os.UnMarshal(_d);
		
        return _d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_eErrCode);
        _os.Marshal(m_oGoodsToSell);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_eErrCode);
        // The goods are read after the error code, so the two must stay in the order Marshal
        // writes them.
        _os.UnMarshal(m_oGoodsToSell);

        return os;
    }



}

#endregion
