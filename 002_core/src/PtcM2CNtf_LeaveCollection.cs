/*
 * Defines message type 683 with no payload. Marshal and UnMarshal read and write nothing, Clear
 * has nothing to reset, and MarshalString prints just the type name in braces. The message carries
 * meaning only through its type number.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_LeaveCollection : CProtocol
{
 public const uint PROTOCOL_TYPE = 683;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 /// <summary>
 /// The base receives 683; keep it equal to PROTOCOL_TYPE whenever either changes.
 /// </summary>
 public PtcM2CNtf_LeaveCollection() : base(683)
 {
 }
 public override string GetName() {
  return "PtcM2CNtf_LeaveCollection";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_LeaveCollection();
 }
 /// <summary>
 /// Clone still goes through a stream, which here yields a fresh empty instance.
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
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_LeaveCollection{");
  _sb_.Marshal("}");
  return sb;
 }
}
