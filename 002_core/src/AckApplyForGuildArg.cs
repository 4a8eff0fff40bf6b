/*
 * Carries an account ID and an accept flag as a two-field message. Marshal writes the ID and then
 * the flag, and UnMarshal reads them back in the same order. Clone copies by passing both fields
 * through a fresh COctetsStream.
 */
using OBBENOR;

public class AckApplyForGuildArg : CData
{
   public ulong m_qwAccountID;
   public bool m_bAccept;

   public AckApplyForGuildArg()
   {
      m_qwAccountID = 0ul;
      m_bAccept = false;
   }

   public override void Clear()
   {
      m_qwAccountID = 0ul;
      m_bAccept = false;
   }

   override public CData CreateData()
   {
      return new AckApplyForGuildArg();
   }

   /// <summary>
   /// The copy is built by serialising and then deserialising, so it carries only what Marshal
   /// writes.
   /// </summary>
   override public CData Clone()
   {
      COctetsStream tmpStream = new COctetsStream();
      CData tmpData = CreateData();
      ((IOctetsStream)tmpStream).Marshal(this);
      ((IOctetsStream)tmpStream).UnMarshal(tmpData);
      return tmpData;
   }

   /// <summary>
   /// The 64-bit ID goes before the flag, and UnMarshal must keep this order.
   /// </summary>
   override public IOctetsStream Marshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).Marshal(m_qwAccountID);
      ((IOctetsStream)keyOs).Marshal(m_bAccept);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_qwAccountID);
      ((IOctetsStream)keyOs).UnMarshal(ref m_bAccept);
      return os;
   }

   /// <summary>
   /// Produces AckApplyForGuildArg{m_qwAccountID = ..., m_bAccept = ...}; sb must be a
   /// CStringBuilder, or the cast throws.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("AckApplyForGuildArg{");
      ((IStringBuilder)strOs).Marshal("m_qwAccountID = ");
      ((IStringBuilder)strOs).Marshal(m_qwAccountID);
      ((IStringBuilder)strOs).Marshal(", m_bAccept = ");
      ((IStringBuilder)strOs).Marshal(m_bAccept);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
