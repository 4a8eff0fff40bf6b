/*
 * Backs a gemstone grid: fills each item that UIGridEx refreshes from the player's sorted gemstone
 * lists and routes selection to Lua. Gemstones loads and caches those lists, and qimenIndex picks
 * which list the grid reads, indexed by item index. Selection is tracked by index because items
 * are reused. A refresh for the selected index calls the Lua click function again, and a refresh
 * that moves the selected object to another index calls the deselect function. The instance that
 * ran Awake is published through Instance.
 */
using UnityEngine;
using LuaInterface;
using BRAVANIA;
using BRAVANIA.Data;
using System;
using System.Collections.Generic;
using GameCore;

public class Only4QiMen : MonoBehaviour
{
    public static Only4QiMen Instance;
    private SortedDictionary<int, List<GemstoneData>> gems;
	private int qimenIndex;
    public int QimenIndex {
        get {
            return qimenIndex;
        }
        set {
            qimenIndex = value;
        }
    }
    public SortedDictionary<int, List<GemstoneData>> Gemstones
    {
		get {
            if(gems == null)
            {
				gems = Player.Instance.GetHeroDevelop().GetSortedGemstones();
            }
			return gems;
		}
	}

    private LuaFunction clickFunc;
    private LuaFunction selectFunc;
    private LuaFunction deselectFunc;
    private GameObject selectedGo;
    private int selectedIndex = -1;

    public uint SelectedHeroID
    {
        get;
        set;
    }

    void Awake()
    {
        Instance = this;
        SelectedHeroID = 0;
    }
    void Start() {
        UIGridEx _uiGrid = gameObject.GetComponent<UIGridEx>();
        _uiGrid.onItemRefresh = delegate(int index, GameObject go)
        {
            if (index == selectedIndex)
            {
                selectedGo = go;
                clickFunc.Call(index, go);
            }
            else if (index != selectedIndex && go.Equals(selectedGo)) {
                    deselectFunc.Call(go);
            }
            // Reads the gems field rather than Gemstones, so Gemstones or refreshData must have
            // run before the first refresh.
            GemstoneData data = gems[qimenIndex][index];
            GemstoneHeroTagCfg cfg = CSingletonCore.Instance().Core.TableMgr.GemstoneHeroTagTable.GetGemstoneHeroTagCfg(data.m_dwExclusiveHeroID);
            
            GameObject tag = go.transform.FindChild("UI_Tag").gameObject;
            tag.SetActive(cfg!=null);
            if (cfg != null)
            {
                GameObject label = go.transform.FindChild("UI_Tag/Label").gameObject;
                Client.UIProxy.SetLabelText(label, cfg.m_strTag);
                // The tag gradient marks gems exclusive to the currently selected hero.
                label.GetComponent<UILabel>().applyGradient = data.m_dwExclusiveHeroID == SelectedHeroID;
            }
            go.transform.FindChild("Item_EX/Texture").gameObject.SetActive(data.m_bLocked);
            ItemConf itemconf = BRAVANIA.Player.Instance.GetItemMgr().GetItem(data.m_dwItemID);
            go.transform.FindChild("UI_New").gameObject.SetActive(data.m_bNew);
            GameObject item = go.transform.FindChild("Item_EX").gameObject;
            // The item widget is attached once and found again by its "Item(Clone)" name on later
            // refreshes.
            Transform itemGo = go.transform.FindChild("Item_EX/Item(Clone)");
            if (itemGo == null)
            {
                itemGo = Client.UIProxy.AttachtUI("UI/Widget/Item", item).transform;
            }
            Client.UIProxy.SetItemInfoWithoutAttachPoint(itemGo.gameObject, itemconf, 0, 0, false, item);
            GameObject bg = itemGo.FindChild("bg").gameObject;
            // Quality backgrounds sit at icon id quality + 3000; for example, quality 2 uses icon
            // 3002.
            IconItem bgIcon = IconTable.Instance.GetIcon(data.m_btQuality+3000);
            if (bg != null && bgIcon != null)
            {
                Client.UIProxy.SetTexture(bg, bgIcon.Name);
            }
            UIEventListener event0 = go.GetComponent<UIEventListener>();
            if (null == event0)
            {
                event0 = go.AddComponent<UIEventListener>();
            }
            event0.onClick = delegate(GameObject selected)
            {
                selectedIndex = index;
                selectedGo = selected;
                clickFunc.Call(index, selected);
            };
        };
    }

    public void registerLuaClick(LuaFunction func){
        clickFunc = func;
    }

    public void registerLuaSelect(LuaFunction sFunc, LuaFunction dFunc)
    {
        selectFunc = sFunc;
        deselectFunc = dFunc;
    }

    public void removeGem(int qimenIndex, int gemIndex)
    {
        gems[qimenIndex].RemoveAt(gemIndex);
    }

    public void setCurSelectNull()
    {
        selectedIndex = -1;
        selectedGo = null;
    }

    /// <summary>
    /// Only moves the index; the Lua click fires when the grid next refreshes that index.
    /// </summary>
    public void setCurSelectNext()
    {
        selectedIndex += 1;
    }

    /// <summary>
    /// Drops the cache so the Gemstones getter reloads from the player.
    /// </summary>
    public void refreshData()
    {
        gems = null;
        gems = Gemstones;
    }

    public void filterData(int qimenIndex, LuaFunction func)
    {
        List<GemstoneData> list = gems[qimenIndex];
        // Walks backwards so RemoveAt never shifts an entry not yet checked. When the Lua
        // function's first return value, cast to bool, is true, the gem is removed.
        for (int i = list.Count - 1; i >= 0; i-- )
        {
            bool isDel = (bool)func.Call(list[i])[0];
            if (isDel)
            {
                list.RemoveAt(i);
            }
        }

    }
}
