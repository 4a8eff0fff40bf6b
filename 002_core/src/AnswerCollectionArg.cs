/*
 * Carries a collection ID and an accept flag as a two-field message. Marshal writes the ID first
 * and the flag second, and UnMarshal reads them back in the same order. Clone duplicates an object
 * by running it through a fresh COctetsStream.
 */
using OBBENOR;

public class AnswerCollectionArg : CData
{
   public ulong m_qwCollectionID;
   public bool m_bAccept;

   public AnswerCollectionArg()
   {
      m_qwCollectionID = 0ul;
      m_bAccept = false;
   }

   public override void Clear()
   {
      m_qwCollectionID = 0ul;
      m_bAccept = false;
   }

   override public CData CreateData()
   {
      return new AnswerCollectionArg();
   }

   /// <summary>
   /// The copy comes from serialising this object and deserialising it into a new instance, so only
   /// the marshalled fields carry over.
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

      ((IOctetsStream)keyOs).Marshal(m_qwCollectionID);
      ((IOctetsStream)keyOs).Marshal(m_bAccept);
      return os;
   }

   /// <summary>
   /// Reads by ref in the same order Marshal wrote; swapping the two calls would misread both
   /// fields.
   /// </summary>
   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_qwCollectionID);
      ((IOctetsStream)keyOs).UnMarshal(ref m_bAccept);
      return os;
   }

   /// <summary>
   /// Produces AnswerCollectionArg{m_qwCollectionID = ..., m_bAccept = ...}.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("AnswerCollectionArg{");
      ((IStringBuilder)strOs).Marshal("m_qwCollectionID = ");
      ((IStringBuilder)strOs).Marshal(m_qwCollectionID);
      ((IStringBuilder)strOs).Marshal(", m_bAccept = ");
      ((IStringBuilder)strOs).Marshal(m_bAccept);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
