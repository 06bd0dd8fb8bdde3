/*
 * Three immutable shop messages sharing one shape: a shop type ID, a ShopTypeDBData for that shop,
 * and one more field. ShopOpenResultMsg and ShopGoodsRefreshMsg both carry a result code and
 * differ only by their MessageType, UpdateShopGoods versus RefreshShopGoods, so receivers tell
 * them apart by type rather than by content. ShopListChangeMsg, typed ShopListChange, carries an
 * add flag in place of the result code.
 */
using core.message;

namespace GameCore
{
    public class ShopOpenResultMsg : Message   
    {
        private ushort m_wShopTypeID;
        private ShopTypeDBData m_oShopTypeGoods;
        private ECliRetCode m_eErrCode;

        public ShopOpenResultMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, ECliRetCode eErrCode)
            : base(MessageType.UpdateShopGoods)
        {
            m_wShopTypeID = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_eErrCode = eErrCode;
        }

        public ushort ShopTypeID
        {
            get { return m_wShopTypeID; }
        }

        public ShopTypeDBData ShopTypeGoods
        {
            get { return m_oShopTypeGoods; }
        }

        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }

    /// <summary>
    /// Same fields as ShopOpenResultMsg; only the RefreshShopGoods type passed to the base
    /// constructor differs.
    /// </summary>
    public class ShopGoodsRefreshMsg : Message    
    {
        private ushort m_wShopTypeID;
        private ShopTypeDBData m_oShopTypeGoods;
        private ECliRetCode m_eErrCode;

        public ShopGoodsRefreshMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, ECliRetCode eErrCode)
            : base(MessageType.RefreshShopGoods)
        {
            m_wShopTypeID = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_eErrCode = eErrCode;
        }

        public ushort ShopTypeID
        {
            get { return m_wShopTypeID; }
        }

        public ShopTypeDBData ShopTypeGoods
        {
            get { return m_oShopTypeGoods; }
        }

        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }

    public class ShopListChangeMsg : Message    
    {
        private ushort m_wShopTypeID;
        private ShopTypeDBData m_oShopTypeGoods;
        /// <summary>
        /// Flag exposed through IsAdd; it is the only field that sets this message apart from the
        /// two result messages above.
        /// </summary>
        private bool m_bAdd;

        public ShopListChangeMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, bool bAdd)
            : base(MessageType.ShopListChange)
        {
            m_wShopTypeID = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_bAdd = bAdd;
        }

        public ushort ShopTypeID
        {
            get { return m_wShopTypeID; }
        }

        public ShopTypeDBData ShopTypeGoods
        {
            get { return m_oShopTypeGoods; }
        }

        public bool IsAdd
        {
            get { return m_bAdd; }
        }
    }
}
