/*
 * Applies a server batch of unit snapshots to the client. For each UnitInfo, Process either
 * updates the unit the factory already knows by ID or creates a new one, and places it in the
 * scene when the snapshot says it is in one. It then writes HP, max HP and tolerance onto the
 * unit's attribute component. Account names are recorded along the way, and after the whole list
 * the account's battle heroes are refreshed once. The list is filled by UnMarshal and emptied by
 * Clear.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_SyncAllUnitInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 130u;

	public List<UnitInfo> m_oVecUnitInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pScene = ((GameCore.CCore)pNetworkCallBack).Scene;
		var pUnitFactory = ((GameCore.CCore)pNetworkCallBack).UnitFactory;
		var pCore = (GameCore.CCore)pNetworkCallBack;
		var tmpUnitInfo = default(UnitInfo);
		for (int i = 0; i < m_oVecUnitInfo.Count; i++)
		{
			tmpUnitInfo = m_oVecUnitInfo[i];
			// An account name is recorded only when a scene exists, its map logic asks for name
			// updates, the account ID is non-zero and the name is non-empty.
			if (pScene != null && pScene.MapLogic.m_bUpdateUnitAccountName && tmpUnitInfo.m_qwAccountID != 0L && tmpUnitInfo.m_strAccountName.Length > 0)
			{
				pCore.Account.AddAccountNameList(tmpUnitInfo.m_qwAccountID, tmpUnitInfo.m_strAccountName);
			}
			var pUnit = pUnitFactory.GetUnit(tmpUnitInfo.m_dwUnitID);
			if (pUnit != null)
			{
				var pLearnedSkill = (pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill);

				// One-time skill point seeding: with canInitSP true, a LearnedSkill component, a
				// non-zero map type and, say, m_dwInitSP of 100, the SP is reset to 100 and
				// canInitSP is cleared, so later syncs of the same unit skip this block.
				if (pUnit.canInitSP && pLearnedSkill != null && pScene.MapCfg.MapType != 0 && pScene.MapCfg.m_dwInitSP > 0)
				{
					pUnit.canInitSP = false;
					pLearnedSkill.ResetSkillSP(pScene.MapCfg.m_dwInitSP);
				}
				pUnit.SyncUnitInfo(tmpUnitInfo);
				// The Scene check keeps a unit that is already placed from being added a second
				// time.
				if (tmpUnitInfo.m_bIsInScene && pUnit.Scene == null)
				{
					pScene.AddUnit(pUnit, tmpUnitInfo.m_oPos, tmpUnitInfo.m_fFaceTo, false);
				}
			}
			else
			{
				pUnit = pUnitFactory.CreateUnit(tmpUnitInfo);
				var pLearnedSkill = (pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill);
				if (pUnit.canInitSP && pLearnedSkill != null && pScene.MapCfg.MapType != 0 && pScene.MapCfg.m_dwInitSP > 0)
				{
					pUnit.canInitSP = false;
					pLearnedSkill.ResetSkillSP(pScene.MapCfg.m_dwInitSP);
				}
				if (tmpUnitInfo.m_bIsInScene)
				{
					pScene.AddUnit(pUnit, tmpUnitInfo.m_oPos, tmpUnitInfo.m_fFaceTo, false);
				}
			}
			// Runs for both existing and newly created units, after sync and scene placement, so
			// these three values are the last ones written to the attributes in this pass.
			core.unit.IAttributes compAttr = pUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
			if (compAttr != null)
			{
				compAttr[EAttribute.ATTR_MAX_HP] = tmpUnitInfo.m_nMaxHP;
				compAttr[EAttribute.ATTR_HP] = tmpUnitInfo.m_nHP;
				compAttr[EAttribute.ATTR_TOLERANCE] = tmpUnitInfo.m_nTolerance;
			}
		}
		// Called once per message, after the loop, even when the list is empty.
		pCore.Account.UpdateBattelHeros();
	}

	public PtcG2CNtf_SyncAllUnitInfo()
		: base(130u)
	{
		m_oVecUnitInfo = new List<UnitInfo>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SyncAllUnitInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_oVecUnitInfo.Clear();
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_SyncAllUnitInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oVecUnitInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oVecUnitInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_SyncAllUnitInfo{");
		((IStringBuilder)cStringBuilder).Marshal("m_oVecUnitInfo = ");
		cStringBuilder.Marshal(m_oVecUnitInfo);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
