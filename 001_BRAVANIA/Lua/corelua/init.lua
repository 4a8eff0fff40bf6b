-- The core's own Lua start: LuaMgr.Init runs this file once g_oCore is set, then calls LoadAllTable.
-- The game's Lua tables are not in the repository, so there are none to load.
function LoadAllTable(strTableFileNameSuffix, bIsTabFile)
    return true
end
