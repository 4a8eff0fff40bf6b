/*
 * Message types sent after shop actions. Each class passes its own MessageType to the base
 * constructor and keeps its data in private fields with getters only. A purchase result carries
 * the shop type, the goods ID, the slot position and an error code. Open and refresh results each
 * carry the shop type ID, that shop type's whole ShopTypeDBData and an error code. A list change
 * carries the shop type's data and an add flag instead of an error code.
 */
using core.message;

namespace GameCore{
    
    public class ShopBuyItemMsg : Message
    {
        ushort  m_wShopTypeID;
        ushort  m_wGoodsID;
        byte    m_btPosition;   
        ECliRetCode m_eErrCode;

        /// <summary>
        /// The position is a byte, so a slot index above 255 cannot be reported by this message.
        /// </summary>
        public ShopBuyItemMsg(ushort wShopTypeID, ushort wGoodsID, byte btPosition, ECliRetCode eErrCode)
            : base(MessageType.BuyShopGoodsResult)
        {
            m_wShopTypeID   = wShopTypeID;
            m_wGoodsID      = wGoodsID;
            m_btPosition    = btPosition;
            m_eErrCode      = eErrCode;
        }

        public ushort ShopTypeID { get { return m_wShopTypeID; } }
        public ushort GoodsID { get { return m_wGoodsID; } }
        public byte Position { get { return m_btPosition; } }
        public ECliRetCode ErrCode { get { return m_eErrCode; } }
    }

    public class ShopOpenResultMsg : Message
    {
        ushort  m_wShopTypeID;
        ShopTypeDBData  m_oShopTypeGoods;
        ECliRetCode m_eErrCode;

        /// <summary>
        /// Has the same fields as ShopGoodsRefreshMsg. The only difference is that it is tagged
        /// UpdateShopGoods, so receivers tell an open result from a refresh by the message type
        /// alone.
        /// </summary>
        public ShopOpenResultMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, ECliRetCode eErrCode)
            : base(MessageType.UpdateShopGoods)
        {
            m_wShopTypeID   = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_eErrCode       = eErrCode;
        }

        public ushort ShopTypeID { get { return m_wShopTypeID; } }
        public ShopTypeDBData ShopTypeGoods { get { return m_oShopTypeGoods; } }
        public ECliRetCode ErrCode { get { return m_eErrCode; } }
    }

    public class ShopGoodsRefreshMsg : Message
    {
        ushort  m_wShopTypeID;
        ShopTypeDBData  m_oShopTypeGoods;
        ECliRetCode m_eErrCode;

        /// <summary>
        /// Tagged RefreshShopGoods, with the shop type's whole goods data in the same layout as an
        /// open result.
        /// </summary>
        public ShopGoodsRefreshMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, ECliRetCode eErrCode)
            : base(MessageType.RefreshShopGoods)
        {
            m_wShopTypeID   = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_eErrCode       = eErrCode;
        }

        public ushort ShopTypeID { get { return m_wShopTypeID; } }
        public ShopTypeDBData ShopTypeGoods { get { return m_oShopTypeGoods; } }
        public ECliRetCode ErrCode { get { return m_eErrCode; } }
    }

    public class ShopListChangeMsg : Message
    {
        ushort m_wShopTypeID;
        ShopTypeDBData m_oShopTypeGoods;
        /// <summary>
        /// Exposed unchanged as IsAdd; no other flag tells receivers which kind of change this was.
        /// </summary>
        bool m_bAdd;
        public ShopListChangeMsg(ushort wShopTypeID, ShopTypeDBData oShopTypeGoods, bool bAdd)
            : base(MessageType.ShopListChange)
        {
            m_wShopTypeID = wShopTypeID;
            m_oShopTypeGoods = oShopTypeGoods;
            m_bAdd = bAdd;
        }

        public ushort ShopTypeID { get { return m_wShopTypeID; } }
        public ShopTypeDBData ShopTypeGoods { get { return m_oShopTypeGoods; } }
        public bool IsAdd { get { return m_bAdd; } }
    }
}
