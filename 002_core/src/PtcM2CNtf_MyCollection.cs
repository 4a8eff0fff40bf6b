/*
 * Delivers the player's own collection under message type 680 as a leader ID, a collection name
 * and a member list. Process passes the three values to the guard's UpdateMyGGroupInfo and then
 * hands the whole message to PK3V3Processor's UpdateTeamInfo, so both receive the same decoded
 * data. The member list is created once and reused: Clear empties it, and UnMarshal fills the
 * existing list.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_MyCollection : CProtocol
{
 public const uint PROTOCOL_TYPE = 680;
 /* 队长ID */
 public UInt64 m_qwLeaderID;
 /* 集合名称 */
 public string m_strCollectionName;
 /* 集合队员名单 */
 public List<CollectionClientMember> m_oMembers;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  // Both updates run only when the callback is non-null, and the guard update always comes first.
  if (pCore != null)
  {
   pCore.GetGuard().UpdateMyGGroupInfo(m_qwLeaderID, m_strCollectionName, m_oMembers);
   pCore.PK3V3Processor.UpdateTeamInfo(this);
  }
 }

 public PtcM2CNtf_MyCollection() : base(680)
 {
 m_qwLeaderID = 0;
 m_strCollectionName = "";
 m_oMembers = new List<CollectionClientMember>();
 }
 public override string GetName() {
  return "PtcM2CNtf_MyCollection";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_qwLeaderID = 0;
  m_strCollectionName = "";
  m_oMembers.Clear();
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_MyCollection();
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
  COctetsStream _os_ = (COctetsStream)os;
  _os_.Marshal(m_qwLeaderID);
  _os_.Marshal(m_strCollectionName);
  _os_.Marshal(m_oMembers);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_qwLeaderID);
  _os_.UnMarshal(ref m_strCollectionName);
  // Fills the existing list in place, so m_oMembers must not be null when decoding.
  _os_.UnMarshal(m_oMembers);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_MyCollection{");
  _sb_.Marshal("m_qwLeaderID = ");
  _sb_.Marshal(m_qwLeaderID);
  _sb_.Marshal(", m_strCollectionName = ");
  _sb_.Marshal(m_strCollectionName);
  _sb_.Marshal(", m_oMembers = ");
  _sb_.Marshal(m_oMembers);
  _sb_.Marshal("}");
  return sb;
 }
}
