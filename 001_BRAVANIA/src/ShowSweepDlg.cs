/*
 * Plays back a sweep result as a list that grows one row at a time. Show stores the result, builds
 * the dialog on first use and starts the AddItems coroutine. The coroutine appends one row per
 * battle after each delay, then a merged extra-reward row. A tap on the dark backdrop sets a stop
 * flag, and the coroutine then hands the remaining rows to AddAllItems, which adds them in one
 * pass. Both paths end by showing the finish text, enabling the close button and calling
 * ShowTargetItemTip. SetTargetItem should come before Show, since AddSweepItem counts target drops
 * against the values it sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using BRAVANIA;

public class ShowSweepDlg : MonoBehaviour {
	private GameObject		 m_uiRoot = null;
	private GameObject		 m_uiTable = null;
	private GameObject		 m_uiTableItemTemplate = null;
	private GameObject		 m_uiGridItemTemplate = null;
	private GameObject		 m_uiScrollBar = null;

	/// <summary>
	/// Result being shown. Its m_oVecAccountExp and m_oVecBattleDropInfo are read with the same
	/// index, so the drop list needs at least as many entries as the exp list.
	/// </summary>
	private SaoDangRes		 m_kSaoDangRes = null;
	/// <summary>
	/// Lua function gSetItemInfo, looked up the first time a cell is filled and then reused for
	/// every cell of every row.
	/// </summary>
	private LuaFunction     m_luaSetItemInfo = null;

	private GameObject       m_uiSaoDangText = null;
	/// <summary>
	/// Seconds waited between rows in AddItems; each Show call overwrites it.
	/// </summary>
	private float			 m_fDelayTime = 0.2f;
	/// <summary>
	/// Set by a backdrop tap. AddItems checks it before each row and switches to AddAllItems when
	/// it is set.
	/// </summary>
	private bool m_bToStop = false;
	/// <summary>
	/// True only after all rows and the close button are in place. Until then a backdrop tap only
	/// skips ahead; after that it destroys the dialog.
	/// </summary>
	private bool m_bClose = false;

	private string m_targetItemName = string.Empty;
	private uint m_targetItemID = 0;
	/// <summary>
	/// Count of the target item at the last tip. ShowTargetItemTip shows a tip only when the
	/// running count differs from it.
	/// </summary>
	private uint m_targetItemPreNum = 0;
	/// <summary>
	/// Running count of the target item; AddSweepItem adds each target drop to it.
	/// </summary>
	private uint m_targetItemCurNum = 0;
	private uint m_targetItemTotalNum = 0;

	private ushort m_mapID = 0;
	private uint m_shenExp = 0;

	public void SetTargetItem(uint targetItemID, uint targetItemTotalNum)
	{
		m_targetItemID = targetItemID;
		// With a goal above 1, counting starts from what the player already holds, so the tip
		// reads as progress, e.g. holding 2 toward a goal of 5. With a goal of 1 or 0, both counts
		// start at 0 and only this sweep's drops count.
		m_targetItemPreNum =  m_targetItemCurNum = targetItemTotalNum > 1u ? Player.Instance.GetItemCount(targetItemID) : 0;
		m_targetItemTotalNum = targetItemTotalNum;
		if (m_targetItemID != 0) {
			m_targetItemName = Player.Instance.GetItem(m_targetItemID).m_strItemName;
		}
	}

	public void Show(float fTime, SaoDangRes kRes, ushort mapID)
	{
		m_bToStop = false;
		m_kSaoDangRes = kRes;
		m_fDelayTime = fTime;
		m_mapID = mapID;

		MapCfg cfg = BRAVANIA.Player.Instance.GetMapMgr().GetMap(mapID);
		// Only these two map kinds get an extra exp cell. Its amount is the sum of the map's enter
		// cost, finish cost and m_dwShenExp, e.g. 6 + 4 + 10 gives 16.
		if(cfg != null && (cfg.m_eCampaignMissionType == ECampaignMissionType.EC_CT_DAILY_SHEN_HOU || cfg.m_eMapType == EMapType.EM_DAILY_MISSION_BELL))
		{
			m_shenExp = cfg.m_dwEnterTiLiCost + cfg.m_dwFinishTiLiCost + cfg.m_dwShenExp;
		}
		else
		{
			m_shenExp = 0;
		}
		
		// The dialog is built once and reused by later Show calls until OnCloseClick destroys it
		// and clears the reference.
		if(null == m_uiRoot)
		{
			m_uiRoot = BRAVANIA.Client.UIProxy.AttachtUI("UI/Widget/UI_Mission_Info_Sweep");

			m_uiScrollBar = m_uiRoot.transform.Find("Sweep/Scroll Bar").gameObject;
			
			m_uiTable = m_uiRoot.transform.Find("Sweep/Scroll View/Table").gameObject;
			// The table's first child is kept hidden as the template; every row is a clone of it
			// added under the table.
			m_uiTableItemTemplate = m_uiTable.transform.GetChild(0).gameObject;
			m_uiTableItemTemplate.SetActive(false);

			m_uiSaoDangText = m_uiRoot.transform.Find("Sweep/Info").gameObject;

			GameObject	uiBlackBg = m_uiRoot.transform.Find("black_bg").gameObject;
			BRAVANIA.Client.UIProxy.RegisterClickEvent(uiBlackBg, OnStopClick);
		}
		m_uiRoot.SetActive(true);
		StartCoroutine(AddItems());
	}

	/// <summary>
	/// Adds every row from iIdx onward with no delay, then the extra-reward row, the finish text
	/// and the close button. It mirrors the tail of AddItems without the waits.
	/// </summary>
	void AddAllItems(UITable kTableComponent, UIScrollBar kScrollBar, GameObject uiCloseBtn, int iIdx)
	{
		while (iIdx < m_kSaoDangRes.m_oVecAccountExp.Count)
		{
			AddSweepItem(iIdx + 1, m_kSaoDangRes.m_oVecAccountExp[iIdx], m_shenExp, m_kSaoDangRes.m_oVecBattleDropInfo[iIdx]);
			iIdx++;

			kTableComponent.repositionNow = true;

			// Once two rows exist, the list is pinned to the bottom so the newest row stays in
			// view.
			if (iIdx >= 2)
			{
				kScrollBar.value = 1.0f;
			}
		}

		if (iIdx >= 2)
		{
			kScrollBar.value = 1.0f;
		}

		AddExtraItem(m_kSaoDangRes.m_oVecVecSaoDangReward, m_kSaoDangRes.m_oVecAccountExp);
		kTableComponent.repositionNow = true;

		if (null != m_uiSaoDangText)
		{
			BRAVANIA.Client.UIProxy.SetLabelText(m_uiSaoDangText, BRAVANIA.MultiLang.GetText("扫荡结束"));
		}

		kScrollBar.value = 1.0f;

		uiCloseBtn.SetActive(true);
		BRAVANIA.Client.UIProxy.RegisterClickEvent(uiCloseBtn, OnCloseClick);

		// From here on, a backdrop tap closes the dialog.
		m_bClose = true;

		this.ShowTargetItemTip();
	}

	IEnumerator AddItems()
	{
		// The close button stays hidden for the whole playback, so before the end the dialog
		// cannot be closed.
		GameObject	uiCloseBtn = m_uiRoot.transform.Find("Sweep/Title/Close_bn").gameObject;
		uiCloseBtn.SetActive(false);
		m_bClose = false;

		UITable kTableComponent = m_uiTable.GetComponent<UITable>();
		UIScrollBar kScrollBar = m_uiScrollBar.GetComponent<UIScrollBar>();

		int iIdx = 0;
		while (iIdx < m_kSaoDangRes.m_oVecAccountExp.Count)
		{	
			if (m_bToStop)
			{
				this.AddAllItems(kTableComponent, kScrollBar, uiCloseBtn, iIdx);

				// After the bulk add, the scroll bar is pinned once more after one further delay.
				yield return new WaitForSeconds(m_fDelayTime);

				kScrollBar.value = 1.0f;

				yield break;
			}

			AddSweepItem(iIdx + 1, m_kSaoDangRes.m_oVecAccountExp[iIdx], m_shenExp, m_kSaoDangRes.m_oVecBattleDropInfo[iIdx]);
			iIdx++;

			kTableComponent.repositionNow = true;

			yield return new WaitForSeconds(m_fDelayTime);

			// The scroll position is set after the wait, once the new row has been laid out.
			if (iIdx >= 2)
			{
				kScrollBar.value = 1.0f;
			}
		}

		if (iIdx >= 2)
		{
			kScrollBar.value = 1.0f;
		}
		
		AddExtraItem(m_kSaoDangRes.m_oVecVecSaoDangReward, m_kSaoDangRes.m_oVecAccountExp);
		kTableComponent.repositionNow = true;
		
		yield return new WaitForSeconds(m_fDelayTime);

		// Each bare yield waits one frame, spreading the finish text, the tip and the close button
		// over successive frames.
		yield return null;

		if (null != m_uiSaoDangText)
		{
			BRAVANIA.Client.UIProxy.SetLabelText(m_uiSaoDangText, BRAVANIA.MultiLang.GetText("扫荡结束"));
		}
		
		kScrollBar.value = 1.0f;

		this.ShowTargetItemTip();

		yield return null;

		uiCloseBtn.SetActive(true);
		BRAVANIA.Client.UIProxy.RegisterClickEvent(uiCloseBtn, OnCloseClick);

		m_bClose = true;
		
		yield return null;		
	}

	/// <summary>
	/// Merges the per-battle reward lists into one entry per item ID by summing deltas, e.g. [[A:2,
	/// B:1], [A:3]] gives A:5 and B:1. The first ItemChangeInfo seen for an ID is stored and then
	/// added to. Because the += through the indexer compiles only for a reference type, that object
	/// in the input list changes too.
	/// </summary>
	Dictionary<uint, ItemChangeInfo> ResortItemList(List<List<ItemChangeInfo>> kItemDBData)
	{
		Dictionary<uint, ItemChangeInfo> kDictionaryItemsData = new Dictionary<uint, ItemChangeInfo>();

		for (int i = 0; i < kItemDBData.Count; i++)
		{
			List<ItemChangeInfo>	kMapRewardItems = kItemDBData[i];
			for (int j = 0; j < kMapRewardItems.Count; j++)
			{
				ItemChangeInfo info = kMapRewardItems[j];
				if (kDictionaryItemsData.ContainsKey(info.m_dwItemID))
				{
					kDictionaryItemsData[info.m_dwItemID].m_wItemDelta += info.m_wItemDelta;
				}
				else
				{
					kDictionaryItemsData.Add(info.m_dwItemID, info);
				}
			}
		}

		return kDictionaryItemsData;
	}

	/// <summary>
	/// Builds the final row under the extra-reward title. Its exp and gold parts are hidden, and
	/// the grid gets one cell per merged item in the dictionary's enumeration order.
	/// </summary>
	void AddExtraItem(List<List<ItemChangeInfo>> kItemDBData, List<uint> oVecAccountExp)
	{
		GameObject	infoObj = CloneSweepInfoTableItem();
		infoObj.SetActive(true);

		GameObject	itemTitle = infoObj.transform.Find("Title/Text").gameObject;
		BRAVANIA.Client.UIProxy.SetLabelText(itemTitle, BRAVANIA.MultiLang.GetText("额外奖励"));

		GameObject	itemExp = infoObj.transform.Find("Exp").gameObject;
		itemExp.SetActive(false);

		GameObject	itemGold = infoObj.transform.Find("Gold").gameObject;
		itemGold.SetActive(false);

		GameObject	grid = infoObj.transform.Find("Grid").gameObject;
		UIGrid kGrid = grid.GetComponent<UIGrid>();
		kGrid.repositionNow = true;

		GameObject	itemObj = grid.transform.GetChild(0).gameObject;
		itemObj.SetActive(false);
  
		Dictionary<uint, ItemChangeInfo> kDictionaryItemsData = ResortItemList(kItemDBData);
		int i = 0;
		GameObject	uiItem = null;
		foreach (var item in kDictionaryItemsData)
		{
			
			// The grid's own first child serves as the first cell; later cells are clones placed
			// under the same grid.
			if (i == 0)
			{
				uiItem = itemObj;
			}
			else
			{
				uiItem = Instantiate(itemObj) as GameObject;
				uiItem.transform.parent = grid.transform;
				uiItem.transform.localPosition = new Vector3(0, 0, 0);
				uiItem.transform.localRotation = itemObj.transform.localRotation;
				uiItem.transform.localScale = itemObj.transform.localScale;
				uiItem.name = itemObj.name;
			}
			uiItem.SetActive(true);

			if (m_luaSetItemInfo == null)
			{
				m_luaSetItemInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetItemInfo");
			}

			if (m_luaSetItemInfo != null)
			{
				m_luaSetItemInfo.Call(uiItem, item.Value.m_dwItemID, item.Value.m_wItemDelta, true);
			}
			i++;
		}
	}

	/// <summary>
	/// Builds one battle row: a title with the battle number, exp and gold labels, then grid cells
	/// for drops plus two trailing exp cells.
	/// </summary>
	void AddSweepItem(int iNumber, uint iExp, uint shenExp, BattleDropInfo kDropInfo)
	{
		GameObject	infoObj = CloneSweepInfoTableItem();
		infoObj.SetActive(true);
		
		GameObject	itemTitle = infoObj.transform.Find("Title/Text").gameObject;
		BRAVANIA.Client.UIProxy.SetLabelText(itemTitle, BRAVANIA.MultiLang.GetTextF("第{0}战", iNumber));
		
		GameObject	itemExp = infoObj.transform.Find("Exp/Number").gameObject;
		BRAVANIA.Client.UIProxy.SetLabelText(itemExp, BRAVANIA.MultiLang.GetTextF("{0}", iExp));

		GameObject	itemGold = infoObj.transform.Find("Gold/Number").gameObject;
		BRAVANIA.Client.UIProxy.SetLabelText(itemGold, BRAVANIA.MultiLang.GetTextF("{0}", kDropInfo.m_nGold));
		
		GameObject	grid = infoObj.transform.Find("Grid").gameObject;
		UIGrid kGrid = grid.GetComponent<UIGrid>();
		kGrid.repositionNow = true;
		
		GameObject	itemObj = grid.transform.GetChild(0).gameObject;
		itemObj.SetActive(false);
		
		// The loop runs Count + 2 times. With two drops, cells 0 and 1 are items, cell 2 is exp
		// and cell 3 is shenExp.
		for (int i = 0; i <= kDropInfo.m_oItems.Count + 1; i++)
		{
			GameObject	item = null;
			
			if (i == 0)
			{
				item = itemObj;
			}
			else
			{
				item = Instantiate(itemObj) as GameObject;
				item.transform.parent = grid.transform;
				item.transform.localPosition = new Vector3(0, 0, 0);
				item.transform.localRotation = itemObj.transform.localRotation;
				item.transform.localScale = itemObj.transform.localScale;
				item.name = itemObj.name;
			}
			item.SetActive(true);
			
			if (m_luaSetItemInfo == null)
			{
				m_luaSetItemInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetItemInfo");
			}
			
			if (m_luaSetItemInfo != null)
			{
				// 经验
				if (i == kDropInfo.m_oItems.Count)
				{
					if (iExp > 0)
					{
						// 123 is passed as the item ID for this cell. The last argument is false
						// here, while drop items pass true.
						m_luaSetItemInfo.Call(item, 123, iExp, false);
					}
					else
					{
						item.SetActive(false);
					}
				}
                // shenHouExp
                else if (i == kDropInfo.m_oItems.Count + 1)
                {
                    // This cell stays hidden unless Show gave a non-zero shenExp and the account
                    // has FEATURE_SHEN_DIAO open.
                    if (shenExp > 0 && GameCore.CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_SHEN_DIAO).isOpened)
                    {
                        m_luaSetItemInfo.Call(item, 132, shenExp, false);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
				// 物品
				else
				{
					m_luaSetItemInfo.Call(item, kDropInfo.m_oItems[i].m_dwItemID, kDropInfo.m_oItems[i].m_wItemDelta, true);
					
					// Target drops are tallied as rows are built, so ShowTargetItemTip sees the
					// total over all battles.
					if (kDropInfo.m_oItems[i].m_dwItemID == m_targetItemID)
					{
						m_targetItemCurNum += kDropInfo.m_oItems[i].m_wItemDelta;
					}
				}
			}
		}
	}
	
	GameObject CloneSweepInfoTableItem()
	{
		// Clones the hidden table template under the table. The callers' repositionNow on the
		// table then places the clone.
		GameObject	item = Instantiate(m_uiTableItemTemplate) as GameObject;
		item.transform.parent = m_uiTable.transform;
		item.transform.localPosition = new Vector3(0, 0, 0);
		item.transform.localRotation = m_uiTableItemTemplate.transform.localRotation;
		item.transform.localScale = m_uiTableItemTemplate.transform.localScale;
		item.name = m_uiTableItemTemplate.name;

		item.SetActive(true);
		
		return item;
	}
	
	GameObject CloneSweepInfoGridItem(GameObject uiGrid)
	{
		GameObject	item = Instantiate(m_uiGridItemTemplate) as GameObject;
		item.transform.parent = uiGrid.transform;
		item.transform.localPosition = new Vector3(0, 0, 0);
		item.transform.localRotation = m_uiGridItemTemplate.transform.localRotation;
		item.transform.localScale = m_uiGridItemTemplate.transform.localScale;
		item.name = m_uiGridItemTemplate.name;
		
		GameObject	gridObj = item.transform.Find("Grid").gameObject;
		
		return gridObj;
	}

	/// <summary>
	/// Shows a tip only when the target count has moved since the last call. With a goal above 1 it
	/// shows current/goal, e.g. 4/5 after holding 2 and dropping 2. Otherwise it shows the count
	/// and resets it to 0. In both cases the current count becomes the new baseline.
	/// </summary>
	void ShowTargetItemTip()
	{
		if (m_targetItemID != 0 && m_targetItemCurNum != m_targetItemPreNum)
		{
			if (m_targetItemTotalNum > 1u)
			{
				BRAVANIA.Client.UIProxy.ShowTip(BRAVANIA.MultiLang.GetTextF("获得 {0} [B2FF00]{1}/{2}[-]个", m_targetItemName, m_targetItemCurNum, m_targetItemTotalNum), 1);
			}
			else
			{
				BRAVANIA.Client.UIProxy.ShowTip(BRAVANIA.MultiLang.GetTextF("获得 {0} [B2FF00]{1}[-]个", m_targetItemName, m_targetItemCurNum), 1);
				m_targetItemCurNum = 0;
			}
		}
		
		m_targetItemPreNum = m_targetItemCurNum;
	}
	
	/// <summary>
	/// Clearing m_uiRoot makes the next Show rebuild the dialog from the prefab.
	/// </summary>
	void OnCloseClick(GameObject go)
	{
		if (null != m_uiRoot)
		{
			Destroy(m_uiRoot);
		}
		m_uiRoot = null;
	}

	/// <summary>
	/// During playback this only sets the stop flag; once m_bClose is set it destroys the dialog
	/// root.
	/// </summary>
	void OnStopClick(GameObject go)
	{
		m_bToStop = true;
		if (m_bClose)
		{
			Destroy(m_uiRoot);
		}
	}
}
