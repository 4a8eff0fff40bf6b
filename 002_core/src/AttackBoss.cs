/*
 * Holds one record made of a name string and five unsigned 32-bit counters, with the CData
 * routines to reset it, copy it, encode it to a COctetsStream, decode it back and print it as
 * text. Marshal and UnMarshal walk the six fields in the same fixed order. Clone relies on that
 * match: it encodes this instance and decodes the bytes into a fresh one.
 */
using System;
using OBBENOR;

    public  class AttackBoss: CData
	{
        public string  m_strName;
		public UInt32  m_dwHeroID;
		public UInt32  m_dwDamageValue;
		public UInt32  m_dwCurBoss;
		public UInt32  m_dwBossCurHP;
		public UInt32  m_dwIndex;

		/// <summary>
		/// Starts from the same state that Clear restores, so a new instance and a cleared one
		/// encode the same way.
		/// </summary>
		public AttackBoss()
		{
            m_strName = "";
			m_dwHeroID = 0;
			m_dwDamageValue = 0;
			m_dwCurBoss = 0;
			m_dwBossCurHP = 0;
			m_dwIndex = 0;
		}

		public override void Clear()
		{
			m_strName = "";
			m_dwHeroID = 0;
			m_dwDamageValue = 0;
			m_dwCurBoss = 0;
			m_dwBossCurHP = 0;
			m_dwIndex = 0;
		}

		public override CData CreateData()
		{
			return new AttackBoss();
		}

		/// <summary>
		/// Copies by a round trip through a private stream, not by assigning fields, so a field
		/// left out of Marshal or UnMarshal is not carried into the copy.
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
        /// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
        /// The write order here is the layout UnMarshal expects: the string first, then the five
        /// UInt32 values.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.String  m_strName
			data.Marshal( this.m_strName);

            // System.UInt32  m_dwHeroID
			data.Marshal( this.m_dwHeroID);

            // System.UInt32  m_dwDamageValue
			data.Marshal( this.m_dwDamageValue);

            // System.UInt32  m_dwCurBoss
			data.Marshal( this.m_dwCurBoss);

            // System.UInt32  m_dwBossCurHP
			data.Marshal( this.m_dwBossCurHP);

            // System.UInt32  m_dwIndex
			data.Marshal( this.m_dwIndex);

			return os;
		}

		/// <summary>
		/// Must read in exactly the order Marshal writes; swapping two UInt32 reads would quietly
		/// exchange their values instead of failing.
		/// </summary>
		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.String  m_strName
			data.UnMarshal( ref this.m_strName);

            // System.UInt32  m_dwHeroID
			data.UnMarshal( ref this.m_dwHeroID);

            // System.UInt32  m_dwDamageValue
			data.UnMarshal( ref this.m_dwDamageValue);

            // System.UInt32  m_dwCurBoss
			data.UnMarshal( ref this.m_dwCurBoss);

            // System.UInt32  m_dwBossCurHP
			data.UnMarshal( ref this.m_dwBossCurHP);

            // System.UInt32  m_dwIndex
			data.UnMarshal( ref this.m_dwIndex);

			return os;
		}

		/// <summary>
		/// Produces text such as AttackBoss{m_strName = x, m_dwHeroID = 5, ...}, with ", " written
		/// only before the second and later fields.
		/// </summary>
		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("AttackBoss{");
            // System.String  m_strName
            data.Marshal("m_strName = ");
            data.Marshal(this.m_strName);

            // System.UInt32  m_dwHeroID
            data.Marshal(", m_dwHeroID = ");
            data.Marshal(this.m_dwHeroID);

            // System.UInt32  m_dwDamageValue
            data.Marshal(", m_dwDamageValue = ");
            data.Marshal(this.m_dwDamageValue);

            // System.UInt32  m_dwCurBoss
            data.Marshal(", m_dwCurBoss = ");
            data.Marshal(this.m_dwCurBoss);

            // System.UInt32  m_dwBossCurHP
            data.Marshal(", m_dwBossCurHP = ");
            data.Marshal(this.m_dwBossCurHP);

            // System.UInt32  m_dwIndex
            data.Marshal(", m_dwIndex = ");
            data.Marshal(this.m_dwIndex);

		    data.Marshal("}");

			return sb;
		}
}
