/*
 * Handles the reply to a request that searches GM commands by the text in m_strFind. OnReply
 * builds one numbered line for each command the server returned. It then appends the matches the
 * client's own GM manager finds for the same text and prints the whole list as one debug message.
 * Timeouts and incoming calls are ignored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class RpcC2MReq_FindGMInfo : CRpc
{
	public const uint PROTOCOL_TYPE = 224u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg, FindGMInfoRes roRes)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		int num = 0;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		num = 0;
		while (num < roRes.m_oVecGMInfo.Count)
		{
			GMInfo gMInfo = roRes.m_oVecGMInfo[num];
			string text = num + ": " + gMInfo.m_strCommandName + "(" + gMInfo.m_strCommandFormat + ") Server(";
			int num2 = 0;
			// A separator is added only before the second and later names, so a set of A and B
			// yields "Server(A, B)" and an empty set yields "Server()".
			foreach (string item in gMInfo.m_oSetServerName)
			{
				if (num2 > 0)
				{
					text += ", ";
				}
				text += item;
				num2++;
			}
			text += ")";
			stringBuilder.Append(text);
			stringBuilder.Append("\n");
			num++;
		}
		// The search text comes from the request argument rather than the reply, so the client
		// search uses the same text that was sent to the server.
		List<CGMFunc> list = cCore.GmProcessor.GmMgr.Find(roArg.m_strFind);
		for (int i = 0; i < list.Count; i++)
		{
			CGMFunc cGMFunc = list[i];
			string text = num + ": " + cGMFunc.GetGMFuncName() + "(" + cGMFunc.GetCommandFormat() + ") Client";
			stringBuilder.Append(text);
			stringBuilder.Append("\n");
			num++;
		}
		cCore.ClientCallBack.OnPrintDebugMessage(stringBuilder.ToString());
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, FindGMInfoArg roArg, FindGMInfoRes roRes)
	{
	}

	public RpcC2MReq_FindGMInfo()
		: base(224u, new FindGMInfoArg(), new FindGMInfoRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_FindGMInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_FindGMInfo();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg, roRes as FindGMInfoRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as FindGMInfoArg, roRes as FindGMInfoRes);
	}
}
