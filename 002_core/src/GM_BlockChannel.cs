/*
 * GM command "BlockChannel": _ParseParam reads an Int32 channel index and then a bool flag, in the
 * order _DefineParam declares them, and _Execute returns true with an empty message.
 */
using GameCore;
using System;
using OBBENOR;

public class GM_BlockChannel : CGMFunc
{
	private int  m_nChannel;   //String channel index
	private bool m_bBlock;

	protected override bool _Execute(System.Object pUserData, String strParam, String[] oVecStringParam, out String strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_BlockChannel()
	{
		m_nChannel = 0;
		m_bBlock = false;
	}

	public override String GetGMFuncName()
	{
		return "BlockChannel";
	}
	
	protected override bool _ParseParam()
	{
		PARSE_PARAM(out m_nChannel);
		PARSE_PARAM(out m_bBlock);
		return true;
	}
	
	protected override void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nChannel");
		DEFINE_PARAM("bool", "m_bBlock");
	}
};
