/*
 * Holds the argument sent with a shop refresh request: the shop type and a refresh count. Both go
 * on the wire as 16-bit values, shop type first, and Clone copies them by serializing and
 * deserializing.
 */
#region auto generated 2013-04-22 19:07:36

using System;
using OBBENOR;


/// <summary>
/// 刷新商店时，附带参数
/// </summary>
public class RefreshShopReqArg : CData
{
    /// <summary>
    /// Shop type to refresh; it is 16-bit, like the shop type IDs in the shop protocols.
    /// </summary>
    public UInt16 m_wShopTypeID;

    /// <summary>
    /// 刷新的次数
    /// </summary>
    public UInt16 m_wRefreshCount;


    public RefreshShopReqArg()
    {
        m_wShopTypeID = 0;
        m_wRefreshCount = 0;

    }
    public override void Clear()
    {
        m_wShopTypeID = 0;
        m_wRefreshCount = 0;

    }

    public override CData CreateData()
    {
        return new RefreshShopReqArg();
    }
	/// <summary>
	/// Clone is a serialize/deserialize round trip, so both fields must appear in Marshal and
	/// UnMarshal.
	/// </summary>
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
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_wRefreshCount);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(ref m_wRefreshCount);

        return os;
    }



}

#endregion
