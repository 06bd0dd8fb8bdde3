/*
 * Immutable result message for a shop purchase, tagged MessageType.BuyShopGoodsResult, that
 * carries the shop type, goods and position involved together with the outcome code.
 */
using core.message;

namespace GameCore
{
    public class ShopBuyItemMsg : Message 
    {
        private ushort m_wShopTypeID;
        private ushort m_wGoodsID;
        /// <summary>
        /// Slot of the goods within the shop, stored as the sender gave it with no range check
        /// here.
        /// </summary>
        private byte m_btPosition;
        private ECliRetCode m_eErrCode;

        public ShopBuyItemMsg(ushort wShopTypeID, ushort wGoodsID, byte btPosition, ECliRetCode eErrCode)
            : base(MessageType.BuyShopGoodsResult)
        {
            m_wShopTypeID = wShopTypeID;
            m_wGoodsID = wGoodsID;
            m_btPosition = btPosition;
            m_eErrCode = eErrCode;
        }

        public ushort ShopTypeID
        {
            get { return m_wShopTypeID; }
        }

        public ushort GoodsID
        {
            get { return m_wGoodsID; }
        }

        public byte Position
        {
            get { return m_btPosition; }
        }

        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }
}
