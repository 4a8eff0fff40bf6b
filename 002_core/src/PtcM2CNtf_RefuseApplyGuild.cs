/*
 * Carries one guild name under message type 648. The name is written and read as a single string,
 * printed by MarshalString, and reset to empty by Clear. Clone copies the message through a fresh
 * stream into a new instance from CreateData.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_RefuseApplyGuild : CProtocol
{
 public const uint PROTOCOL_TYPE = 648;
 public string m_strGuildName;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 /// <summary>
 /// The base receives 648, matching PROTOCOL_TYPE. The empty-string default is what Clear restores.
 /// </summary>
 public PtcM2CNtf_RefuseApplyGuild() : base(648)
 {
 m_strGuildName = "";
 }
 public override string GetName() {
  return "PtcM2CNtf_RefuseApplyGuild";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_strGuildName = "";
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_RefuseApplyGuild();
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
  // Marshal and UnMarshal each handle only this string, so adding a field means adding it to both
  // in the same position.
  _os_.Marshal(m_strGuildName);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_strGuildName);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_RefuseApplyGuild{");
  _sb_.Marshal("m_strGuildName = ");
  _sb_.Marshal(m_strGuildName);
  _sb_.Marshal("}");
  return sb;
 }
}
