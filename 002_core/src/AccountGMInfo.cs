/*
 * Holds two parallel groups of account restriction settings, one for login and one for talk, each
 * made of a flag, three uint times and two strings, and moves them through the OBBENOR stream and
 * text builders. Marshal writes all twelve fields in declaration order, and UnMarshal reads them
 * back in that same order. Both lists must therefore change together, or every field after the
 * change is read from the wrong bytes. Clone depends on that pairing to copy an object, and
 * MarshalString renders the same fields as readable text.
 */
using OBBENOR;

public class AccountGMInfo : CData
{
   /// <summary>
   /// Login group: this flag, the start, last and end times, and the two strings below are the
   /// first six fields written to the stream.
   /// </summary>
   public bool m_bForbidLogin;
   public uint m_dwForbidLoginStartTime;
   public uint m_dwForbidLoginLastTime;
   public uint m_dwForbidLoginEndTime;
   public string m_strLoginDesc;
   public string m_strLoginNotifyToUser;
   /// <summary>
   /// Talk group: it mirrors the login group field for field and follows it in the stream as fields
   /// seven to twelve.
   /// </summary>
   public bool m_bForbidTalk;
   public uint m_dwForbidTalkStartTime;
   public uint m_dwForbidTalkLastTime;
   public uint m_dwForbidTalkEndTime;
   public string m_strTalkDesc;
   public string m_strTalkNotifyToUser;

   /// <summary>
   /// Strings start as empty rather than null, so every field holds a defined value before it is
   /// first written.
   /// </summary>
   public AccountGMInfo()
   {
      m_bForbidLogin = false;
      m_dwForbidLoginStartTime = 0u;
      m_dwForbidLoginLastTime = 0u;
      m_dwForbidLoginEndTime = 0u;
      m_strLoginDesc = "";
      m_strLoginNotifyToUser = "";
      m_bForbidTalk = false;
      m_dwForbidTalkStartTime = 0u;
      m_dwForbidTalkLastTime = 0u;
      m_dwForbidTalkEndTime = 0u;
      m_strTalkDesc = "";
      m_strTalkNotifyToUser = "";
   }

   /// <summary>
   /// Restores exactly the constructor's values so a cleared object can be reused; a new field
   /// needs the same default in both places.
   /// </summary>
   public override void Clear()
   {
      m_bForbidLogin = false;
      m_dwForbidLoginStartTime = 0u;
      m_dwForbidLoginLastTime = 0u;
      m_dwForbidLoginEndTime = 0u;
      m_strLoginDesc = "";
      m_strLoginNotifyToUser = "";
      m_bForbidTalk = false;
      m_dwForbidTalkStartTime = 0u;
      m_dwForbidTalkLastTime = 0u;
      m_dwForbidTalkEndTime = 0u;
      m_strTalkDesc = "";
      m_strTalkNotifyToUser = "";
   }

   override public CData CreateData()
   {
      return new AccountGMInfo();
   }

   /// <summary>
   /// Copies by writing this object into a fresh COctetsStream and reading it back into a new
   /// instance from CreateData, so the copy carries exactly the fields that Marshal and UnMarshal
   /// handle.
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
      // The cast requires the caller to pass a COctetsStream; any other IOctetsStream
      // implementation throws InvalidCastException here.
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).Marshal(m_bForbidLogin);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidLoginStartTime);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidLoginLastTime);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidLoginEndTime);
      ((IOctetsStream)keyOs).Marshal(m_strLoginDesc);
      ((IOctetsStream)keyOs).Marshal(m_strLoginNotifyToUser);
      ((IOctetsStream)keyOs).Marshal(m_bForbidTalk);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidTalkStartTime);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidTalkLastTime);
      ((IOctetsStream)keyOs).Marshal(m_dwForbidTalkEndTime);
      ((IOctetsStream)keyOs).Marshal(m_strTalkDesc);
      ((IOctetsStream)keyOs).Marshal(m_strTalkNotifyToUser);
      return os;
   }

   override public IOctetsStream UnMarshal( IOctetsStream os )
   {
      // Reads each field by ref into this object in the order Marshal wrote it; a mismatch shifts
      // every later field.
      COctetsStream keyOs = (COctetsStream)os;

      ((IOctetsStream)keyOs).UnMarshal(ref m_bForbidLogin);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidLoginStartTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidLoginLastTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidLoginEndTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strLoginDesc);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strLoginNotifyToUser);
      ((IOctetsStream)keyOs).UnMarshal(ref m_bForbidTalk);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidTalkStartTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidTalkLastTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_dwForbidTalkEndTime);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strTalkDesc);
      ((IOctetsStream)keyOs).UnMarshal(ref m_strTalkNotifyToUser);
      return os;
   }

   override public IStringBuilder MarshalString( IStringBuilder sb )
   {
      // Builds text of the form AccountGMInfo{m_bForbidLogin = ..., ..., m_strTalkNotifyToUser =
      // ...} with the fields in declaration order; the cast needs a CStringBuilder.
      CStringBuilder strOs = (CStringBuilder)sb;
      ((IStringBuilder)strOs).Marshal("AccountGMInfo{");
      ((IStringBuilder)strOs).Marshal("m_bForbidLogin = ");
      ((IStringBuilder)strOs).Marshal(m_bForbidLogin);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidLoginStartTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidLoginStartTime);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidLoginLastTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidLoginLastTime);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidLoginEndTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidLoginEndTime);
      ((IStringBuilder)strOs).Marshal(", m_strLoginDesc = ");
      ((IStringBuilder)strOs).Marshal(m_strLoginDesc);
      ((IStringBuilder)strOs).Marshal(", m_strLoginNotifyToUser = ");
      ((IStringBuilder)strOs).Marshal(m_strLoginNotifyToUser);
      ((IStringBuilder)strOs).Marshal(", m_bForbidTalk = ");
      ((IStringBuilder)strOs).Marshal(m_bForbidTalk);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidTalkStartTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidTalkStartTime);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidTalkLastTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidTalkLastTime);
      ((IStringBuilder)strOs).Marshal(", m_dwForbidTalkEndTime = ");
      ((IStringBuilder)strOs).Marshal(m_dwForbidTalkEndTime);
      ((IStringBuilder)strOs).Marshal(", m_strTalkDesc = ");
      ((IStringBuilder)strOs).Marshal(m_strTalkDesc);
      ((IStringBuilder)strOs).Marshal(", m_strTalkNotifyToUser = ");
      ((IStringBuilder)strOs).Marshal(m_strTalkNotifyToUser);
      ((IStringBuilder)strOs).Marshal("}");
      return sb;
   }}
