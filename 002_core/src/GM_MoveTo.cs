/*
 * Orders an immediate path move for a unit in the current scene. The parameters are unit ID,
 * target X, target Z and an optional EMoveState number. _Execute looks up the unit, turns the 2D
 * target into a 3D point through CGeometry2D, and calls PathMgr.RequestMove starting from the
 * unit's current coordinate. The fields filled by _ParseParam mirror the same four parameters.
 */
using System;
using OBBENOR;
using GameCore;

//立即移动 UnitID destX destZ
public class GM_MoveTo : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
		CCore	pCore = (CCore)pUserData;
		strReturnMessage = "";
		// Checks run in order: parameter count, scene presence, ID parse, unit lookup. Each
		// failure returns false before any move is requested.
		if (oVecStringParam.Length < 3)
			return false;

		if (pCore.Scene == null)
			return false;

		uint dwID = 0;
		if (!uint.TryParse( oVecStringParam[0], out dwID ))
			return false;

		CUnit pUnit = pCore.Scene.GetUnit(dwID);
		if( null == pUnit )
			return false;

		float fX = 0;
		float fZ = 0;
        int nState = 0;
		if ( !float.TryParse( oVecStringParam[1], out fX ) )
			return false;
		if ( !float.TryParse( oVecStringParam[2], out fZ ) )
			return false;
        // The fourth value is optional. Without it nState stays 0 and is cast to EMoveState 0.
        if (oVecStringParam.Length > 3)
        {
            if (!int.TryParse(oVecStringParam[3], out nState))
                return false;
        }

		uint resultid = pCore.PathMgr.RequestMove(pUnit, pUnit.Position.Coordinate, CGeometry2D.Point2ToFloatV3( new CGeometry2D.CPoint( fX, fZ ) ), (EMoveState)nState, false, 1f, true, true, false);
		// The command succeeds only when RequestMove returns a non-zero id.
		return resultid != 0;
    }
    
    uint m_dwUnitID = 0;
    float m_fX = 0;
    float m_fZ = 0;
    int m_nState = 0;
    
    public GM_MoveTo()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "MoveTo";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwUnitID );
		PARSE_PARAM( out m_fX );
		PARSE_PARAM( out m_fZ );
		PARSE_PARAM( out m_nState );

		return true;
	}

	protected override void _DefineParam()
	{
        DEFINE_PARAM("UInt32", "m_dwUnitID");
		DEFINE_PARAM( "float", "m_fX" );
		DEFINE_PARAM( "float", "m_fZ" );
		DEFINE_PARAM( "Int32", "m_nState" );
    }
    
}
