/*
 * Runs a script statement given as the command's parameter. The whole raw parameter string goes to
 * SkillManager.Parser, and the resulting statement is executed against SkillManager.Runtime.
 */
using OBBENOR;
using GameCore;
using core.script.statement;

public class GM_Script : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore	pCore = (CCore)pUserData;

		//分析脚本
		IStatement pStat = pCore.SkillManager.Parser.Parse(strParam);
		// A null parse result returns false and nothing runs.
		if( null == pStat )
			return false;

		// Returns true once Execute finishes, whatever the statement did.
		pStat.Execute(pCore.SkillManager.Runtime);
		return true;
	}

	string m_strScript = "";

	public GM_Script()
	{

	}

	public override string GetGMFuncName()
	{
		return "Script";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_strScript );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "string", "m_strScript" );
	}
}
