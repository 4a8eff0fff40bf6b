/*
 * Carries a single ECliRetCode result through the OBBENOR stream and text builders; new and
 * cleared objects hold ECRC_SUCCESS.
 */
using OBBENOR;

public class ApplyForGuildRes : CData
{
   public ECliRetCode m_eResult;

   public ApplyForGuildRes()
   {
      m_eResult = ECliRetCode.ECRC_SUCCESS;
   }

   public override void Clear()
   {
      m_eResult = ECliRetCode.ECRC_SUCCESS;
   }

   override public CData CreateData()
   {
      return new ApplyForGuildRes();
   }

   /// <summary>
   /// The copy comes from serialising this object and deserialising it into a new instance from
   /// CreateData.
   /// </summary>
   override public CData Clone()
   {
      COctetsStream tmpStream = new COctetsStream();
      CData tmpData = CreateData();
      ((IOctetsStream)tmpStream).Marshal(this);
      ((IOctetsStream)tmpStream).UnMarshal(tmpData);
      return tmpData;
   }

   override public IOctetsStream Marshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      // The enum goes through COctetsStream's direct overload, so os must be a COctetsStream.
      keyOs.Marshal(m_eResult);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      keyOs.UnMarshal(ref m_eResult);
      return os;
   }

   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("ApplyForGuildRes{");
      ((IStringBuilder)strOs).Marshal("m_eResult = ");
      ((IStringBuilder)strOs).Marshal(m_eResult.ToString());
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
