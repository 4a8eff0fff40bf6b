/*
 * Holds a UI helper reached through a static instance. Awake publishes the instance and adds a
 * ShowSweepDlg and a Marquee to the same GameObject, so their coroutines run there. Callers reach
 * them through the SweepDlg and Mqrquee properties. SetItemInfoByID looks up an item's config and
 * fills an item cell's icon, quality frame, name and count. The two Add methods store string pairs
 * on an ExtraData component, creating it if absent.
 */
using UnityEngine;
using BRAVANIA;

public class UIExtension : MonoBehaviour
{
	public static UIExtension Instance = null;
	
	private Marquee m_kMqrquee = null;
	private ShowSweepDlg m_kShowSweepDlg = null;

	public void Awake()
	{
		// A later Awake on another instance replaces this reference.
		UIExtension.Instance = this;

		m_kShowSweepDlg = gameObject.AddComponent<ShowSweepDlg>();
		m_kMqrquee = gameObject.AddComponent<Marquee>();
	}

	public void SetItemInfoByID(GameObject uiItem, uint iItemID, uint iItemNum, bool bShowTip)
	{
		ItemConf kItemInfo = Player.Instance.GetItemMgr().GetItem(iItemID);
		SetItemInfo(uiItem, kItemInfo, iItemNum, bShowTip);
	}

	public void SetItemInfo(GameObject uiItem, ItemConf kItemInfo, uint iItemNum, bool bShowTip)
	{
		if (null == uiItem || null == kItemInfo)
		{
			return;
		}

		uiItem.SetActive(true);

		// The passed object is a wrapper, and every part below lives under its child named Item.
		// From the wrapper, the icon path is therefore Item/Item/Item_icon.
		uiItem = uiItem.transform.Find("Item").gameObject;
		uiItem.SetActive(true);

		// Tags the cell with its item ID, so other code can read the ID back from ExtraData.
		AddExtraData(uiItem, "ItemID", MultiLang.GetTextF("{0}", kItemInfo.m_dwItemID));

		BRAVANIA.Data.IconItem kIcon = BRAVANIA.Data.IconTable.Instance.GetIcon((int)kItemInfo.m_dwIconID);
		if (null != kIcon)
		{
			GameObject  uiItemIcon = uiItem.transform.Find("Item/Item_icon").gameObject;

			if (null != uiItemIcon)
			{
				BRAVANIA.Client.UIProxy.ReplaceSpriteName(uiItemIcon, kIcon.Atlas, kIcon.Name);
				BRAVANIA.Client.UIProxy.SetTexture(uiItemIcon, kIcon.Name);
			}

            GameObject  uiItemIconQuality = uiItem.transform.Find("Item/Item_icon_quality").gameObject;
            if (null != uiItemIconQuality)
            {
                BRAVANIA.Data.IconItem kQualityIcon = BRAVANIA.Data.IconTable.Instance.GetIcon((int)kItemInfo.m_dwQualityIconID);
                if (null != kQualityIcon)
                {
                    BRAVANIA.Client.UIProxy.SetTexture(uiItemIconQuality, kQualityIcon.Name);
                }
            }
		}

		GameObject	uiItemName = uiItem.transform.Find("Item/Name").gameObject;
		if (null != uiItemName)
		{
			BRAVANIA.Client.UIProxy.SetLabelText(uiItemName, kItemInfo.m_strItemName);
		}

		GameObject	uiItemNumber = uiItem.transform.Find("Item/number").gameObject;
		if (null != uiItemNumber)
		{
			// The count label is shown only for 2 or more, so a single item shows no number.
			uiItemNumber.SetActive((iItemNum > 1));
		}

		if (iItemNum > 1)
		{
			BRAVANIA.Client.UIProxy.SetLabelText(uiItemNumber, MultiLang.GetTextF("{0}", iItemNum));
		}
	}

	/// <summary>
	/// Inserts strKey into ObjectList or overwrites its value; AddExtraData does the same in
	/// KeyValList.
	/// </summary>
	public void AddExtraObject(GameObject kObj, string strKey, string strValue)
	{
		ExtraData data = kObj.GetComponent<ExtraData>();
		if (null == data)
		{
			kObj.AddComponent<ExtraData>();
			data = kObj.GetComponent<ExtraData>();
		}

		if (!data.ObjectList.ContainsKey(strKey))
		{
			data.ObjectList.Add(strKey, strValue);
		}
		else
		{
			data.ObjectList[strKey] = strValue;
		}
	}

	public void AddExtraData(GameObject kObj, string strKey, string strValue)
	{
		ExtraData data = kObj.GetComponent<ExtraData>();
		if (null == data)
		{
			kObj.AddComponent<ExtraData>();
			data = kObj.GetComponent<ExtraData>();
		}
		
		if (!data.KeyValList.ContainsKey(strKey))
		{
			data.KeyValList.Add(strKey, strValue);
		}
		else
		{
			data.KeyValList[strKey] = strValue;
		}
	}

	public ShowSweepDlg SweepDlg
	{
		get
		{
			return m_kShowSweepDlg;
		}
	}

	public Marquee Mqrquee
	{
		get
		{
			return m_kMqrquee;
		}
	}
}
