/*
 * Tells the client, under message type 403, whether the player belongs to a guild. Process copies
 * the flag into the guild processor. Only when the flag is false does it also call SetNoGuild, so
 * a true value changes the flag alone.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CNtf_HasGuild : CProtocol
{
 public const uint PROTOCOL_TYPE = 403;
 public bool m_bHasGuild;

 public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
 {
  CCore pCore = pNetworkCallBack as CCore;
  pCore.GuildProcessor.HasGuild = m_bHasGuild;
  // Example: m_bHasGuild = false sets HasGuild to false and then runs SetNoGuild, while
  // m_bHasGuild = true skips this block.
  if (!m_bHasGuild)
  {
             pCore.GuildProcessor.SetNoGuild();
  }
 }

 public PtcM2CNtf_HasGuild() : base(403)
 {
 m_bHasGuild = false;
 }
 public override string GetName() {
  return "PtcM2CNtf_HasGuild";
 }
 public override UInt16 GetProfileLevel() {
  return 0;
 }
 public override void Clear()
 {
  m_bHasGuild = false;
 }
 public override bool IsCanCache()
 {
  return true;
 }
 public override CData CreateData()
 {
  return new PtcM2CNtf_HasGuild();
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
  // A single bool is the whole payload, and Marshal and UnMarshal must stay symmetric.
  COctetsStream _os_ = (COctetsStream)os;
  _os_.Marshal(m_bHasGuild);
  return os;
 }
 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream _os_ = (COctetsStream)os;
  _os_.UnMarshal(ref m_bHasGuild);
  return os;
 }
 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder _sb_ = (CStringBuilder)sb;
  _sb_.Marshal("PtcM2CNtf_HasGuild{");
  _sb_.Marshal("m_bHasGuild = ");
  _sb_.Marshal(m_bHasGuild);
  _sb_.Marshal("}");
  return sb;
 }
}
