/// <summary>
/// Defines two messages built on the same CProtocol pattern: the constructor and Clear set the
/// defaults, Marshal and UnMarshal move the fields through a COctetsStream in one fixed order,
/// Clone copies through a fresh stream, and MarshalString dumps name = value text. This class
/// carries three request-side fields followed by a result description and a result flag, and
/// reports Level_0. The notification below carries two strings and reports Level_3. Both answer
/// true from IsCanCache.
/// </summary>
public class PtcC2MAck_DoLuaString:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 1125;
public string m_strXml;
public uint m_dwIWebTcpLinkID;
public bool m_bIsFromCardServer;
public string m_strResultDesc;
public bool m_bResult;
public PtcC2MAck_DoLuaString():base(1125){
m_strXml = "";
m_dwIWebTcpLinkID = 0;
m_bIsFromCardServer = false;
m_strResultDesc = "";
m_bResult = false;
}
//GetName
public override string GetName() { return "PtcC2MAck_DoLuaString"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_strXml = "";
m_dwIWebTcpLinkID = 0;
m_bIsFromCardServer = false;
m_strResultDesc = "";
m_bResult = false;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2MAck_DoLuaString(); }
//ICloneable<Data>
public override OBBENOR.CData Clone(){
COctetsStream os=new COctetsStream();
OBBENOR.CData data= CreateData();
os.Marshal(this);
os.UnMarshal(data);
return data;
}
//IMarshal
public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// The order is xml string, link id, server flag, result description, result flag, and UnMarshal
// reads them in exactly that sequence.
os.Marshal(m_strXml);
os.Marshal(m_dwIWebTcpLinkID);
os.Marshal(m_bIsFromCardServer);
os.Marshal(m_strResultDesc);
os.Marshal(m_bResult);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// Each read assigns by ref into its field; a mismatch in order would hand a string's encoding to
// the uint or bool reads.
os.UnMarshal(ref m_strXml);
os.UnMarshal(ref m_dwIWebTcpLinkID);
os.UnMarshal(ref m_bIsFromCardServer);
os.UnMarshal(ref m_strResultDesc);
os.UnMarshal(ref m_bResult);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2MAck_DoLuaString{");
sb.Marshal("m_strXml = ");sb.Marshal(m_strXml);
sb.Marshal(", m_dwIWebTcpLinkID = ");sb.Marshal(m_dwIWebTcpLinkID);
sb.Marshal(", m_bIsFromCardServer = ");sb.Marshal(m_bIsFromCardServer);
sb.Marshal(", m_strResultDesc = ");sb.Marshal(m_strResultDesc);
sb.Marshal(", m_bResult = ");sb.Marshal(m_bResult);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries two strings, dump info then bug info, and reports Level_3 as its profile level.
/// </summary>
public class PtcC2MNtf_UploadDump:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 393;
public string m_strDumpInfo;
public string m_strBugInfo;
public PtcC2MNtf_UploadDump():base(393){
m_strDumpInfo = "";
m_strBugInfo = "";
}
//GetName
public override string GetName() { return "PtcC2MNtf_UploadDump"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
m_strDumpInfo = "";
m_strBugInfo = "";
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2MNtf_UploadDump(); }
//ICloneable<Data>
public override OBBENOR.CData Clone(){
COctetsStream os=new COctetsStream();
OBBENOR.CData data= CreateData();
os.Marshal(this);
os.UnMarshal(data);
return data;
}
//IMarshal
public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// Dump info is written first and read first, and both strings start as "" and are cleared back to
// it.
os.Marshal(m_strDumpInfo);
os.Marshal(m_strBugInfo);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_strDumpInfo);
os.UnMarshal(ref m_strBugInfo);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2MNtf_UploadDump{");
sb.Marshal("m_strDumpInfo = ");sb.Marshal(m_strDumpInfo);
sb.Marshal(", m_strBugInfo = ");sb.Marshal(m_strBugInfo);
sb.Marshal("}");
return sb0;
}
}
