/*
 * Defines a message of protocol type 366 with no fields. Encoding writes nothing and decoding
 * reads nothing, and its text form is PtcC2MReq_CloseZhengBa{}.
 */
using System;
using OBBENOR;

    public  class PtcC2MReq_CloseZhengBa: CProtocol
	{
          /// <summary>
          /// Has to stay equal to the 366 handed to the base constructor below.
          /// </summary>
          public const UInt32 PROTOCOL_TYPE = 366;

          public PtcC2MReq_CloseZhengBa()
             : base(366)

		{
		}

		public override string GetName()
		{
			return "PtcC2MReq_CloseZhengBa";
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
			return new PtcC2MReq_CloseZhengBa();
		}

		/// <summary>
		/// With no payload, the round trip through the stream returns a fresh empty instance.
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
		    data.Marshal("PtcC2MReq_CloseZhengBa{");
		    data.Marshal("}");

			return sb;
		}
}
