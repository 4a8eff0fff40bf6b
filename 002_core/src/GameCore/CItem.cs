/*
 * Holds one stack of an item, an ID and a count, plus its configuration entry, which Init fetches
 * from the core's item table. The core must be passed to the constructor before Init runs, because
 * Init uses it for the table lookup.
 */
namespace GameCore
{
    internal class CItem
    {
        private CCore m_pCore;
        public uint m_dwItemID;
        public uint m_dwItemNum;
        private ItemConf m_oItemConf;

        public CItem(CCore pCore)
        {
            this.m_pCore = pCore;
        }

        ~CItem()
        {
        }

        /// <summary>
        /// Returns 0 when the other item's ID is larger and 1 otherwise, including equal IDs, so it
        /// never returns a negative value.
        /// </summary>
        public int CompareTo(CItem oItem)
        {
            if (oItem.m_dwItemID > this.m_dwItemID)
            {
                return 0;
            }
            return 1;
        }

        public bool Init(ItemDBData stItemDBData)
        {
            return this.Init(stItemDBData.m_dwItemID, stItemDBData.m_dwItemNum);
        }

        /// <summary>
        /// The ID and count are stored even when the table has no entry; false then only means
        /// ItemConfInfo is null.
        /// </summary>
        public bool Init(uint dwItemID, uint dwItemNum)
        {
            this.m_dwItemID = dwItemID;
            this.m_dwItemNum = dwItemNum;
            this.m_oItemConf = this.m_pCore.ItemTableMgr.GetItem(this.m_dwItemID);
            if (this.m_oItemConf == null)
            {
                return false;
            }
            return true;
        }

        public uint ItemID
        {
            get
            {
                return this.m_dwItemID;
            }
        }

        public uint ItemNum
        {
            get
            {
                return this.m_dwItemNum;
            }
        }

        public ItemConf ItemConfInfo
        {
            get
            {
                return this.m_oItemConf;
            }
        }
    }
}
