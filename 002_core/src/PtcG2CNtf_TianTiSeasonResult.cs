/*
 * Delivers a TianTi season match result from the server. It uses the same fields as the 3v3 result
 * message, plus a trailing flag, m_bMatchedRoleQueue. The constructor allocates the reward
 * objects, UnMarshal fills them in place, and Clear empties them. Clone copies an instance by
 * marshalling it to a fresh stream and unmarshalling it into a new one. Process forwards the
 * decoded message to the current scene, if there is one.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcG2CNtf_TianTiSeasonResult : CProtocol
{
 // -- Constructor
 public PtcG2CNtf_TianTiSeasonResult() : base(PtcG2CNtf_TianTiSeasonResult.PROTOCOL_TYPE)
 {
  m_qwSceneID = 0;
  m_bIsEnemyLeave = false;
  m_bIsWin = false;
  m_oBattleRewardDropInfo = new BattleDropInfo();
  m_nRewardScore = 0;
  m_dwCurTianTiScore = 0;
  m_oMapLevelUpRewardDropInfo = new SortedDictionary<uint,BattleDropInfo>();
  // This flag is last in both Marshal and UnMarshal, so it is read only after the whole level-up
  // reward map has been decoded.
  m_bMatchedRoleQueue = false;
 }

 // -- Implementation
 public override string GetName()
 {
  return "PtcG2CNtf_TianTiSeasonResult";
 }

 // -- Properties
 public const uint PROTOCOL_TYPE = 623;
 
 public ulong m_qwSceneID;
 public bool m_bIsEnemyLeave;
 public bool m_bIsWin;
 public BattleDropInfo m_oBattleRewardDropInfo;
 /// <summary>
 /// This is a signed int, unlike the uint current score, so a negative reward score survives the
 /// round trip.
 /// </summary>
 public int m_nRewardScore;
 public uint m_dwCurTianTiScore;
 public SortedDictionary<uint,BattleDropInfo> m_oMapLevelUpRewardDropInfo;
 public bool m_bMatchedRoleQueue;

 #region override
 /// <summary>
 /// Unlike the PK3V3 result handler, this one only passes the result to a loaded scene and does
 /// not stop the scene's AI.
 /// </summary>
 public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
 {
  CCore pCore = (CCore)pNetworkCallBack;
  // If no scene is loaded, the result is discarded. This handler does not store it anywhere for
  // later.
  if(pCore.Scene != null)
  {
   pCore.Scene.SetTianTiResult(this);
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
  // Clear empties the reward objects instead of replacing them, so the instances allocated by the
  // constructor stay in place for the next UnMarshal.
  m_oBattleRewardDropInfo.Clear();
  m_nRewardScore = 0;
  m_dwCurTianTiScore = 0;
  m_oMapLevelUpRewardDropInfo.Clear();
  m_bMatchedRoleQueue = false;
 }


 public override CData CreateData()
 {
  return new PtcG2CNtf_TianTiSeasonResult();
 }
 

 public override CData Clone()
 {
  COctetsStream pOs = new COctetsStream();
  CData pData = CreateData();
  
  // This is a deep copy by serialization. Any field missing from either Marshal or UnMarshal would
  // not be copied.
  pOs.Marshal(this);
  pOs.UnMarshal(pData);

  return pData;
 }


 public override IOctetsStream Marshal(IOctetsStream os)
 {
  COctetsStream pOs = (COctetsStream) os;
  // This order is the wire layout. UnMarshal below must match it exactly, including the trailing
  // flag, or the later fields decode from the wrong bytes.
  pOs.Marshal(m_qwSceneID);
  pOs.Marshal(m_bIsEnemyLeave);
  pOs.Marshal(m_bIsWin);
  pOs.Marshal(m_oBattleRewardDropInfo);
  pOs.Marshal(m_nRewardScore);
  pOs.Marshal(m_dwCurTianTiScore);
  pOs.Marshal(m_oMapLevelUpRewardDropInfo);
  pOs.Marshal(m_bMatchedRoleQueue);
  return pOs;
 }
 

 public override IOctetsStream UnMarshal(IOctetsStream os)
 {
  COctetsStream pOs = (COctetsStream) os;
  pOs.UnMarshal(ref m_qwSceneID);
  pOs.UnMarshal(ref m_bIsEnemyLeave);
  pOs.UnMarshal(ref m_bIsWin);
  // The drop info and the map are passed without ref, so decoding fills the objects made in the
  // constructor rather than assigning new ones.
  pOs.UnMarshal(m_oBattleRewardDropInfo);
  pOs.UnMarshal(ref m_nRewardScore);
  pOs.UnMarshal(ref m_dwCurTianTiScore);
  pOs.UnMarshal(m_oMapLevelUpRewardDropInfo);
  pOs.UnMarshal(ref m_bMatchedRoleQueue);
  return pOs;
 }


 public override IStringBuilder MarshalString(IStringBuilder sb)
 {
  CStringBuilder pSb = (CStringBuilder) sb;
  // Lists the fields in wire order as name = value pairs, ending with the matched-queue flag.
  pSb.Marshal("PtcG2CNtf_TianTiSeasonResult{");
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
  pSb.Marshal(", m_dwCurTianTiScore = ");
  pSb.Marshal(m_dwCurTianTiScore);
  pSb.Marshal(", m_oMapLevelUpRewardDropInfo = ");
  pSb.Marshal(m_oMapLevelUpRewardDropInfo);
  pSb.Marshal(", m_bMatchedRoleQueue = ");
  pSb.Marshal(m_bMatchedRoleQueue);
  pSb.Marshal("}");
  return sb;
 }
 #endregion
}
