/*
 * Defines message type 720 with an empty payload. Marshal and UnMarshal touch no bytes, Clear
 * resets nothing, and MarshalString prints only the type name in braces, so the type number alone
 * carries the message.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_StartKaiFengMatch : CProtocol
{
 public const uint PROTOCOL_TYPE = 720;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 /// <summary>
 /// The base gets 720; keep it equal to PROTOCOL_TYPE.
 /// </summary>
 public PtcM2CNtf_StartKaiFengMatch() : base(720)
 {
 }
 public override string GetName() {
  return "PtcM2CNtf_StartKaiFengMatch";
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
  return new PtcM2CNtf_StartKaiFengMatch();
 }
 /// <summary>
 /// Still round-trips through a stream, which here just yields a new empty instance.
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
  _sb_.Marshal("PtcM2CNtf_StartKaiFengMatch{");
  _sb_.Marshal("}");
  return sb;
 }
}
