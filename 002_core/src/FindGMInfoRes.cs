/*
 * Returns a list of GMInfo entries as one message. Marshal writes the whole list, and UnMarshal
 * fills the list this object already holds. Clone copies by a round trip through a fresh
 * COctetsStream.
 */
using OBBENOR;

public class FindGMInfoRes : CData
{
   public System.Collections.Generic.List<GMInfo> m_oVecGMInfo;

   public FindGMInfoRes()
   {
      // The list is created once here, and later code works on this same instance.
      m_oVecGMInfo = new System.Collections.Generic.List<GMInfo>();
   }

   public override void Clear()
   {
      // Empties the list in place, so the instance made in the constructor is kept.
      m_oVecGMInfo.Clear();
   }

   override public CData CreateData()
   {
      return new FindGMInfoRes();
   }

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

      keyOs.Marshal(m_oVecGMInfo);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      // The list is passed without ref, so the same object receives the entries and the field is
      // never reassigned.
      keyOs.UnMarshal(m_oVecGMInfo);
      return os;
   }

   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("FindGMInfoRes{");
      ((IStringBuilder)strOs).Marshal("m_oVecGMInfo = ");
      // The list goes through CStringBuilder's own overload, which is why the cast to
      // CStringBuilder is needed.
      strOs.Marshal(m_oVecGMInfo);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
