/*
 * Defines a message of protocol type 353 that carries no fields. Encoding and decoding touch no
 * data, and its text form is PtcC2GReq_BuyZhengBaTimes{}.
 */
using System;
using OBBENOR;

    public  class PtcC2GReq_BuyZhengBaTimes: CProtocol
	{
          /// <summary>
          /// Must equal the value passed to the base constructor below; both say 353.
          /// </summary>
          public const UInt32 PROTOCOL_TYPE = 353;

          public PtcC2GReq_BuyZhengBaTimes()
             : base(353)

		{
		}

		public override string GetName()
		{
			return "PtcC2GReq_BuyZhengBaTimes";
		}

		public override UInt16 GetProfileLevel()
		{
			return 0;
		}

		public override void Clear()
		{
		}

		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return new PtcC2GReq_BuyZhengBaTimes();
		}

		/// <summary>
		/// With no fields, the round trip just yields a new empty instance, the same as one from
		/// CreateData.
		/// </summary>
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
			return os;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream data = (COctetsStream)os;
			return os;
		}

		public override IStringBuilder MarshalString(IStringBuilder sb)
		{
			CStringBuilder data = (CStringBuilder)sb;
		    data.Marshal("PtcC2GReq_BuyZhengBaTimes{");
		    data.Marshal("}");

			return sb;
		}
}
