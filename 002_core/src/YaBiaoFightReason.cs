/*
 * Holds a byte ID, an unsigned rate and two signed minimum–maximum pairs, with the CData routines
 * to reset, copy, encode, decode and print them. Marshal and UnMarshal handle the six fields in
 * one shared order. Clone relies on that by encoding into a private stream and decoding into a new
 * instance.
 */
using System;
using OBBENOR;

    public  class YaBiaoFightReason: CData
	{
        public Byte  m_btID;
		public UInt32  m_dwRate;
		/// <summary>
		/// The bounds are signed Int32 and are stored as given; nothing in this class checks that a
		/// minimum does not exceed its maximum.
		/// </summary>
		public Int32  m_nMinHeroCount;
		public Int32  m_nMaxHeroCount;
		public Int32  m_nMinHP;
		public Int32  m_nMaxHP;

		public YaBiaoFightReason()
		{
            m_btID = 0;
			m_dwRate = 0;
			m_nMinHeroCount = 0;
			m_nMaxHeroCount = 0;
			m_nMinHP = 0;
			m_nMaxHP = 0;
		}

		public override void Clear()
		{
			m_btID = 0;
			m_dwRate = 0;
			m_nMinHeroCount = 0;
			m_nMaxHeroCount = 0;
			m_nMinHP = 0;
			m_nMaxHP = 0;
		}

		public override CData CreateData()
		{
			return new YaBiaoFightReason();
		}

		/// <summary>
		/// A field added to the class but not to both Marshal and UnMarshal would be left at its
		/// default in the copy.
		/// </summary>
		public override CData Clone()
		{
			COctetsStream os = new COctetsStream();
			CData clone = this.CreateData();
			os.Marshal(this);
			os.UnMarshal(clone);
			return clone;
		}

        /// <summary>
        /// The cast throws InvalidCastException for a stream that is not a COctetsStream. The
        /// single byte is written first, ahead of the five 32-bit values.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.Byte  m_btID
			data.Marshal( this.m_btID);

            // System.UInt32  m_dwRate
			data.Marshal( this.m_dwRate);

            // System.Int32  m_nMinHeroCount
			data.Marshal( this.m_nMinHeroCount);

            // System.Int32  m_nMaxHeroCount
			data.Marshal( this.m_nMaxHeroCount);

            // System.Int32  m_nMinHP
			data.Marshal( this.m_nMinHP);

            // System.Int32  m_nMaxHP
			data.Marshal( this.m_nMaxHP);

			return os;
		}

		/// <summary>
		/// Must mirror Marshal field for field, because each read takes the next value in the
		/// stream whatever field it belongs to.
		/// </summary>
		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.Byte  m_btID
			data.UnMarshal( ref this.m_btID);

            // System.UInt32  m_dwRate
			data.UnMarshal( ref this.m_dwRate);

            // System.Int32  m_nMinHeroCount
			data.UnMarshal( ref this.m_nMinHeroCount);

            // System.Int32  m_nMaxHeroCount
			data.UnMarshal( ref this.m_nMaxHeroCount);

            // System.Int32  m_nMinHP
			data.UnMarshal( ref this.m_nMinHP);

            // System.Int32  m_nMaxHP
			data.UnMarshal( ref this.m_nMaxHP);

			return os;
		}

		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("YaBiaoFightReason{");
            // System.Byte  m_btID
            data.Marshal("m_btID = ");
            // Casting the byte to int makes the ID go through the same Marshal overload as the
            // Int32 bounds below.
            data.Marshal((int)this.m_btID);

            // System.UInt32  m_dwRate
            data.Marshal(", m_dwRate = ");
            data.Marshal(this.m_dwRate);

            // System.Int32  m_nMinHeroCount
            data.Marshal(", m_nMinHeroCount = ");
            data.Marshal(this.m_nMinHeroCount);

            // System.Int32  m_nMaxHeroCount
            data.Marshal(", m_nMaxHeroCount = ");
            data.Marshal(this.m_nMaxHeroCount);

            // System.Int32  m_nMinHP
            data.Marshal(", m_nMinHP = ");
            data.Marshal(this.m_nMinHP);

            // System.Int32  m_nMaxHP
            data.Marshal(", m_nMaxHP = ");
            data.Marshal(this.m_nMaxHP);

		    data.Marshal("}");

			return sb;
		}
}
