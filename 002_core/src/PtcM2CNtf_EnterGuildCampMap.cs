/*
 * Carries a single result code for message type 868. The code is written to and read from the
 * octet stream as one field and rendered as readable text by MarshalString. Clone copies it by
 * marshalling into a fresh stream and unmarshalling into a new instance.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_EnterGuildCampMap : CProtocol
{
 public const uint PROTOCOL_TYPE = 868;
 public ECliRetCode m_eResult;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
 }

 /// <summary>
 /// The number passed to the base must equal PROTOCOL_TYPE. The result starts as ECRC_SUCCESS,
 /// which is the same value Clear restores.
 /// </summary>
 public PtcM2CNtf_EnterGuildCampMap() : base(868)
 {
 m_eResult = ECliRetCode.ECRC_SUCCESS;
 }
 public override string GetName() {
  return "PtcM2CNtf_EnterGuildCampMap";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_eResult = ECliRetCode.ECRC_SUCCESS;
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_EnterGuildCampMap();
 }
 /// <summary>
 /// Copies through the wire format, so the clone holds exactly what Marshal writes and UnMarshal
 /// reads back.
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
  _os_.Marshal(m_eResult);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_eResult);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_EnterGuildCampMap{");
  _sb_.Marshal("m_eResult = ");
  _sb_.Marshal(m_eResult.ToString());
  _sb_.Marshal("}");
  return sb;
 }
}
