/*
 * Defines a message of protocol type 753 with no fields. Marshal and UnMarshal leave the stream
 * untouched, and MarshalString gives PtcC2GReq_ZhengBaSaoDang{}.
 */
using System;
using OBBENOR;

    public  class PtcC2GReq_ZhengBaSaoDang: CProtocol
	{
          /// <summary>
          /// Matches the 753 given to the base constructor; the two must change together.
          /// </summary>
          public const UInt32 PROTOCOL_TYPE = 753;

          public PtcC2GReq_ZhengBaSaoDang()
             : base(753)

		{
		}

		public override string GetName()
		{
			return "PtcC2GReq_ZhengBaSaoDang";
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
			return new PtcC2GReq_ZhengBaSaoDang();
		}

		/// <summary>
		/// Because nothing is encoded, the copy is simply a new empty instance.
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
		    data.Marshal("PtcC2GReq_ZhengBaSaoDang{");
		    data.Marshal("}");

			return sb;
		}
}
