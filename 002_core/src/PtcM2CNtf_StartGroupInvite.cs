/*
 * Carries a group invitation under message type 559: the group ID and the leader's name. Marshal
 * writes the ID first and the name second, UnMarshal reads them back in that order, and
 * MarshalString prints them the same way. Clear and the constructor set the two fields to 0 and
 * the empty string.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_StartGroupInvite : CProtocol
{
 public const uint PROTOCOL_TYPE = 559;
 /* 组队ID */
 public UInt64 m_qwGroupID;
 /* 队长名称 */
 public string m_strLeaderName;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 public PtcM2CNtf_StartGroupInvite() : base(559)
 {
 m_qwGroupID = 0;
 m_strLeaderName = "";
 }
 public override string GetName() {
  return "PtcM2CNtf_StartGroupInvite";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_qwGroupID = 0;
  m_strLeaderName = "";
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_StartGroupInvite();
 }
 /// <summary>
 /// Copies the message by round-tripping it through a new stream.
 /// </summary>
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
  // The 64-bit ID comes before the string. Reversing the order here without also reversing it in
  // UnMarshal would decode both fields wrongly.
  _os_.Marshal(m_qwGroupID);
  _os_.Marshal(m_strLeaderName);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_qwGroupID);
  _os_.UnMarshal(ref m_strLeaderName);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_StartGroupInvite{");
  _sb_.Marshal("m_qwGroupID = ");
  _sb_.Marshal(m_qwGroupID);
  _sb_.Marshal(", m_strLeaderName = ");
  _sb_.Marshal(m_strLeaderName);
  _sb_.Marshal("}");
  return sb;
 }
}
