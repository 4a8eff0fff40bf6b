/*
 * Carries an invitation to a collection under message type 685: the collection ID, its type and
 * the leader's name. The three fields are written and read in a fixed order (ID, type, name), and
 * MarshalString prints them in that same order. Clone round-trips through a fresh stream, and
 * Clear resets every field to the constructor's defaults.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_InviteCollectionMember : CProtocol
{
 public const uint PROTOCOL_TYPE = 685;
 public UInt64 m_qwCollectionID;
 /* 集合类型 */
 public ECollectionType m_eCollectionType;
 /* 队长名字 */
 public string m_strLeaderName;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 /// <summary>
 /// Defaults are ID 0, COLLECTION_DEFEND_KAIFENG and an empty name. Clear repeats them, so the two
 /// must change together.
 /// </summary>
 public PtcM2CNtf_InviteCollectionMember() : base(685)
 {
 m_qwCollectionID = 0;
 m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
 m_strLeaderName = "";
 }
 public override string GetName() {
  return "PtcM2CNtf_InviteCollectionMember";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_qwCollectionID = 0;
  m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
  m_strLeaderName = "";
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_InviteCollectionMember();
 }
 public override CData Clone()
 {
  COctetsStream os = new COctetsStream();
  CData ret = CreateData();
  os.Marshal(this);
  os.UnMarshal(ret);
  return ret;
 }
 public override IOctetsStream Marshal(IOctetsStream os)
 {
  // The write order here must match UnMarshal exactly. Swapping two lines would make the reader
  // take bytes meant for another field.
  COctetsStream _os_ = (COctetsStream)os;
  _os_.Marshal(m_qwCollectionID);
  _os_.Marshal(m_eCollectionType);
  _os_.Marshal(m_strLeaderName);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_qwCollectionID);
  _os_.UnMarshal(ref m_eCollectionType);
  _os_.UnMarshal(ref m_strLeaderName);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_InviteCollectionMember{");
  _sb_.Marshal("m_qwCollectionID = ");
  _sb_.Marshal(m_qwCollectionID);
  _sb_.Marshal(", m_eCollectionType = ");
  _sb_.Marshal(m_eCollectionType.ToString());
  _sb_.Marshal(", m_strLeaderName = ");
  _sb_.Marshal(m_strLeaderName);
  _sb_.Marshal("}");
  return sb;
 }
}
