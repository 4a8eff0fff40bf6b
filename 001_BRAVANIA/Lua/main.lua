-- The start of the game's Lua flow: LuaScriptMgr.Start runs this file once the patch is done. The game's own Lua UI
-- is not in the repository; this is only what sets the login going: the patch gate (Client.Login), the core start
-- (Client.InitCore), then the login (CoreProxy.RequestLoginAccount) to the default zone with the user name from
-- PlayerPrefs. CoreCallBack reports the link and the login to the functions registered here.
import('UnityEngine')
import('BRAVANIA', 'BRAVANIA')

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

Log('main.lua started')
CoreCallBack.Instance:RegisterLoginCallback(OnSessionConnect, OnSessionClose, OnConnect, OnClose, OnLogin, OnLogout)
Client.Instance:Login(function()
    Client.Instance:InitCore(function()
        local server = ServerManager.Instance:GetDefaultServer()
        local userName = Client.Instance:GetUserName()
        Log('core started on the shipped tables; login of ' .. userName .. ' to zone ' .. tostring(server.m_wZoneID) .. ' at ' .. server.m_strIP .. ':' .. tostring(server.m_wPort))
        CoreProxy.RequestLoginAccount(server.m_wZoneID, userName, '', '')
    end)
end)
