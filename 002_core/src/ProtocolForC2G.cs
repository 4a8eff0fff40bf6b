/*
 * Defines client request messages, each a CProtocol subclass with a few typed public fields that
 * it can write to a COctetsStream and read back from one. Every class follows one pattern. The
 * constructor passes a type number to the base and sets field defaults. Marshal writes the fields
 * in a fixed order, and UnMarshal reads them back in that same order. Clone makes a copy by
 * marshalling the instance into a fresh stream and unmarshalling that stream into a blank instance
 * from CreateData. Clear puts the fields back to their constructor defaults so an instance can be
 * reused, and MarshalString renders a one-line name = value dump; five of the classes carry no
 * fields at all.
 */
using System.Collections.Generic;
/// <summary>
/// Carries one role id and, unlike most classes here, answers Level_3 from GetProfileLevel.
/// </summary>
public class PtcC2GReq_AskBlockStatus:OBBENOR.CProtocol
{
/// <summary>
/// The constructor passes the same literal to CProtocol, so changing one without the other leaves
/// PROTOCOL_TYPE and the number given to the base out of step.
/// </summary>
public const uint PROTOCOL_TYPE = 809;
public uint m_dwRoleID;
/// <summary>
/// The defaults set here are the same values Clear restores, so a new instance and a cleared one
/// make the same Marshal calls with the same values.
/// </summary>
public PtcC2GReq_AskBlockStatus():base(809){
m_dwRoleID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_AskBlockStatus"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
// Clear must reset every field the constructor sets; a field left out would carry a value from the
// previous use of this instance into its next one.
m_dwRoleID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_AskBlockStatus(); }
//ICloneable<Data>
public override OBBENOR.CData Clone(){
// Clone goes through the wire format instead of copying fields. This instance is marshalled into a
// new stream, and that stream is unmarshalled into the blank instance CreateData returns. If
// Marshal and UnMarshal ever disagree on field order, the clone is wrong in the same way a decoded
// message would be.
COctetsStream os=new COctetsStream();
// CreateData must return this exact class; a different type would receive bytes laid out for
// another field list.
OBBENOR.CData data= CreateData();
os.Marshal(this);
os.UnMarshal(data);
return data;
}
//IMarshal
public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os0){
// The cast requires a COctetsStream. Any other IOctetsStream implementation makes it throw
// InvalidCastException before anything is written.
COctetsStream os=(COctetsStream)os0;
os.Marshal(m_dwRoleID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
// UnMarshal must read fields in exactly the order Marshal writes them. With a single field the
// order is trivial, but every multi-field class below depends on it.
COctetsStream os=(COctetsStream)os0;
// The field is passed by ref, so the stream assigns the decoded value straight into it.
os.UnMarshal(ref m_dwRoleID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
// The dump is the class name, an opening brace, each field as name = value, then a closing brace,
// for example PtcC2GReq_AskBlockStatus{m_dwRoleID = ...}.
sb.Marshal("PtcC2GReq_AskBlockStatus{");
sb.Marshal("m_dwRoleID = ");sb.Marshal(m_dwRoleID);
sb.Marshal("}");
// Returns the caller's builder sb0 rather than the cast local sb; both refer to the same object.
return sb0;
}
}
/// <summary>
/// Has the same single-uint layout as PtcC2GReq_AskBlockStatus but its own type number and Level_0,
/// so the two produce identical field bytes for the same role id.
/// </summary>
public class PtcC2GReq_AssistFriend:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 1006;
public uint m_dwRoleID;
public PtcC2GReq_AssistFriend():base(1006){
m_dwRoleID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_AssistFriend"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwRoleID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_AssistFriend(); }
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
// Only m_dwRoleID is written, so this message carries nothing beyond that one value.
os.Marshal(m_dwRoleID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwRoleID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_AssistFriend{");
sb.Marshal("m_dwRoleID = ");sb.Marshal(m_dwRoleID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Pairs a role id with a flag, and the id always comes before the flag on both the write and the
/// read side.
/// </summary>
public class PtcC2GReq_BlockStatus:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 1050;
public uint m_dwRoleID;
public bool m_bIsBlock;
public PtcC2GReq_BlockStatus():base(1050){
m_dwRoleID = 0;
// The flag defaults to false, and Clear sets it back to false.
m_bIsBlock = false;
}
//GetName
public override string GetName() { return "PtcC2GReq_BlockStatus"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwRoleID = 0;
m_bIsBlock = false;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_BlockStatus(); }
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
os.Marshal(m_dwRoleID);
// m_bIsBlock goes second and UnMarshal reads it second, so reordering only one side makes each
// field decode the other's encoding.
os.Marshal(m_bIsBlock);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwRoleID);
os.UnMarshal(ref m_bIsBlock);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_BlockStatus{");
sb.Marshal("m_dwRoleID = ");sb.Marshal(m_dwRoleID);
// Fields after the first are prefixed with ", ", so the dump reads
// PtcC2GReq_BlockStatus{m_dwRoleID = ..., m_bIsBlock = ...}.
sb.Marshal(", m_bIsBlock = ");sb.Marshal(m_bIsBlock);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries an index, a count and an item id. The index is a signed int while the other two are
/// unsigned, and that decides which Marshal and UnMarshal overload each one uses.
/// </summary>
public class PtcC2GReq_BuyTrainingCamp:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 660;
public int m_iIndex;
public uint m_dwNum;
public uint m_dwItemID;
public PtcC2GReq_BuyTrainingCamp():base(660){
m_iIndex = 0;
m_dwNum = 0;
m_dwItemID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_BuyTrainingCamp"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_iIndex = 0;
m_dwNum = 0;
m_dwItemID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_BuyTrainingCamp(); }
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
// The write order is index, count, item id, and UnMarshal reads the same three in the same order.
// A new field must go into both methods, Clear, the constructor and MarshalString at the same
// position.
os.Marshal(m_iIndex);
os.Marshal(m_dwNum);
os.Marshal(m_dwItemID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// The first read fills the int field, so the stream has to hold an int encoding at this point,
// which is what Marshal wrote first.
os.UnMarshal(ref m_iIndex);
os.UnMarshal(ref m_dwNum);
os.UnMarshal(ref m_dwItemID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_BuyTrainingCamp{");
sb.Marshal("m_iIndex = ");sb.Marshal(m_iIndex);
sb.Marshal(", m_dwNum = ");sb.Marshal(m_dwNum);
sb.Marshal(", m_dwItemID = ");sb.Marshal(m_dwItemID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Its single field is a hero id; otherwise it is laid out like the other one-uint requests.
/// </summary>
public class PtcC2GReq_CallAssistFriend:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 244;
public uint m_dwHeroID;
public PtcC2GReq_CallAssistFriend():base(244){
m_dwHeroID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_CallAssistFriend"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwHeroID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_CallAssistFriend(); }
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
// Only m_dwHeroID is written.
os.Marshal(m_dwHeroID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwHeroID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_CallAssistFriend{");
sb.Marshal("m_dwHeroID = ");sb.Marshal(m_dwHeroID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries a single uint, m_dwID, and nothing else.
/// </summary>
public class PtcC2GReq_DeleteMailBox:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 165;
public uint m_dwID;
public PtcC2GReq_DeleteMailBox():base(165){
m_dwID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_DeleteMailBox"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_DeleteMailBox(); }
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
// m_dwID is the whole payload; zero is also the default set by the constructor and Clear.
os.Marshal(m_dwID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_DeleteMailBox{");
sb.Marshal("m_dwID = ");sb.Marshal(m_dwID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Its one field is declared int, so it goes through the int overloads of Marshal and UnMarshal
/// rather than the uint ones used by most classes here.
/// </summary>
public class PtcC2GReq_DrawTrainingAward:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 774;
public int m_iAwardIndex;
public PtcC2GReq_DrawTrainingAward():base(774){
m_iAwardIndex = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_DrawTrainingAward"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_iAwardIndex = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_DrawTrainingAward(); }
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
// A change of this field's C# type would silently pick another Marshal overload and change the
// encoding on this side only.
os.Marshal(m_iAwardIndex);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_iAwardIndex);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_DrawTrainingAward{");
sb.Marshal("m_iAwardIndex = ");sb.Marshal(m_iAwardIndex);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries one string. It starts as "" and Clear sets it back to "", so it is not null after
/// construction or Clear.
/// </summary>
public class PtcC2GReq_FilterRoles:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 561;
public string m_strString;
public PtcC2GReq_FilterRoles():base(561){
m_strString = "";
}
//GetName
public override string GetName() { return "PtcC2GReq_FilterRoles"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_strString = "";
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_FilterRoles(); }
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
// The string is handed to the stream's string overload; how its length and characters are encoded
// is defined there, not here.
os.Marshal(m_strString);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// The read assigns a new string reference into the field by ref; the previous string object is not
// changed, since .NET strings are immutable.
os.UnMarshal(ref m_strString);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_FilterRoles{");
sb.Marshal("m_strString = ");sb.Marshal(m_strString);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Has no fields. Marshal and UnMarshal only cast the stream and return it, so this class writes no
/// field data of its own.
/// </summary>
public class PtcC2GReq_JoinPK3V3:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 202;
public PtcC2GReq_JoinPK3V3():base(202){
}
//GetName
public override string GetName() { return "PtcC2GReq_JoinPK3V3"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_JoinPK3V3(); }
//ICloneable<Data>
public override OBBENOR.CData Clone(){
COctetsStream os=new COctetsStream();
OBBENOR.CData data= CreateData();
// Clone still round-trips through a stream even though nothing is written, which simply yields a
// new default instance.
os.Marshal(this);
os.UnMarshal(data);
return data;
}
//IMarshal
public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os0){
// The cast still runs, so passing a stream that is not a COctetsStream throws even here.
COctetsStream os=(COctetsStream)os0;
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
// With no fields, the dump is just the name and an empty pair of braces.
sb.Marshal("PtcC2GReq_JoinPK3V3{");
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Another field-less request with the same empty Marshal and UnMarshal; it differs from the one
/// above only in its name and type number.
/// </summary>
public class PtcC2GReq_JoinTianTi:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 75;
public PtcC2GReq_JoinTianTi():base(75){
}
//GetName
public override string GetName() { return "PtcC2GReq_JoinTianTi"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_JoinTianTi(); }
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
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_JoinTianTi{");
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries one int, m_iIndex, with the same layout as PtcC2GReq_DrawTrainingAward but a different
/// type number.
/// </summary>
public class PtcC2GReq_OpenFestivalAward:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 293;
public int m_iIndex;
public PtcC2GReq_OpenFestivalAward():base(293){
m_iIndex = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_OpenFestivalAward"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_iIndex = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_OpenFestivalAward(); }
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
os.Marshal(m_iIndex);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_iIndex);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_OpenFestivalAward{");
sb.Marshal("m_iIndex = ");sb.Marshal(m_iIndex);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Its one field is a byte, so it can only hold 0 through 255, and it is encoded through the byte
/// overload.
/// </summary>
public class PtcC2GReq_OpenFestivalEntry:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 278;
public byte m_byType;
public PtcC2GReq_OpenFestivalEntry():base(278){
m_byType = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_OpenFestivalEntry"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_byType = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_OpenFestivalEntry(); }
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
// m_byType is written through the byte overload; widening the field type would change the bytes
// written.
os.Marshal(m_byType);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_byType);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_OpenFestivalEntry{");
sb.Marshal("m_byType = ");sb.Marshal(m_byType);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries an item id followed by a bool, and both methods keep that order.
/// </summary>
public class PtcC2GReq_OpenFestivalItem:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 669;
public uint m_dwItemID;
public bool m_bSingle;
public PtcC2GReq_OpenFestivalItem():base(669){
m_dwItemID = 0;
m_bSingle = false;
}
//GetName
public override string GetName() { return "PtcC2GReq_OpenFestivalItem"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwItemID = 0;
m_bSingle = false;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_OpenFestivalItem(); }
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
os.Marshal(m_dwItemID);
// m_bSingle follows the uint, and UnMarshal reads it second in the same way.
os.Marshal(m_bSingle);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwItemID);
os.UnMarshal(ref m_bSingle);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_OpenFestivalItem{");
sb.Marshal("m_dwItemID = ");sb.Marshal(m_dwItemID);
sb.Marshal(", m_bSingle = ");sb.Marshal(m_bSingle);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries one string, which starts and is cleared to "".
/// </summary>
public class PtcC2GReq_RenameAccount:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 220;
public string m_strAccountName;
public PtcC2GReq_RenameAccount():base(220){
m_strAccountName = "";
}
//GetName
public override string GetName() { return "PtcC2GReq_RenameAccount"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_strAccountName = "";
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_RenameAccount(); }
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
os.Marshal(m_strAccountName);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_strAccountName);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_RenameAccount{");
// The account name is passed to the builder as it is.
sb.Marshal("m_strAccountName = ");sb.Marshal(m_strAccountName);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Interleaves four fields of three kinds (bool, string, bool, uint) and reports Level_3 as its
/// profile level.
/// </summary>
public class PtcC2GReq_SaveRelatedLogInfo:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 540;
public bool m_bistutorial;
public string m_strname;
public bool m_bisbegin;
public uint m_dwtime;
public PtcC2GReq_SaveRelatedLogInfo():base(540){
m_bistutorial = false;
m_strname = "";
m_bisbegin = false;
m_dwtime = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_SaveRelatedLogInfo"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
m_bistutorial = false;
m_strname = "";
m_bisbegin = false;
m_dwtime = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SaveRelatedLogInfo(); }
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
// The wire order is m_bistutorial, m_strname, m_bisbegin, m_dwtime, and UnMarshal reads the four
// in exactly that order. Because the two bools are split by the string, any insertion must land at
// the same position in both methods.
os.Marshal(m_bistutorial);
os.Marshal(m_strname);
os.Marshal(m_bisbegin);
os.Marshal(m_dwtime);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// Reads mirror the writes one for one; four writes against three reads would leave m_dwtime's
// bytes unread in the stream.
os.UnMarshal(ref m_bistutorial);
os.UnMarshal(ref m_strname);
os.UnMarshal(ref m_bisbegin);
os.UnMarshal(ref m_dwtime);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SaveRelatedLogInfo{");
sb.Marshal("m_bistutorial = ");sb.Marshal(m_bistutorial);
sb.Marshal(", m_strname = ");sb.Marshal(m_strname);
sb.Marshal(", m_bisbegin = ");sb.Marshal(m_bisbegin);
sb.Marshal(", m_dwtime = ");sb.Marshal(m_dwtime);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Wraps a TutorialProgressInfo object instead of plain values. Unlike the classes with only simple
/// fields, it does not override IsCanCache, so it keeps whatever CProtocol returns.
/// </summary>
public class PtcC2GReq_SaveTutorialInfo:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 421;
public TutorialProgressInfo m_oProgressInfo;
public PtcC2GReq_SaveTutorialInfo():base(421){
// The object is created once here, and this code never replaces it: Clear calls its own Clear and
// UnMarshal fills it in place, so the field stays non-null.
m_oProgressInfo = new TutorialProgressInfo();
}
//GetName
public override string GetName() { return "PtcC2GReq_SaveTutorialInfo"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
// Clear empties the existing object instead of allocating a new one, so references to it stay
// valid.
m_oProgressInfo.Clear();
}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SaveTutorialInfo(); }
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
// The whole object goes through the stream's overload for TutorialProgressInfo, so its byte layout
// is defined by that type.
os.Marshal(m_oProgressInfo);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// The object is passed without ref, so the stream reads into the existing instance. That is why
// the constructor must have created it first.
os.UnMarshal(m_oProgressInfo);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SaveTutorialInfo{");
// The builder gets the object itself, and its rendering depends on the builder's overload for that
// type.
sb.Marshal("m_oProgressInfo = ");sb.Marshal(m_oProgressInfo);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries a list of uints and, like the other classes with a reference-type field, does not
/// override IsCanCache.
/// </summary>
public class PtcC2GReq_SendTest:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 928;
public List<uint> m_otest;
public PtcC2GReq_SendTest():base(928){
// The list is allocated once. UnMarshal receives it without ref and reads into this same list, so
// it must never be null.
m_otest = new List<uint>();
}
//GetName
public override string GetName() { return "PtcC2GReq_SendTest"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
// Clear empties the existing list rather than assigning a new one, so a reference taken from
// m_otest still points at the live list.
m_otest.Clear();
}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SendTest(); }
//ICloneable<Data>
public override OBBENOR.CData Clone(){
COctetsStream os=new COctetsStream();
OBBENOR.CData data= CreateData();
os.Marshal(this);
os.UnMarshal(data);
// The clone's list is a separate List object, because the blank instance from CreateData allocated
// its own in the constructor before being filled.
return data;
}
//IMarshal
public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.Marshal(m_otest);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(m_otest);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SendTest{");
sb.Marshal("m_otest = ");sb.Marshal(m_otest);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries one uint frame id.
/// </summary>
public class PtcC2GReq_SetHeadFrame:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 981;
public uint m_dwFrameID;
public PtcC2GReq_SetHeadFrame():base(981){
m_dwFrameID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_SetHeadFrame"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_dwFrameID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SetHeadFrame(); }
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
// Only m_dwFrameID is written.
os.Marshal(m_dwFrameID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_dwFrameID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SetHeadFrame{");
sb.Marshal("m_dwFrameID = ");sb.Marshal(m_dwFrameID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries a list of hero ids and reports Level_3. It has the same shape as
/// PtcC2GReq_SetTianTiHeroID below but a different type number.
/// </summary>
public class PtcC2GReq_SetPK3V3HeroID:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 896;
public List<uint> m_oVecPK3V3HeroID;
public PtcC2GReq_SetPK3V3HeroID():base(896){
// The list starts empty; an empty list is still marshalled through the list overload.
m_oVecPK3V3HeroID = new List<uint>();
}
//GetName
public override string GetName() { return "PtcC2GReq_SetPK3V3HeroID"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
m_oVecPK3V3HeroID.Clear();
}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SetPK3V3HeroID(); }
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
os.Marshal(m_oVecPK3V3HeroID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
// The list is read in place, so the decoded ids end up in the list the constructor created.
os.UnMarshal(m_oVecPK3V3HeroID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SetPK3V3HeroID{");
sb.Marshal("m_oVecPK3V3HeroID = ");sb.Marshal(m_oVecPK3V3HeroID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Carries a list of hero ids and reports Level_3. It does not override IsCanCache.
/// </summary>
public class PtcC2GReq_SetTianTiHeroID:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 618;
public List<uint> m_oVecTianTiHeroID;
public PtcC2GReq_SetTianTiHeroID():base(618){
m_oVecTianTiHeroID = new List<uint>();
}
//GetName
public override string GetName() { return "PtcC2GReq_SetTianTiHeroID"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_3; }
//Clear
public override void Clear(){
// Clear empties the list in place, keeping the same List instance.
m_oVecTianTiHeroID.Clear();
}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_SetTianTiHeroID(); }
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
os.Marshal(m_oVecTianTiHeroID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(m_oVecTianTiHeroID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_SetTianTiHeroID{");
sb.Marshal("m_oVecTianTiHeroID = ");sb.Marshal(m_oVecTianTiHeroID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// A field-less request; its Marshal and UnMarshal contribute no field data.
/// </summary>
public class PtcC2GReq_ShenTuPo:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 1066;
public PtcC2GReq_ShenTuPo():base(1066){
}
//GetName
public override string GetName() { return "PtcC2GReq_ShenTuPo"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_ShenTuPo(); }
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
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_ShenTuPo{");
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Another field-less request with the same empty serialization.
/// </summary>
public class PtcC2GReq_Sign:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 447;
public PtcC2GReq_Sign():base(447){
}
//GetName
public override string GetName() { return "PtcC2GReq_Sign"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_Sign(); }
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
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_Sign{");
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// Its one field is a ushort, so it can hold 0 through 65535.
/// </summary>
public class PtcC2GReq_TiliReceive:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 609;
public ushort m_wTimeID;
public PtcC2GReq_TiliReceive():base(609){
m_wTimeID = 0;
}
//GetName
public override string GetName() { return "PtcC2GReq_TiliReceive"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
m_wTimeID = 0;
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_TiliReceive(); }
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
// The ushort goes through its own overload, so its encoding differs from the uint fields
// elsewhere.
os.Marshal(m_wTimeID);
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
os.UnMarshal(ref m_wTimeID);
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_TiliReceive{");
sb.Marshal("m_wTimeID = ");sb.Marshal(m_wTimeID);
sb.Marshal("}");
return sb0;
}
}
/// <summary>
/// A field-less request; the empty braces in its dump reflect that it has no fields.
/// </summary>
public class PtcC2GReq_WatchingChampionInfo:OBBENOR.CProtocol
{
public const uint PROTOCOL_TYPE = 1390;
public PtcC2GReq_WatchingChampionInfo():base(1390){
}
//GetName
public override string GetName() { return "PtcC2GReq_WatchingChampionInfo"; }
//GetProfileLevel
public override ushort GetProfileLevel() { return ProfileLevel.Level_0; }
//Clear
public override void Clear(){
}
//AcceptCreateClone
public override bool IsCanCache(){return true;}
//IProtocol
public override OBBENOR.CData CreateData() { return new PtcC2GReq_WatchingChampionInfo(); }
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
return  os;
}
//IUnMarshal
public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os0){
COctetsStream os=(COctetsStream)os0;
return os;
}
//IMarshalString
public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb0){
CStringBuilder sb=(CStringBuilder)sb0;
sb.Marshal("PtcC2GReq_WatchingChampionInfo{");
sb.Marshal("}");
return sb0;
}
}
