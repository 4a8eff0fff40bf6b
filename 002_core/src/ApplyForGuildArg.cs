/*
 * Carries one guild ID as a message and moves it through the OBBENOR stream and text builders. New
 * and cleared objects hold 0.
 */
using OBBENOR;

public class ApplyForGuildArg : CData
{
   public ulong m_qwGuildID;

   public ApplyForGuildArg()
   {
      m_qwGuildID = 0ul;
   }

   public override void Clear()
   {
      m_qwGuildID = 0ul;
   }

   override public CData CreateData()
   {
      return new ApplyForGuildArg();
   }

   /// <summary>
   /// Copies by a round trip through a fresh COctetsStream into a new instance from CreateData.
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
      // The cast requires a COctetsStream; any other IOctetsStream throws InvalidCastException.
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).Marshal(m_qwGuildID);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_qwGuildID);
      return os;
   }

   /// <summary>
   /// Produces ApplyForGuildArg{m_qwGuildID = ...}.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("ApplyForGuildArg{");
      ((IStringBuilder)strOs).Marshal("m_qwGuildID = ");
      ((IStringBuilder)strOs).Marshal(m_qwGuildID);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
