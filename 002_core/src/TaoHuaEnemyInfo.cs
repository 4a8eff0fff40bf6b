/*
 * Describes one enemy entry: a HeroInfo team list, a head value, name, level, beaten flag, two int
 * indexes, four sorted maps, a fighting grade, a 64-bit account id and a head frame. It converts
 * the entry to and from a COctetsStream. Marshal starts with the team list, then alternates runs
 * of scalars and pairs of maps, and UnMarshal mirrors that sequence exactly. MarshalString prints
 * the same order as text. TaoHuaData keeps a list of these in m_oEnemys.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CTaoHuaEnemyInfo
//
////////////////////////////////////////////////////////////////////////////////
public class TaoHuaEnemyInfo
  : CData
{
  public List<HeroInfo> m_oTeam;
  public UInt32 m_dwHead;
  /// <summary>
  /// Starts as an empty string rather than null, and Clear restores that same empty value.
  /// </summary>
  public string m_strName;
  public UInt16 m_wLevel;
  public bool m_bBeated;
  public int m_nIndex;
  public int m_nBaoBoxIndex;
  /// <summary>
  /// m_oHpInfo and m_oSpInfo share the UInt32-to-float shape of TaoHuaData's maps with the same
  /// names. m_oUnitSP and m_oSkillCastCount match its UInt32-to-int and UInt16-to-int maps. Being
  /// sorted, each enumerates its keys in ascending order.
  /// </summary>
  public SortedDictionary<UInt32, float> m_oHpInfo;
  public SortedDictionary<UInt32, float> m_oSpInfo;
  public UInt32 m_dwFightingGrade;
  /// <summary>
  /// The only 64-bit field; it is written as a UInt64 between the fighting grade and the head
  /// frame.
  /// </summary>
  public UInt64 m_qwAccountID;
  public UInt32 m_dwHeadFrame;
  public SortedDictionary<UInt32, int> m_oUnitSP;
  public SortedDictionary<UInt16, int> m_oSkillCastCount;

  public TaoHuaEnemyInfo()
  {
    this.m_oTeam = new List<HeroInfo>();
    this.m_dwHead = (UInt32)0;
    this.m_strName = "";
    this.m_wLevel = (UInt16)0;
    this.m_bBeated = false;
    this.m_nIndex = 0;
    this.m_nBaoBoxIndex = 0;
    this.m_oHpInfo = new SortedDictionary<UInt32, float>();
    this.m_oSpInfo = new SortedDictionary<UInt32, float>();
    this.m_dwFightingGrade = (UInt32)0;
    this.m_qwAccountID = (UInt64)0;
    this.m_dwHeadFrame = (UInt32)0;
    this.m_oUnitSP = new SortedDictionary<UInt32, int>();
    this.m_oSkillCastCount = new SortedDictionary<UInt16, int>();
  }
  /// <summary>
  /// Empties the team list and all four maps in place and resets the scalars and name, so the
  /// instance returns to its constructor state while keeping its collection objects.
  /// </summary>
  public override void Clear()
  {
    this.m_oTeam.Clear();
    this.m_dwHead = (UInt32)0;
    this.m_strName = "";
    this.m_wLevel = (UInt16)0;
    this.m_bBeated = false;
    this.m_nIndex = 0;
    this.m_nBaoBoxIndex = 0;
    this.m_oHpInfo.Clear();
    this.m_oSpInfo.Clear();
    this.m_dwFightingGrade = (UInt32)0;
    this.m_qwAccountID = (UInt64)0;
    this.m_dwHeadFrame = (UInt32)0;
    this.m_oUnitSP.Clear();
    this.m_oSkillCastCount.Clear();
  }
  public override CData CreateData() { return new TaoHuaEnemyInfo(); }
  /// <summary>
  /// Copies through a fresh COctetsStream into a new instance; the copy's team list and maps are
  /// those its own constructor made.
  /// </summary>
  public override CData Clone()
  {
    CData __data = (CData)this.CreateData();
    COctetsStream __os = new COctetsStream();
    ((IOctetsStream)__os).Marshal((CData)this);
    ((IOctetsStream)__os).UnMarshal(__data);
    return __data;
  }
  public override IOctetsStream Marshal(IOctetsStream os)
  {
    // Sequence is the team list, six scalars, two maps, three scalars, then two maps. Any new
    // field needs the same position in UnMarshal, or every later value is misread.
    COctetsStream _os_ = (COctetsStream)(object)os;
    _os_.Marshal((List<HeroInfo>)this.m_oTeam);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwHead);
    ((IOctetsStream)_os_).Marshal((string)this.m_strName);
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wLevel);
    ((IOctetsStream)_os_).Marshal((bool)this.m_bBeated);
    ((IOctetsStream)_os_).Marshal((int)this.m_nIndex);
    ((IOctetsStream)_os_).Marshal((int)this.m_nBaoBoxIndex);
    _os_.Marshal((SortedDictionary<UInt32, float>)this.m_oHpInfo);
    _os_.Marshal((SortedDictionary<UInt32, float>)this.m_oSpInfo);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwFightingGrade);
    ((IOctetsStream)_os_).Marshal((UInt64)this.m_qwAccountID);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwHeadFrame);
    _os_.Marshal((SortedDictionary<UInt32, int>)this.m_oUnitSP);
    _os_.Marshal((SortedDictionary<UInt16, int>)this.m_oSkillCastCount);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    // The team list is read first; since every other field follows it in the stream, it must be
    // read exactly as Marshal wrote it.
    COctetsStream _os_ = (COctetsStream)(object)os;
    _os_.UnMarshal(this.m_oTeam);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwHead);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_strName);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wLevel);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_bBeated);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nIndex);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nBaoBoxIndex);
    _os_.UnMarshal(this.m_oHpInfo);
    _os_.UnMarshal(this.m_oSpInfo);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwFightingGrade);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_qwAccountID);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwHeadFrame);
    _os_.UnMarshal(this.m_oUnitSP);
    _os_.UnMarshal(this.m_oSkillCastCount);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("TaoHuaEnemyInfo{");
    ((IStringBuilder)_sb_).Marshal("m_oTeam = ");
    _sb_.Marshal((List<HeroInfo>)this.m_oTeam);
    ((IStringBuilder)_sb_).Marshal(", m_dwHead = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwHead);
    ((IStringBuilder)_sb_).Marshal(", m_strName = ");
    ((IStringBuilder)_sb_).Marshal((string)this.m_strName);
    ((IStringBuilder)_sb_).Marshal(", m_wLevel = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wLevel);
    ((IStringBuilder)_sb_).Marshal(", m_bBeated = ");
    ((IStringBuilder)_sb_).Marshal((bool)this.m_bBeated);
    ((IStringBuilder)_sb_).Marshal(", m_nIndex = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nIndex);
    ((IStringBuilder)_sb_).Marshal(", m_nBaoBoxIndex = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nBaoBoxIndex);
    ((IStringBuilder)_sb_).Marshal(", m_oHpInfo = ");
    _sb_.Marshal((SortedDictionary<UInt32, float>)this.m_oHpInfo);
    ((IStringBuilder)_sb_).Marshal(", m_oSpInfo = ");
    _sb_.Marshal((SortedDictionary<UInt32, float>)this.m_oSpInfo);
    ((IStringBuilder)_sb_).Marshal(", m_dwFightingGrade = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwFightingGrade);
    ((IStringBuilder)_sb_).Marshal(", m_qwAccountID = ");
    ((IStringBuilder)_sb_).Marshal((UInt64)this.m_qwAccountID);
    ((IStringBuilder)_sb_).Marshal(", m_dwHeadFrame = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwHeadFrame);
    ((IStringBuilder)_sb_).Marshal(", m_oUnitSP = ");
    _sb_.Marshal((SortedDictionary<UInt32, int>)this.m_oUnitSP);
    ((IStringBuilder)_sb_).Marshal(", m_oSkillCastCount = ");
    _sb_.Marshal((SortedDictionary<UInt16, int>)this.m_oSkillCastCount);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
