/*
 * Delivers the player's group information as one GetMyGroupRes record under message type 574, and
 * Process passes that record to the guard processor's UpdateMyGroupInfo. The record is allocated
 * in the constructor and then reused: Clear empties it in place and UnMarshal decodes into it, so
 * no other object is assigned to the field after construction.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_MyGroup : CProtocol
{
 public const uint PROTOCOL_TYPE = 574;
 public GetMyGroupRes m_oMyGroup;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  pCore.GuardProcessor.UpdateMyGroupInfo(m_oMyGroup);
 }

 public PtcM2CNtf_MyGroup() : base(574)
 {
  m_oMyGroup = new GetMyGroupRes();
 }
 public override string GetName() {
  return "PtcM2CNtf_MyGroup";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_oMyGroup.Clear();
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_MyGroup();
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
  _os_.Marshal(m_oMyGroup);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  // Decodes into the existing object instead of assigning a new one, which requires m_oMyGroup to
  // be non-null.
  _os_.UnMarshal(m_oMyGroup);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_MyGroup{");
  _sb_.Marshal("m_oMyGroup = ");
  _sb_.Marshal(m_oMyGroup);
  _sb_.Marshal("}");
  return sb;
 }
}
