/*
 * Sets, under message type 790, the flag recording whether the player left a guild today. Process
 * writes the received value straight into the account summary info held by the core's account,
 * overwriting the previous value. The flag defaults to false in both the constructor and Clear.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_SetLeaveGuildToday : CProtocol
{
 public const uint PROTOCOL_TYPE = 790;
 public bool m_bLeaveGuildToday;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  // Example: a message carrying true sets m_bLeaveGuildToday on the account summary to true, and a
  // later message carrying false sets it back to false.
  pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bLeaveGuildToday = m_bLeaveGuildToday;
 }

 public PtcM2CNtf_SetLeaveGuildToday() : base(790)
 {
 m_bLeaveGuildToday = false;
 }
 public override string GetName() {
  return "PtcM2CNtf_SetLeaveGuildToday";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_bLeaveGuildToday = false;
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_SetLeaveGuildToday();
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
  _os_.Marshal(m_bLeaveGuildToday);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_bLeaveGuildToday);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_SetLeaveGuildToday{");
  _sb_.Marshal("m_bLeaveGuildToday = ");
  _sb_.Marshal(m_bLeaveGuildToday);
  _sb_.Marshal("}");
  return sb;
 }
}
