/*
 * Carries the leader's name for message type 570 as its only field. The name is written and read
 * as one string and printed by MarshalString. Clear and the constructor both set it to the empty
 * string, and Clone copies the message by marshalling into a fresh stream and unmarshalling into a
 * new instance.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_StartDefendInvite : CProtocol
{
 public const uint PROTOCOL_TYPE = 570;
 /* 队长名称 */
 public string m_strLeaderName;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 public PtcM2CNtf_StartDefendInvite() : base(570)
 {
 m_strLeaderName = "";
 }
 public override string GetName() {
  return "PtcM2CNtf_StartDefendInvite";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_strLeaderName = "";
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_StartDefendInvite();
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
  // Only the leader name goes on the wire, and UnMarshal must read exactly what this writes.
  _os_.Marshal(m_strLeaderName);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_strLeaderName);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_StartDefendInvite{");
  _sb_.Marshal("m_strLeaderName = ");
  _sb_.Marshal(m_strLeaderName);
  _sb_.Marshal("}");
  return sb;
 }
}
