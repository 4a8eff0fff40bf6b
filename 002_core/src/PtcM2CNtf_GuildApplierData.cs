/*
 * Delivers one guild applier record under message type 643. Process hands the record to the guild
 * processor's AddApplier and then asks the notice processor to refresh the guild dynamic notice,
 * in that order. The record object is created once in the constructor and reused: Clear empties it
 * in place, and UnMarshal fills it in place instead of replacing it.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_GuildApplierData : CProtocol
{
 public const uint PROTOCOL_TYPE = 643;
 public GuildApplierData m_oApplier;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  pCore.GuildProcessor.AddApplier(m_oApplier);
  pCore.NoticeProcessor.UpdateGuildDynamicNotice();
 }

 public PtcM2CNtf_GuildApplierData() : base(643)
 {
  m_oApplier = new GuildApplierData();
 }
 public override string GetName() {
  return "PtcM2CNtf_GuildApplierData";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_oApplier.Clear();
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_GuildApplierData();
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
  _os_.Marshal(m_oApplier);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  // Reads into the existing object, so m_oApplier must not be null when a message is decoded.
  _os_.UnMarshal(m_oApplier);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_GuildApplierData{");
  _sb_.Marshal("m_oApplier = ");
  _sb_.Marshal(m_oApplier);
  _sb_.Marshal("}");
  return sb;
 }
}
