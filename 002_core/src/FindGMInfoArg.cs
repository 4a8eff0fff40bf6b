/*
 * Carries one search string as a message through the OBBENOR stream and text builders. New and
 * cleared objects hold an empty string rather than null.
 */
using OBBENOR;

public class FindGMInfoArg : CData
{
   public string m_strFind;

   public FindGMInfoArg()
   {
      m_strFind = "";
   }

   public override void Clear()
   {
      m_strFind = "";
   }

   override public CData CreateData()
   {
      return new FindGMInfoArg();
   }

   /// <summary>
   /// Copies by serialising into a fresh COctetsStream and deserialising into a new instance.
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

      ((IOctetsStream)keyOs).Marshal(m_strFind);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      // The cast needs a COctetsStream; the string is then read by ref into m_strFind.
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_strFind);
      return os;
   }

   /// <summary>
   /// Produces FindGMInfoArg{m_strFind = ...}.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("FindGMInfoArg{");
      ((IStringBuilder)strOs).Marshal("m_strFind = ");
      ((IStringBuilder)strOs).Marshal(m_strFind);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
