/*
 * Holds a summary record of numbers of several widths, a name string, a byte and a list of
 * HeroRankInfo entries, with the CData routines to reset, copy, encode, decode and print it.
 * Marshal and UnMarshal share one field order, and the list sits between m_dwRank and
 * m_dwBossHeadFrameID. The last fixed-width field can therefore be reached only after the list has
 * been read. Clone encodes this instance into a private COctetsStream and decodes it into a new
 * one.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

    public  class BossSummaryInfo: CData
	{
        public UInt64  m_qwAccountID;
		public UInt32  m_dwBossIconID;
		public UInt16  m_wBossLevel;
		public string  m_strBossName;
		public Byte  m_btVipLevel;
		public UInt16  m_wWinCount;
		public UInt32  m_dwFightingGrade;
		public UInt32  m_dwRank;
		/// <summary>
		/// Created once in the constructor and reused after that. UnMarshal fills this existing
		/// list rather than assigning a new one, so it must not be null when decoding.
		/// </summary>
		public List<HeroRankInfo>  m_oHeroInfo;
		public UInt32  m_dwBossHeadFrameID;

		public BossSummaryInfo()
		{
            m_qwAccountID = 0;
			m_dwBossIconID = 0;
			m_wBossLevel = 0;
			m_strBossName = "";
			m_btVipLevel = 0;
			m_wWinCount = 0;
			m_dwFightingGrade = 0;
			m_dwRank = 0;
			m_oHeroInfo= new List<HeroRankInfo>();
			m_dwBossHeadFrameID = 0;
		}

		public override void Clear()
		{
			m_qwAccountID = 0;
			m_dwBossIconID = 0;
			m_wBossLevel = 0;
			m_strBossName = "";
			m_btVipLevel = 0;
			m_wWinCount = 0;
			m_dwFightingGrade = 0;
			m_dwRank = 0;
			// Empties the list in place rather than replacing it, so any other holder of the same
			// list reference also sees it emptied.
			m_oHeroInfo.Clear();
			m_dwBossHeadFrameID = 0;
		}

		public override CData CreateData()
		{
			return new BossSummaryInfo();
		}

		/// <summary>
		/// The new instance's constructor gives it a separate list object, which decoding then
		/// fills; the copy does not share this instance's list.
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
        /// The cast throws InvalidCastException for a stream that is not a COctetsStream. The write
        /// order here defines the layout UnMarshal expects, so a new field must go at the same
        /// position in both methods.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.UInt64  m_qwAccountID
			data.Marshal( this.m_qwAccountID);

            // System.UInt32  m_dwBossIconID
			data.Marshal( this.m_dwBossIconID);

            // System.UInt16  m_wBossLevel
			data.Marshal( this.m_wBossLevel);

            // System.String  m_strBossName
			data.Marshal( this.m_strBossName);

            // System.Byte  m_btVipLevel
			data.Marshal( this.m_btVipLevel);

            // System.UInt16  m_wWinCount
			data.Marshal( this.m_wWinCount);

            // System.UInt32  m_dwFightingGrade
			data.Marshal( this.m_dwFightingGrade);

            // System.UInt32  m_dwRank
			data.Marshal( this.m_dwRank);

            // List<HeroRankInfo>  m_oHeroInfo
			data.Marshal(this.m_oHeroInfo);

            // System.UInt32  m_dwBossHeadFrameID
			data.Marshal( this.m_dwBossHeadFrameID);

			return os;
		}

		/// <summary>
		/// Reads back in Marshal's order. A misread inside the list portion shifts every later
		/// field, including m_dwBossHeadFrameID.
		/// </summary>
		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.UInt64  m_qwAccountID
			data.UnMarshal( ref this.m_qwAccountID);

            // System.UInt32  m_dwBossIconID
			data.UnMarshal( ref this.m_dwBossIconID);

            // System.UInt16  m_wBossLevel
			data.UnMarshal( ref this.m_wBossLevel);

            // System.String  m_strBossName
			data.UnMarshal( ref this.m_strBossName);

            // System.Byte  m_btVipLevel
			data.UnMarshal( ref this.m_btVipLevel);

            // System.UInt16  m_wWinCount
			data.UnMarshal( ref this.m_wWinCount);

            // System.UInt32  m_dwFightingGrade
			data.UnMarshal( ref this.m_dwFightingGrade);

            // System.UInt32  m_dwRank
			data.UnMarshal( ref this.m_dwRank);

            // List<HeroRankInfo>  m_oHeroInfo
			data.UnMarshal(this.m_oHeroInfo);

            // System.UInt32  m_dwBossHeadFrameID
			data.UnMarshal( ref this.m_dwBossHeadFrameID);

			return os;
		}

		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("BossSummaryInfo{");
            // System.UInt64  m_qwAccountID
            data.Marshal("m_qwAccountID = ");
            data.Marshal(this.m_qwAccountID);

            // System.UInt32  m_dwBossIconID
            data.Marshal(", m_dwBossIconID = ");
            data.Marshal(this.m_dwBossIconID);

            // System.UInt16  m_wBossLevel
            data.Marshal(", m_wBossLevel = ");
            data.Marshal(this.m_wBossLevel);

            // System.String  m_strBossName
            data.Marshal(", m_strBossName = ");
            data.Marshal(this.m_strBossName);

            // System.Byte  m_btVipLevel
            data.Marshal(", m_btVipLevel = ");
            // The byte is cast to int so that overload resolution picks CStringBuilder's int
            // Marshal overload for this value.
            data.Marshal((int)this.m_btVipLevel);

            // System.UInt16  m_wWinCount
            data.Marshal(", m_wWinCount = ");
            data.Marshal(this.m_wWinCount);

            // System.UInt32  m_dwFightingGrade
            data.Marshal(", m_dwFightingGrade = ");
            data.Marshal(this.m_dwFightingGrade);

            // System.UInt32  m_dwRank
            data.Marshal(", m_dwRank = ");
            data.Marshal(this.m_dwRank);

            // List<HeroRankInfo>  m_oHeroInfo
            data.Marshal(", m_oHeroInfo = ");
            // The whole list is handed to CStringBuilder, so its text form is whatever that
            // builder produces for a List of HeroRankInfo.
            data.Marshal(this.m_oHeroInfo);

            // System.UInt32  m_dwBossHeadFrameID
            data.Marshal(", m_dwBossHeadFrameID = ");
            data.Marshal(this.m_dwBossHeadFrameID);

		    data.Marshal("}");

			return sb;
		}
}
