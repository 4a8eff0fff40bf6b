/*
 * Holds five unsigned 32-bit values: an ID, a minimum and a maximum fighting grade, and two
 * difference values. It has the CData routines to reset, copy, encode, decode and print them.
 * Marshal and UnMarshal share one order, m_dwID through m_dwDifference2. Clone copies by encoding
 * into a private COctetsStream and decoding into a new instance.
 */
using System;
using OBBENOR;

    public  class YaBiaoFightingConf: CData
	{
        public UInt32  m_dwID;
		/// <summary>
		/// Stored as given; the class itself sets no order between the minimum and maximum grade.
		/// </summary>
		public UInt32  m_dwMinFightingGrade;
		public UInt32  m_dwMaxFightingGrade;
		public UInt32  m_dwDifference;
		public UInt32  m_dwDifference2;

		public YaBiaoFightingConf()
		{
            m_dwID = 0;
			m_dwMinFightingGrade = 0;
			m_dwMaxFightingGrade = 0;
			m_dwDifference = 0;
			m_dwDifference2 = 0;
		}

		public override void Clear()
		{
			m_dwID = 0;
			m_dwMinFightingGrade = 0;
			m_dwMaxFightingGrade = 0;
			m_dwDifference = 0;
			m_dwDifference2 = 0;
		}

		public override CData CreateData()
		{
			return new YaBiaoFightingConf();
		}

		/// <summary>
		/// Depends on Marshal and UnMarshal being mirror images; a field missing from either would
		/// come back as 0 in the copy.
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
        /// Throws InvalidCastException if os is not a COctetsStream. The field order here is the
        /// layout UnMarshal expects.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.UInt32  m_dwID
			data.Marshal( this.m_dwID);

            // System.UInt32  m_dwMinFightingGrade
			data.Marshal( this.m_dwMinFightingGrade);

            // System.UInt32  m_dwMaxFightingGrade
			data.Marshal( this.m_dwMaxFightingGrade);

            // System.UInt32  m_dwDifference
			data.Marshal( this.m_dwDifference);

            // System.UInt32  m_dwDifference2
			data.Marshal( this.m_dwDifference2);

			return os;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.UInt32  m_dwID
			data.UnMarshal( ref this.m_dwID);

            // System.UInt32  m_dwMinFightingGrade
			data.UnMarshal( ref this.m_dwMinFightingGrade);

            // System.UInt32  m_dwMaxFightingGrade
			data.UnMarshal( ref this.m_dwMaxFightingGrade);

            // System.UInt32  m_dwDifference
			data.UnMarshal( ref this.m_dwDifference);

            // System.UInt32  m_dwDifference2
			data.UnMarshal( ref this.m_dwDifference2);

			return os;
		}

		/// <summary>
		/// Output looks like YaBiaoFightingConf{m_dwID = 4, m_dwMinFightingGrade = 100, ...}, with
		/// every value going through the UInt32 overload.
		/// </summary>
		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("YaBiaoFightingConf{");
            // System.UInt32  m_dwID
            data.Marshal("m_dwID = ");
            data.Marshal(this.m_dwID);

            // System.UInt32  m_dwMinFightingGrade
            data.Marshal(", m_dwMinFightingGrade = ");
            data.Marshal(this.m_dwMinFightingGrade);

            // System.UInt32  m_dwMaxFightingGrade
            data.Marshal(", m_dwMaxFightingGrade = ");
            data.Marshal(this.m_dwMaxFightingGrade);

            // System.UInt32  m_dwDifference
            data.Marshal(", m_dwDifference = ");
            data.Marshal(this.m_dwDifference);

            // System.UInt32  m_dwDifference2
            data.Marshal(", m_dwDifference2 = ");
            data.Marshal(this.m_dwDifference2);

		    data.Marshal("}");

			return sb;
		}
}
