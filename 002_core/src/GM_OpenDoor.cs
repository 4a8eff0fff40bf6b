/*
 * Releases a blocked area of the scene through Scene.OpenDoor, keyed by a unit ID given as the
 * first parameter. The returned message stays empty.
 */
using System;
using OBBENOR;
using GameCore;

//解除对应的区域damping 0
public class GM_OpenDoor : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        // A missing ID returns false before any scene call.
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        uint unitid = 0;
        // Text such as "-1" or "abc" fails uint.TryParse, so negative and non-numeric IDs end with
        // false.
        if (!uint.TryParse(oVecStringParam[0], out unitid))
            return false;

        pCore.Scene.OpenDoor(unitid);

        return true;
    }

    uint m_dwUnitID = 0;


    public GM_OpenDoor()
    {

    }

    public override string GetGMFuncName()
    {
        return "OpenDoor";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }
}
