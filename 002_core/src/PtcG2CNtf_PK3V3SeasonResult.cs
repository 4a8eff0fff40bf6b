/*
 * Carries the server's end-of-season 3v3 match result to the client. Marshal and UnMarshal define
 * the wire layout one field at a time. Clone copies an instance by writing it to a stream and
 * reading it back into a new one. Clear resets the values in place. Process hands the decoded
 * message to the current scene.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcG2CNtf_PK3V3SeasonResult : CProtocol
{
 // -- Constructor
 public PtcG2CNtf_PK3V3SeasonResult() : base(PtcG2CNtf_PK3V3SeasonResult.PROTOCOL_TYPE)
 {
  // Reference fields get their objects here because Clear and UnMarshal work on these existing
  // instances rather than replacing them.
  m_qwSceneID = 0;
  m_bIsEnemyLeave = false;
  m_bIsWin = false;
  m_oBattleRewardDropInfo = new BattleDropInfo();
  m_nRewardScore = 0;
  m_dwCurPK3V3Score = 0;
  m_oMapLevelUpRewardDropInfo = new SortedDictionary<uint,BattleDropInfo>();
 }

 // -- Implementation
 public override string GetName()
 {
  return "PtcG2CNtf_PK3V3SeasonResult";
 }

 // -- Properties
 public const uint PROTOCOL_TYPE = 884;
 
 public ulong m_qwSceneID;
 public bool m_bIsEnemyLeave;
 public bool m_bIsWin;
 public BattleDropInfo m_oBattleRewardDropInfo;
 /// <summary>
 /// This is a signed int, unlike the uint current score below, so a negative reward score survives
 /// the round trip.
 /// </summary>
 public int m_nRewardScore;
 public uint m_dwCurPK3V3Score;
 public SortedDictionary<uint,BattleDropInfo> m_oMapLevelUpRewardDropInfo;

 #region override
 /// <summary>
 /// When a scene is loaded, hands the whole message to it, then stops every AI there so no actor
 /// keeps acting after the result arrives.
 /// </summary>
 public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  // With no loaded scene, the message is dropped and nothing else changes.
  if(pCore.Scene != null)
  {
   pCore.Scene.SetPK3V3Result(this);
   pCore.Scene.StopAllAi();
  }
 }

 public override ushort GetProfileLevel()
 {
  return 0 ;
 }

 
 public override void Clear()
 {
  m_qwSceneID = 0;
  m_bIsEnemyLeave = false;
  m_bIsWin = false;
  m_oBattleRewardDropInfo.Clear();
  m_nRewardScore = 0;
  m_dwCurPK3V3Score = 0;
  m_oMapLevelUpRewardDropInfo.Clear();
 }


 public override CData CreateData()
 {
  return new PtcG2CNtf_PK3V3SeasonResult();
 }
 

 public override CData Clone()
 {
  COctetsStream pOs = new COctetsStream();
  CData pData = CreateData();
  
  // Clone is a deep copy by serialization. It copies exactly the fields that Marshal writes and
  // UnMarshal reads, nothing more.
  pOs.Marshal(this);
  pOs.UnMarshal(pData);

  return pData;
 }


 public override IOctetsStream Marshal(IOctetsStream os)
 {
  COctetsStream pOs = (COctetsStream) os;
  // This order is the wire layout. UnMarshal must read in the same order, or every field after the
  // first mismatch is decoded from the wrong bytes.
  pOs.Marshal(m_qwSceneID);
  pOs.Marshal(m_bIsEnemyLeave);
  pOs.Marshal(m_bIsWin);
  pOs.Marshal(m_oBattleRewardDropInfo);
  pOs.Marshal(m_nRewardScore);
  pOs.Marshal(m_dwCurPK3V3Score);
  pOs.Marshal(m_oMapLevelUpRewardDropInfo);
  return pOs;
 }
 

 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream pOs = (COctetsStream) os;
  pOs.UnMarshal(ref m_qwSceneID);
  pOs.UnMarshal(ref m_bIsEnemyLeave);
  pOs.UnMarshal(ref m_bIsWin);
  // The drop info and the map are passed without ref, so they are filled in place inside the
  // objects the constructor created.
  pOs.UnMarshal(m_oBattleRewardDropInfo);
  pOs.UnMarshal(ref m_nRewardScore);
  pOs.UnMarshal(ref m_dwCurPK3V3Score);
  pOs.UnMarshal(m_oMapLevelUpRewardDropInfo);
  return pOs;
 }


 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder pSb = (CStringBuilder) sb;
  pSb.Marshal("PtcG2CNtf_PK3V3SeasonResult{");
  pSb.Marshal("m_qwSceneID = ");
  pSb.Marshal(m_qwSceneID);
  pSb.Marshal(", m_bIsEnemyLeave = ");
  pSb.Marshal(m_bIsEnemyLeave);
  pSb.Marshal(", m_bIsWin = ");
  pSb.Marshal(m_bIsWin);
  pSb.Marshal(", m_oBattleRewardDropInfo = ");
  pSb.Marshal(m_oBattleRewardDropInfo);
  pSb.Marshal(", m_nRewardScore = ");
  pSb.Marshal(m_nRewardScore);
  pSb.Marshal(", m_dwCurPK3V3Score = ");
  pSb.Marshal(m_dwCurPK3V3Score);
  pSb.Marshal(", m_oMapLevelUpRewardDropInfo = ");
  pSb.Marshal(m_oMapLevelUpRewardDropInfo);
  pSb.Marshal("}");
  return sb;
 }
 #endregion
}
