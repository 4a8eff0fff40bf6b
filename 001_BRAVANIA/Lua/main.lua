-- The start of the game's Lua flow: LuaScriptMgr.Start runs this file once the patch is done. The game's own Lua UI
-- is not in the repository; this is only what sets the login going: the patch gate (Client.Login), the core start
-- (Client.InitCore), then the SDK's login (PaymentPlugin.Login) and the login (CoreProxy.RequestLoginAccount) to the
-- default zone with the user name from PlayerPrefs. CoreCallBack reports the link and the login to the functions
-- registered here. Then the start of the battle flow: when the core reports a scene other than the home map, PVEState
-- gets the map and the loading screen changes the scene (it tells the server the load is done and waits for the
-- scene's start); after the enter PVEState gets the battle UI; when the scene starts it is entered, then updated each
-- frame and left when the scene is. The home map's level is loaded too when it is entered, which drops all that the
-- battle's level held. The globals the battle and finish UI call (gSetHeroInfo2, gSetItemInfo) and the refusal's tip
-- (ShowErrorCodeTip) hand on to Client.UIProxy (the team's level-up, gShowTeamLevelUpUI, is logged); the story
-- player, which plays the rooms' story chats, the icon table (a dropped chest shows its item's icon) and the attribute
-- table (the hero screen's attributes) are started with the core.
import('UnityEngine')
import('BRAVANIA', 'BRAVANIA')
import('BRAVANIA', 'BRAVANIA.Data')

local function Log(text)
    Debug.Log('[Lua] ' .. text)
end

local function OnSessionConnect(dwTcpLinkID, qwSessionID)
    Log('session ' .. tostring(qwSessionID) .. ' on link ' .. tostring(dwTcpLinkID))
end

local function OnSessionClose(dwTcpLinkID, qwSessionID)
    Log('no session: the game server could not be reached')
end

local function OnConnect(dwTcpLinkID, qwSessionID)
end

local function OnClose(dwTcpLinkID, qwSessionID)
    Log('link ' .. tostring(dwTcpLinkID) .. ' closed')
end

local function OnLogin(nRetCode, oAccountInfo, dwStartServerTime)
    Log('login: ' .. tostring(nRetCode) .. ', account ' .. tostring(oAccountInfo.m_qwAccountID))
end

local function OnLogout(oLogoutInfo)
    Log('logout')
end

local HOME_MAP_ID = 1
local inBattle = false

-- Entering a map loads its level, which drops what the last level held (the battle UI with its screens, the result
-- screen). The server starts the home map at once: its level loads with no loading screen and no wait. The levels ship
-- no ground map: a blank texture (no black, so every cell is walkable) gives a battle scene its grid, 64 m square at 4
-- cells a metre.
local function OnEnterScene(wMapID)
    Log('enter map ' .. tostring(wMapID))
    PVEState.Instance.CurrentMap = wMapID
    if wMapID == HOME_MAP_ID then
        SceneTransition.Transition(PVEState.Instance.CurrentMapName, '', 0, nil, nil, nil, false)
        return
    end
    CoreProxy.SetMapData(Texture2D(256, 256), 4, 0, 0, 0)
    SceneTransition.Transition(PVEState.Instance.CurrentMapName, 'UI/Standalone/UI_Loading_Fade', PVEState.Instance.CurrentLoadingBGIndex, nil, nil, nil, true)
end

local function OnLeaveBattle()
    Log('leave map ' .. tostring(PVEState.Instance.CurrentMap))
    inBattle = false
    PVEState.Instance:Exit()
end

local function OnAfterEnterScene(wMapID)
    if wMapID == HOME_MAP_ID then
        return
    end
    PVEState.Instance:InitUI(Client.UIProxy:AttachtUI('UI/Battle/UI_Battle'), OnLeaveBattle)
end

-- PVEState is entered once the scene has started, when its room controller (the NPC count the drops are shared by)
-- exists and before the scene's first units are reported; the level's camera is set on the hero first.
local function OnStartScene(qwSceneID, wMapID)
    if wMapID == HOME_MAP_ID then
        return
    end
    PVEState.Instance:InitCamera()
    PVEState.Instance:Enter()
    inBattle = true
end

function Update(deltaTime)
    if inBattle then
        PVEState.Instance:Update()
    end
end

function gSetHeroInfo2(attach, heroInfo, isGrey, hideStar, hideLevel)
    return Client.UIProxy:SetHeroInfo(attach, heroInfo, isGrey, hideStar, hideLevel, false, false)
end

function gShowTeamLevelUpUI(teamName, preLevel, curLevel, preTili, curTili, preMaxTili, curMaxTili)
    Log(teamName .. ' levels up: ' .. tostring(preLevel) .. ' to ' .. tostring(curLevel))
end

function ShowErrorCodeTip(code, showType)
    Client.UIProxy:ShowErrorCodeTip(code, 3)
end

function gSetItemInfo(attach, itemID, count, isItem)
    local item = Client.UIProxy:AttachtUI('UI/Widget/Item', attach)
    Client.UIProxy:SetItemInfoWithoutAttachPoint(item, CoreProxy.GetItemConf(itemID), count, count, true, attach, 0)
    return item
end

Log('main.lua started')
CoreCallBack.Instance.OnEnterSceneDelegate = OnEnterScene
CoreCallBack.Instance.OnAfterEnterSceneDelegate = OnAfterEnterScene
CoreCallBack.Instance.OnStartSceneDelegate = OnStartScene
CoreCallBack.Instance:RegisterLoginCallback(OnSessionConnect, OnSessionClose, OnConnect, OnClose, OnLogin, OnLogout)
Client.Instance:Login(function()
    Client.Instance:InitCore(function()
        StoryPlayer.Instance:Init()
        IconTable.Instance:Init()
        AttributeTable.Instance:Init()
        local server = ServerManager.Instance:GetDefaultServer()
        local userName = Client.Instance:GetUserName()
        Log('core started on the shipped tables; login of ' .. userName .. ' to zone ' .. tostring(server.m_wZoneID) .. ' at ' .. server.m_strIP .. ':' .. tostring(server.m_wPort))
        PaymentPlugin.Login()
        CoreProxy.RequestLoginAccount(server.m_wZoneID, userName, '', '')
    end)
end)
