/*
 * Defines a protocol message, identified by PROTOCOL_TYPE, that carries an EGMMessageType and a
 * text message. The constructor passes the type constant to the CProtocol base. Marshal writes the
 * type and then the text, and UnMarshal reads them back in that order. Clone copies by a round
 * trip through a fresh COctetsStream.
 */
using System;

using OBBENOR;

public class PtcC2MReq_GMMessage : CProtocol
{
   /// <summary>
   /// Passed to the CProtocol base constructor by every instance of this class.
   /// </summary>
   public const uint PROTOCOL_TYPE = 142u;

   public EGMMessageType m_eGMMessageType;
   public string m_strMessage;

   public PtcC2MReq_GMMessage():base(PROTOCOL_TYPE)
   {
      // A new message starts with EGMMT_INVLAID and an empty string, and Clear restores both.
      m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
      m_strMessage = "";
   }

   override public string GetName()
   {
      return "PtcC2MReq_GMMessage";
   }

   /// <summary>
   /// GetProfileLevel and IsCanCache both return constants, so their answers never depend on the
   /// message content.
   /// </summary>
   override public UInt16 GetProfileLevel()
   {
      return 0;
   }

   override public void Clear()
   {
      m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
      m_strMessage = "";
   }
   override public bool IsCanCache()
   {
      return true;
   }

   override public CData CreateData()
   {
      return new PtcC2MReq_GMMessage();
   }

   /// <summary>
   /// The copy is rebuilt from the serialised bytes, so it carries only the type and the text.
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

      // The enum uses COctetsStream's direct overload and is written before the string; UnMarshal
      // reads in the same order.
      keyOs.Marshal(m_eGMMessageType);
      ((IOctetsStream)keyOs).Marshal(m_strMessage);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      keyOs.UnMarshal(ref m_eGMMessageType);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strMessage);
      return os;
   }

   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      // Produces PtcC2MReq_GMMessage{m_eGMMessageType = ..., m_strMessage = ...}, with the enum
      // shown by its member name.
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("PtcC2MReq_GMMessage{");
      ((IStringBuilder)strOs).Marshal("m_eGMMessageType = ");
      ((IStringBuilder)strOs).Marshal(m_eGMMessageType.ToString());
      ((IStringBuilder)strOs).Marshal(", m_strMessage = ");
      ((IStringBuilder)strOs).Marshal(m_strMessage);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }

}
