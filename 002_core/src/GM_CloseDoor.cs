/*
 * Blocks a rectangular area of the current scene when the "CloseDoor" GM command runs. _Execute
 * parses five doubles from the split parameter list (X, Y, width, height and an angle held as
 * radians) and hands them to Scene.CloseDoor. _DefineParam and _ParseParam describe and fill a
 * matching set of five double fields in the same order.
 */
using OBBENOR;
using GameCore;

//CloseDoor\dX=0\dY=0\dWidth=0\dHeight=0\dAngle=0
//按矩形挡住对应的区域
public class GM_CloseDoor : CGMFunc
{
	private double m_dX;
	private double m_dY;
	private double m_dWidth;
	private double m_dHeight;
	private double m_dAngle;

	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore	pCore = (CCore)pUserData;

		// Extra values after the fifth are ignored.
		if( oVecStringParam.Length < 5 ) return false; //参数不够

		double dX = 0;
		double dY = 0;
		double dW = 0;
		double dH = 0;
		double dRadian = 0;

		// Any value that is not a double ends the command with false, so the scene changes only
		// when all five parse. For example, "1 2 3 4 x" leaves the scene untouched.
		if( !double.TryParse( oVecStringParam[0], out dX ) )
			return false;
		if( !double.TryParse( oVecStringParam[1], out dY ) )
			return false;
		if( !double.TryParse( oVecStringParam[2], out dW ) )
			return false;
		if( !double.TryParse( oVecStringParam[3], out dH ) )
			return false;
		if( !double.TryParse( oVecStringParam[4], out dRadian ) )
			return false;

		pCore.Scene.CloseDoor( dX, dY, dW, dH, dRadian );

		return true;
	}

	public GM_CloseDoor()
	{
		m_dX = 0;
		m_dY = 0;
		m_dWidth = 0;
		m_dHeight = 0;
		m_dAngle = 0;
	}

	public override string GetGMFuncName()
	{
		return "CloseDoor";
	}

	protected override bool _ParseParam()
	{
		// Reads the five fields in the same order that _DefineParam declares them.
		PARSE_PARAM( out m_dX );
		PARSE_PARAM( out m_dY );
		PARSE_PARAM( out m_dWidth );
		PARSE_PARAM( out m_dHeight );
		PARSE_PARAM( out m_dAngle );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "double", "m_dX" );
		DEFINE_PARAM( "double", "m_dY" );
		DEFINE_PARAM( "double", "m_dWidth" );
		DEFINE_PARAM( "double", "m_dHeight" );
		DEFINE_PARAM( "double", "m_dAngle" );
	}
}
