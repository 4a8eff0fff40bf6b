/*
 * Carries a result code and a collection type, both enums, through the OBBENOR stream and text
 * builders. Marshal writes the result before the type, and UnMarshal reads them back in that
 * order. New and cleared objects hold ECRC_SUCCESS and COLLECTION_DEFEND_KAIFENG.
 */
using OBBENOR;

public class AnswerCollectionRes : CData
{
   public ECliRetCode m_eResult;
   public ECollectionType m_eCollectionType;

   public AnswerCollectionRes()
   {
      m_eResult = ECliRetCode.ECRC_SUCCESS;
      m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
   }

   /// <summary>
   /// Matches the constructor's defaults, so a cleared object cannot be told apart from a new one.
   /// </summary>
   public override void Clear()
   {
      m_eResult = ECliRetCode.ECRC_SUCCESS;
      m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
   }

   override public CData CreateData()
   {
      return new AnswerCollectionRes();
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
   /// Both enums use COctetsStream's direct overloads, so os must be a COctetsStream; the result is
   /// written first.
   /// </summary>
   override public IOctetsStream Marshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      keyOs.Marshal(m_eResult);
      keyOs.Marshal(m_eCollectionType);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      COctetsStream keyOs = (COctetsStream)os;

      keyOs.UnMarshal(ref m_eResult);
      keyOs.UnMarshal(ref m_eCollectionType);
      return os;
   }

   /// <summary>
   /// Both enums are rendered with ToString, so the text shows member names rather than numbers.
   /// </summary>
   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("AnswerCollectionRes{");
      ((IStringBuilder)strOs).Marshal("m_eResult = ");
      ((IStringBuilder)strOs).Marshal(m_eResult.ToString());
      ((IStringBuilder)strOs).Marshal(", m_eCollectionType = ");
      ((IStringBuilder)strOs).Marshal(m_eCollectionType.ToString());
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }
}
