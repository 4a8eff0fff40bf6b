/*
 * Defines a message of protocol type 352 whose only payload is one unsigned 32-bit value,
 * m_dwDamageValue. Marshal writes it and UnMarshal reads it back, and Clone copies it through that
 * encode-and-decode round trip.
 */
using System;
using OBBENOR;

    public  class PtcC2GReq_FinishZhengBa: CProtocol
	{
          /// <summary>
          /// Kept equal to the 352 passed to the base constructor; the two must change together.
          /// </summary>
          public const UInt32 PROTOCOL_TYPE = 352;

        public UInt32  m_dwDamageValue;

          public PtcC2GReq_FinishZhengBa()
             : base(352)

		{
			m_dwDamageValue = 0;
		}

		public override string GetName()
		{
			return "PtcC2GReq_FinishZhengBa";
		}

		public override UInt16 GetProfileLevel()
		{
			return 0;
		}

		public override void Clear()
		{
			// Resets to 0, the value the constructor sets, so a cleared message can be reused
			// without carrying the old value.
			m_dwDamageValue = 0;
		}

		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return new PtcC2GReq_FinishZhengBa();
		}

		public override CData Clone()
		{
			COctetsStream os = new COctetsStream();
			CData clone = this.CreateData();
			os.Marshal(this);
			os.UnMarshal(clone);
			return clone;
		}

        public override IOctetsStream Marshal(IOctetsStream os)
        {
			COctetsStream data = (COctetsStream)os;
            // System.UInt32  m_dwDamageValue
			data.Marshal( this.m_dwDamageValue);

			return os;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
            // System.UInt32  m_dwDamageValue
			data.UnMarshal( ref this.m_dwDamageValue);

			return os;
		}

		/// <summary>
		/// For a value of 1200 this produces PtcC2GReq_FinishZhengBa{m_dwDamageValue = 1200}.
		/// </summary>
		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("PtcC2GReq_FinishZhengBa{");
            // System.UInt32  m_dwDamageValue
            data.Marshal("m_dwDamageValue = ");
            data.Marshal(this.m_dwDamageValue);

		    data.Marshal("}");

			return sb;
		}
}
