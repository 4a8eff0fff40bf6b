/*
 * Describes a named command with a format string and a set of server names, and serialises those
 * three fields in that order. The server names are kept in a SortedSet, so duplicates collapse and
 * Marshal and MarshalString see the names in sorted order. Clone copies by a round trip through a
 * fresh COctetsStream.
 */
using OBBENOR;

public class GMInfo : CData
{
   public string m_strCommandName;
   public string m_strCommandFormat;
   public SortedSet<string> m_oSetServerName;

   public GMInfo()
   {
      m_strCommandName = "";
      m_strCommandFormat = "";
      // The set is created once here; Clear empties it in place instead of replacing it, so other
      // references to it stay valid.
      m_oSetServerName = new SortedSet<string>();
   }

   public override void Clear()
   {
      m_strCommandName = "";
      m_strCommandFormat = "";
      m_oSetServerName.Clear();
   }

   override public CData CreateData()
   {
      return new GMInfo();
   }

   override public CData Clone()
   {
      COctetsStream tmpStream = new COctetsStream();
      CData tmpData = CreateData();
      ((IOctetsStream)tmpStream).Marshal(this);
      ((IOctetsStream)tmpStream).UnMarshal(tmpData);
      return tmpData;
   }

   /// <summary>
   /// The two strings are written before the set, and UnMarshal must read in the same order.
   /// </summary>
   override public IOctetsStream Marshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).Marshal(m_strCommandName);
      ((IOctetsStream)keyOs).Marshal(m_strCommandFormat);
      keyOs.Marshal(m_oSetServerName);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_strCommandName);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strCommandFormat);
      // The set is passed without ref, so the stream works on the existing instance and the field
      // keeps pointing at it.
      keyOs.UnMarshal(m_oSetServerName);
      return os;
   }

   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("GMInfo{");
      ((IStringBuilder)strOs).Marshal("m_strCommandName = ");
      ((IStringBuilder)strOs).Marshal(m_strCommandName);
      ((IStringBuilder)strOs).Marshal(", m_strCommandFormat = ");
      ((IStringBuilder)strOs).Marshal(m_strCommandFormat);
      ((IStringBuilder)strOs).Marshal(", m_oSetServerName = ");
      // The set goes through CStringBuilder's own overload and is rendered in its sorted order.
      strOs.Marshal(m_oSetServerName);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
