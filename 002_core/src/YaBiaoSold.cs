/*
 * Holds a byte ID, an item ID, a signed item count and two before–after pairs of unsigned amounts,
 * with the CData routines to reset, copy, encode, decode and print the record. Marshal writes the
 * seven fields in declaration order, and UnMarshal reads them back in that same order. That match
 * is what lets Clone copy by encoding into a private stream and decoding into a fresh instance.
 */
using System;
using OBBENOR;

    public  class YaBiaoSold: CData
	{
        public Byte  m_btID;
		public UInt32  m_dwItemID;
		/// <summary>
		/// Signed, unlike the other numeric fields here, so it can hold negative values.
		/// </summary>
		public Int32  m_nItemCount;
		/// <summary>
		/// The before and after values are stored on their own; the class works out no difference
		/// between them and does not check one against the other.
		/// </summary>
		public UInt32  m_dwGoldBefore;
		public UInt32  m_dwGoldAfter;
		public UInt32  m_dwYuanBaoBefore;
		public UInt32  m_dwYuanBaoAfter;

		public YaBiaoSold()
		{
            m_btID = 0;
			m_dwItemID = 0;
			m_nItemCount = 0;
			m_dwGoldBefore = 0;
			m_dwGoldAfter = 0;
			m_dwYuanBaoBefore = 0;
			m_dwYuanBaoAfter = 0;
		}

		/// <summary>
		/// Restores the constructor's all-zero state, so a reused instance carries nothing over.
		/// </summary>
		public override void Clear()
		{
			m_btID = 0;
			m_dwItemID = 0;
			m_nItemCount = 0;
			m_dwGoldBefore = 0;
			m_dwGoldAfter = 0;
			m_dwYuanBaoBefore = 0;
			m_dwYuanBaoAfter = 0;
		}

		public override CData CreateData()
		{
			return new YaBiaoSold();
		}

		public override CData Clone()
		{
			COctetsStream os = new COctetsStream();
			CData clone = this.CreateData();
			os.Marshal(this);
			os.UnMarshal(clone);
			return clone;
		}

        /// <summary>
        /// Throws InvalidCastException for a stream that is not a COctetsStream. Changing the order
        /// of any two writes needs the same change in UnMarshal.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.Byte  m_btID
			data.Marshal( this.m_btID);

            // System.UInt32  m_dwItemID
			data.Marshal( this.m_dwItemID);

            // System.Int32  m_nItemCount
			data.Marshal( this.m_nItemCount);

            // System.UInt32  m_dwGoldBefore
			data.Marshal( this.m_dwGoldBefore);

            // System.UInt32  m_dwGoldAfter
			data.Marshal( this.m_dwGoldAfter);

            // System.UInt32  m_dwYuanBaoBefore
			data.Marshal( this.m_dwYuanBaoBefore);

            // System.UInt32  m_dwYuanBaoAfter
			data.Marshal( this.m_dwYuanBaoAfter);

			return os;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.Byte  m_btID
			data.UnMarshal( ref this.m_btID);

            // System.UInt32  m_dwItemID
			data.UnMarshal( ref this.m_dwItemID);

            // System.Int32  m_nItemCount
			data.UnMarshal( ref this.m_nItemCount);

            // System.UInt32  m_dwGoldBefore
			data.UnMarshal( ref this.m_dwGoldBefore);

            // System.UInt32  m_dwGoldAfter
			data.UnMarshal( ref this.m_dwGoldAfter);

            // System.UInt32  m_dwYuanBaoBefore
			data.UnMarshal( ref this.m_dwYuanBaoBefore);

            // System.UInt32  m_dwYuanBaoAfter
			data.UnMarshal( ref this.m_dwYuanBaoAfter);

			return os;
		}

		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("YaBiaoSold{");
            // System.Byte  m_btID
            data.Marshal("m_btID = ");
            // The byte ID is cast to int so that overload resolution picks the int Marshal
            // overload rather than one for Byte.
            data.Marshal((int)this.m_btID);

            // System.UInt32  m_dwItemID
            data.Marshal(", m_dwItemID = ");
            data.Marshal(this.m_dwItemID);

            // System.Int32  m_nItemCount
            data.Marshal(", m_nItemCount = ");
            data.Marshal(this.m_nItemCount);

            // System.UInt32  m_dwGoldBefore
            data.Marshal(", m_dwGoldBefore = ");
            data.Marshal(this.m_dwGoldBefore);

            // System.UInt32  m_dwGoldAfter
            data.Marshal(", m_dwGoldAfter = ");
            data.Marshal(this.m_dwGoldAfter);

            // System.UInt32  m_dwYuanBaoBefore
            data.Marshal(", m_dwYuanBaoBefore = ");
            data.Marshal(this.m_dwYuanBaoBefore);

            // System.UInt32  m_dwYuanBaoAfter
            data.Marshal(", m_dwYuanBaoAfter = ");
            data.Marshal(this.m_dwYuanBaoAfter);

		    data.Marshal("}");

			return sb;
		}
}
