/*
 * Defines the shop messages that pass between client and game server. Each one is a CProtocol with
 * a fixed type number, a few fields, and a Marshal/UnMarshal pair that writes and reads those
 * fields in the same order. The client sends the theme-shop change request (708) and receives the
 * ack (709); the other messages are server notifications. Each Process method casts the callback
 * to GameCore.CCore and writes the payload into Account.ShopBag or the account data, and some then
 * post a message through the MessageDispatcher. Clone makes its copy by round-tripping through a
 * COctetsStream, so it is only as complete as Marshal and UnMarshal.
 */
#region auto generated 2013-04-22 19:47:36

using System;
using OBBENOR;


/// <summary>
/// 更换神秘商店
/// </summary>
public class PtcC2GReq_ChangeThemeShop : CProtocol
{
    /// <summary>
    /// The type number is passed to the base constructor and identifies the message; each class in
    /// this file uses a different value.
    /// </summary>
    public const uint PROTOCOL_TYPE = 708;

    /// <summary>
    /// Theme shop the client asks to switch to; it goes on the wire as a 16-bit value.
    /// </summary>
    public UInt16 m_wThemeShopID;    

    public PtcC2GReq_ChangeThemeShop()
        : base(PROTOCOL_TYPE)
    {
        m_wThemeShopID = 0;
        
    }

    /// <summary>
    /// Resets the field to the constructor default so the instance can be reused.
    /// </summary>
    public override void Clear()
    {
        m_wThemeShopID = 0;
        
    }

    /// <summary>
    /// Only this request and two of the notifications below override this to return true; the other
    /// classes keep CProtocol's default.
    /// </summary>
    public override bool IsCanCache()
    { return true;}

    public override CData CreateData()
    {
        return new PtcC2GReq_ChangeThemeShop();
    }

    /// <summary>
    /// Serializes this instance into a fresh stream, then deserializes into a new instance, giving
    /// an independent copy. A field missing from Marshal or UnMarshal is silently left at its
    /// default in the clone.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData _d = CreateData();
        os.Marshal(this);
        os.UnMarshal(_d);

        return _d;
    }

    /// <summary>
    /// The field order here is the wire format, and UnMarshal must read the fields in exactly this
    /// order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_wThemeShopID);
        
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        // Value fields are read through ref; nested objects such as ShopTypeDBData below are
        // passed without ref and filled in place.
        _os.UnMarshal(ref m_wThemeShopID);
        
        return os;
    }
}


/// <summary>
/// 更换商店返回
/// </summary>
public class PtcG2CAck_ChangeThemeShop : CProtocol
{
    public const uint PROTOCOL_TYPE = 709;

    /// <summary>
    /// Result code of the change; it starts as success and is reset to success by Clear.
    /// </summary>
    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Created once in the constructor and emptied by Clear rather than replaced, because UnMarshal
    /// fills this existing object.
    /// </summary>
    public ShopTypeDBData m_oGoodsToSell;    

    public PtcG2CAck_ChangeThemeShop()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oGoodsToSell = new ShopTypeDBData();
        
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oGoodsToSell.Clear();
        
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_ChangeThemeShop();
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
        _os.UnMarshal(m_oGoodsToSell);
        
        return os;
    }

    /// <summary>
    /// Runs when the ack arrives; pNetworkCallBack must be a GameCore.CCore or the cast throws.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        GameCore.CCore pCoreData = (GameCore.CCore)pNetworkCallBack;

        // The shop bag is updated only if the change succeeded and the returned goods list is
        // non-empty. A failure code or an empty list leaves the local theme shop goods as they
        // were.
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode && m_oGoodsToSell.m_oShopGoods.Count > 0)
        {
            pCoreData.Account.ShopBag.UpdateThemeShopGoods(m_oGoodsToSell);
        }
    }
}


/// <summary>
/// list变化通知
/// </summary>
public class PtcG2CNtf_ShopListChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 319;

    public UInt16 m_wShopTypeID;
    /// <summary>
    /// Add/remove flag, passed unchanged to HandleShopListChange and to ShopListChangeMsg.
    /// </summary>
    public bool m_bAdd;
    public ShopTypeDBData m_oGoodsToSell;    

    public PtcG2CNtf_ShopListChange()
        : base(PROTOCOL_TYPE)
    {
        m_wShopTypeID = 0;
        m_bAdd = false;
        m_oGoodsToSell = new ShopTypeDBData();
        
    }

    public override void Clear()
    {
        m_wShopTypeID = 0;
        m_bAdd = false;
        m_oGoodsToSell.Clear();
        
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ShopListChange();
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
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_bAdd);
        _os.Marshal(m_oGoodsToSell);
        
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(ref m_bAdd);
        _os.UnMarshal(m_oGoodsToSell);
        
        return os;
    }

    /// <summary>
    /// The bag is updated first, then the black market notice is refreshed, then the message is
    /// posted, so the bag already holds the new list by the time the message is queued.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        GameCore.CCore pCoreData = (GameCore.CCore)pNetworkCallBack;
        pCoreData.Account.ShopBag.HandleShopListChange(m_wShopTypeID,m_bAdd,m_oGoodsToSell);

        pCoreData.NoticeProcessor.UpdateBlackMarketNotice();

        GameCore.ShopListChangeMsg msg = new GameCore.ShopListChangeMsg(m_wShopTypeID, m_oGoodsToSell, m_bAdd);
        // The dispatcher is reached through CSingletonCore rather than through the pCoreData
        // passed in.
        GameCore.CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
    }
}


/// <summary>
/// 更换上一次打开的商店
/// </summary>
public class PtcG2CNtf_UpdateLastOpenShop : CProtocol
{
    public const uint PROTOCOL_TYPE = 655;

    public UInt16 m_wShopID;
    /// <summary>
    /// 32-bit value stored against the 16-bit shop ID; ShopBagDBData.m_oLastOpenShop has the same
    /// key and value types.
    /// </summary>
    public UInt32 m_dwLastOpenShop;    

    public PtcG2CNtf_UpdateLastOpenShop()
        : base(PROTOCOL_TYPE)
    {
        m_wShopID = 0;
        m_dwLastOpenShop = 0;
        
    }

    public override void Clear()
    {
        m_wShopID = 0;
        m_dwLastOpenShop = 0;
        
    }

    public override bool IsCanCache()
    { return true;}

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateLastOpenShop();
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
        _os.Marshal(m_wShopID);
        _os.Marshal(m_dwLastOpenShop);
        
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopID);
        _os.UnMarshal(ref m_dwLastOpenShop);
        
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        GameCore.CCore pCoreData = (GameCore.CCore)pNetworkCallBack;

        pCoreData.Account.ShopBag.UpdateLastOpenThemeShop(m_wShopID, m_dwLastOpenShop);
    }
}

/// <summary>
/// Server notification carrying the refreshed goods list for one shop type.
/// </summary>
public class PtcG2CNtf_UpdateShopAutoRefresh : CProtocol
{
    public const uint PROTOCOL_TYPE = 636;

    public UInt16 m_wShopTypeID;
    public ShopTypeDBData m_oGoodsToSell;    

    public PtcG2CNtf_UpdateShopAutoRefresh()
        : base(PROTOCOL_TYPE)
    {
        m_wShopTypeID = 0;
        m_oGoodsToSell = new ShopTypeDBData();
        
    }

    public override void Clear()
    {
        m_wShopTypeID = 0;
        m_oGoodsToSell.Clear();
        
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateShopAutoRefresh();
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
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_oGoodsToSell);
        
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(m_oGoodsToSell);
        
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        GameCore.CCore pCoreData = (GameCore.CCore)pNetworkCallBack;
        // The bag is updated for every shop type, including theme shops and types with no config.
        pCoreData.Account.ShopBag.UpdateShopBag(m_wShopTypeID, m_oGoodsToSell);
        SShopTypeConf conf = pCoreData.TableMgr.ShopTable.GetSShopTypeConf(m_wShopTypeID);
        // No config, or a theme shop, means no refresh message is posted; only known non-theme
        // shops get ShopGoodsRefreshMsg.
        if (null == conf || conf.m_bIsThemeShop)
        {
            return;
        }
        GameCore.ShopGoodsRefreshMsg GoodsRefreshMsg = new GameCore.ShopGoodsRefreshMsg(m_wShopTypeID, m_oGoodsToSell, ECliRetCode.ECRC_SUCCESS);
        // The message always carries ECRC_SUCCESS, because this path is a server-initiated refresh
        // and has no error code of its own.
        pCoreData.MessageDispatcher.PostMessage((core.message.Message)GoodsRefreshMsg);
    }
}


/// <summary>
/// 更换神秘商店
/// </summary>
public class PtcG2CNtf_UpdateThemeShopID : CProtocol
{
    public const uint PROTOCOL_TYPE = 714;

    public UInt16 m_wThemeShopID;    

    public PtcG2CNtf_UpdateThemeShopID()
        : base(PROTOCOL_TYPE)
    {
        m_wThemeShopID = 0;
        
    }

    public override void Clear()
    {
        m_wThemeShopID = 0;
        
    }

    public override bool IsCanCache()
    { return true;}

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateThemeShopID();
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
        _os.Marshal(m_wThemeShopID);
        
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wThemeShopID);
        
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        GameCore.CCore pCoreData = (GameCore.CCore)pNetworkCallBack;

        // Writes directly into the account's ShopBagDBData.m_wThemeShopID instead of going through
        // a ShopBag method.
        pCoreData.Account.AccountInfo.m_oAccountMainData.m_oShopBag.m_wThemeShopID = m_wThemeShopID;
    }
}

#endregion
