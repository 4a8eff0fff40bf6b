/*
 * Carries a group ID and an accept flag as a two-field message. Marshal writes the ID and then the
 * flag, and UnMarshal reads them back in the same order. Clone makes a copy through a fresh
 * COctetsStream round trip.
 */
using OBBENOR;

public class AnswerGroupInviteArg : CData
{
   public ulong m_qwGroupID;
   public bool m_bAccept;

   public AnswerGroupInviteArg()
   {
      m_qwGroupID = 0ul;
      m_bAccept = false;
   }

   public override void Clear()
   {
      m_qwGroupID = 0ul;
      m_bAccept = false;
   }

   override public CData CreateData()
   {
      return new AnswerGroupInviteArg();
   }

   /// <summary>
   /// The clone is produced by serialisation, so it holds only what Marshal writes.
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

      ((IOctetsStream)keyOs).Marshal(m_qwGroupID);
      ((IOctetsStream)keyOs).Marshal(m_bAccept);
      return os;
   }

   /// <summary>
   /// The reads run by ref in the write order; a change to one method needs the same change in the
   /// other.
   /// </summary>
   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_qwGroupID);
      ((IOctetsStream)keyOs).UnMarshal(ref m_bAccept);
      return os;
   }

   /// <summary>
   /// Produces AnswerGroupInviteArg{m_qwGroupID = ..., m_bAccept = ...}.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("AnswerGroupInviteArg{");
      ((IStringBuilder)strOs).Marshal("m_qwGroupID = ");
      ((IStringBuilder)strOs).Marshal(m_qwGroupID);
      ((IStringBuilder)strOs).Marshal(", m_bAccept = ");
      ((IStringBuilder)strOs).Marshal(m_bAccept);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
