/*
 * Defines the message classes for TaoHua data, task updates, box prizes and team replies; each
 * wraps one message type whose PROTOCOL_TYPE equals the id its constructor passes to the base.
 * Each CProtocol class writes and reads its fields in a fixed order through Marshal and UnMarshal.
 * Clear puts the fields back to their initial values, Clone copies by a stream round-trip, and
 * MarshalString builds a text form. Process casts the callback to CCore and passes the decoded
 * fields to the task bag, the TaoHua processor, the notice processor or the message dispatcher.
 * The RPC class reacts to the server's reply to a task prize claim.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;


// S->C 桃花信息更新通知
public class PtcG2CNtf_UpdateTaoHuaData : CProtocol
{
	
	/// <summary>
	/// 0x199 is 409 in decimal, the same id the constructor passes to the base, so changing one
	/// means changing the other.
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x199;
	/// <summary>
	/// Created once with the message, so UnMarshal and Clear work on this object in place and never
	/// see null.
	/// </summary>
	public TaoHuaData m_oTaoHuaData  = new  TaoHuaData();

	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		// The cast throws InvalidCastException if the callback is not a CCore, so Process must
		// receive the core as its callback.
		CCore pCore = ( CCore )pNetworkCallBack;
		TaoHuaProcessor pTaoHua = pCore.GetTaoHua();
		// Passes the decoded data object to the TaoHua processor.
		pTaoHua.UpdateTaoHuaData(m_oTaoHuaData);
	}

	public PtcG2CNtf_UpdateTaoHuaData() : base(409)
	{
	}
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateTaoHuaData";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oTaoHuaData.Clear();
	}

	public override CData CreateData()
	{
		return new  PtcG2CNtf_UpdateTaoHuaData();
	}
	public override CData Clone()
	{
		// The copy is made by writing this message into a fresh stream and reading it back into a
		// new instance from CreateData, so it is complete only if Marshal and UnMarshal cover the
		// same fields in the same order.
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The wire body is just the nested TaoHuaData, with no extra header or count written here.
		stream.Marshal(m_oTaoHuaData);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The field is passed without ref, so the stream fills the existing object and cannot
		// replace it.
		stream.UnMarshal(m_oTaoHuaData);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		// Text form is the class name, then braces around name = value pairs, e.g.
		// PtcG2CNtf_UpdateTaoHuaData{m_oTaoHuaData = ...}.
		stream.Marshal( "PtcG2CNtf_UpdateTaoHuaData" + "{" );
		stream.Marshal( "m_oTaoHuaData = " );
		stream.Marshal(m_oTaoHuaData);
		stream.Marshal( "}" );
		return sb;
	}
}







// S->C 抽取包厢奖励返回
public class PtcG2CAck_DrawBoxPrize : CProtocol
{
	
	/// <summary>
	/// 0x213 is 531, matching base(531).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x213;
	/// <summary>
	/// These initial values are the same ones Clear restores, so a cleared message equals a newly
	/// built one.
	/// </summary>
	public ECliRetCode				m_eErrCode  = ECliRetCode.ECRC_SUCCESS;
	public ushort				m_wBoxID  =0;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		// The daily task notice refresh runs for every reply, whatever m_eErrCode and m_wBoxID
		// hold, because neither field is read here.
		CCore pCore = ( CCore )pNetworkCallBack;
		// 更新活动预告
		pCore.NoticeProcessor.UpdateDailyTaskNotice();
	}

	public PtcG2CAck_DrawBoxPrize() : base(531)
	{
	}
	public override string GetName()
	{
		return "PtcG2CAck_DrawBoxPrize";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eErrCode  = ECliRetCode.ECRC_SUCCESS;
		m_wBoxID  =0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcG2CAck_DrawBoxPrize();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// On the wire the error code comes first and then the box id. UnMarshal reads them in the
		// same order, and reordering either side would shift every later field.
		stream.Marshal(m_eErrCode);
		stream.Marshal(m_wBoxID);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eErrCode);
		stream.UnMarshal(ref m_wBoxID);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcG2CAck_DrawBoxPrize" + "{" );
		// The enum is written by name through ToString, so the text shows e.g. ECRC_SUCCESS rather
		// than a number.
		stream.Marshal( "m_eErrCode = " ); stream.Marshal( m_eErrCode.ToString() );
		stream.Marshal( ", m_wBoxID = " ); stream.Marshal( m_wBoxID );
		stream.Marshal( "}" );
		return sb;
	}
}






// S->C  任务单个更新
public class PtcG2CNtf_TaskDataChange : CProtocol
{
	
	/// <summary>
	/// 0xbd is 189, matching base(189).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0xbd;
	public ushort				m_wTaskID  =0;
	/// <summary>
	/// Created once and filled in place by UnMarshal.
	/// </summary>
	public TaskShowData		m_oTaskData  = new  TaskShowData();
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;
        // The task bag is updated before the message is posted, so handlers of
        // TaskDataChangeMessage run after the bag already holds the new data.
        pCore.Account.TaskBag.OnTaskDataChange(m_wTaskID, m_oTaskData);

        TaskDataChangeMessage msg = new TaskDataChangeMessage(m_wTaskID, m_oTaskData);
        pCore.MessageDispatcher.PostMessage(msg);
	}

	public PtcG2CNtf_TaskDataChange() : base(189)
	{
	}
	public override string GetName()
	{
		return "PtcG2CNtf_TaskDataChange";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_wTaskID  =0;
		// Clears the nested data in place instead of allocating a new object.
		m_oTaskData.Clear();
	}

	public override CData CreateData()
	{
		return new  PtcG2CNtf_TaskDataChange();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The task id goes first, followed by the nested body.
		stream.Marshal(m_wTaskID);
		stream.Marshal(m_oTaskData);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// Scalars are read through ref, while the nested object is passed directly and filled in
		// place.
		stream.UnMarshal(ref m_wTaskID);
		stream.UnMarshal(m_oTaskData);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcG2CNtf_TaskDataChange" + "{" );
		stream.Marshal( "m_wTaskID = " ); stream.Marshal( m_wTaskID );
		stream.Marshal( ", m_oTaskData = " );
		stream.Marshal(m_oTaskData);
		stream.Marshal( "}" );
		return sb;
	}
}







// S->C  任务单个更新
public class PtcG2CNtf_TaskStateChange : CProtocol
{
	
	/// <summary>
	/// 0xbe is 190, one above the task data change notice.
	/// </summary>
	public const uint PROTOCOL_TYPE = 0xbe;
	public ushort				m_wTaskID  =0;
	/// <summary>
	/// Starts as TASK_STATE_NONE, which Clear also restores.
	/// </summary>
	public ETaskState	m_eTaskState  = ETaskState.TASK_STATE_NONE;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;
        // The new state is stored in the task bag before the five notice refreshes and the
        // message, so all of them run after the change is recorded.
        pCore.Account.TaskBag.OnTaskStateChange(m_wTaskID, m_eTaskState);

		pCore.NoticeProcessor.UpdateMainTaskNotice();
		pCore.NoticeProcessor.UpdateDailyTaskNotice();
		pCore.NoticeProcessor.UpdateActivityNotice();
        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
        pCore.NoticeProcessor.UpdateAllNeidanNotice();

        // Posted last, after the bag and the notices are up to date.
        TaskStateChangeMessage msg = new TaskStateChangeMessage(m_wTaskID, m_eTaskState);
        pCore.MessageDispatcher.PostMessage(msg);

	}

	public PtcG2CNtf_TaskStateChange() : base(190)
	{
	}
	public override string GetName()
	{
		return "PtcG2CNtf_TaskStateChange";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_wTaskID  =0;
		m_eTaskState  = ETaskState.TASK_STATE_NONE;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcG2CNtf_TaskStateChange();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_wTaskID);
		// The id comes first and then the state. UnMarshal reads them in the same order.
		stream.Marshal(m_eTaskState);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_wTaskID);
		stream.UnMarshal(ref m_eTaskState);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcG2CNtf_TaskStateChange" + "{" );
		stream.Marshal( "m_wTaskID = " ); stream.Marshal( m_wTaskID );
		stream.Marshal( ", m_eTaskState = " ); stream.Marshal( m_eTaskState.ToString() );
		stream.Marshal( "}" );
		return sb;
	}
}







//活跃度更新 任务数据更新
public class PtcG2CNtf_UpdateBoxActivity : CProtocol
{
	
	/// <summary>
	/// 0x211 is 529, matching base(529).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x211;
	public ushort	m_wCurActivity  = 0;
	public byte	m_btBoxReceive  = 0;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;
        // Both values go straight to the task bag, and no notice is refreshed for this message.
        pCore.Account.TaskBag.UpdateBoxActivity(m_wCurActivity,m_btBoxReceive);
}

	public PtcG2CNtf_UpdateBoxActivity() : base(529)
	{
	}
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateBoxActivity";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wCurActivity  = 0;
		m_btBoxReceive  = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcG2CNtf_UpdateBoxActivity();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_wCurActivity);
		// A ushort followed by a byte. UnMarshal must read them in this order.
		stream.Marshal(m_btBoxReceive);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_wCurActivity);
		stream.UnMarshal(ref m_btBoxReceive);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcG2CNtf_UpdateBoxActivity" + "{" );
		stream.Marshal( "m_wCurActivity = " ); stream.Marshal( m_wCurActivity );
		// The byte is widened to int for the text form.
		stream.Marshal( ", m_btBoxReceive = " ); stream.Marshal( (int)m_btBoxReceive );
		stream.Marshal( "}" );
		return sb;
	}
}








// S->C  任务列表更新
public class PtcG2CNtf_UpdateTaskList : CProtocol
{
	
	/// <summary>
	/// 0x1d2 is 466, matching base(466).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x1d2;
	/// <summary>
	/// SortedDictionary keeps the entries ordered by task id, so enumeration goes from the lowest
	/// id to the highest, e.g. ids 12, 3 and 7 come out as 3, 7, 12.
	/// </summary>
	public SortedDictionary<ushort, TaskShowData>		m_oCurTask  = new  SortedDictionary<ushort, TaskShowData>();
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;
		// 设置当前任务
		pCore.GetAccount().TaskBag.SetCurTasks(m_oCurTask);
		// 更新主线任务预告
		pCore.NoticeProcessor.UpdateMainTaskNotice();
        // After the task set is replaced, the daily, activity and level-up notices are refreshed
        // as well. Unlike the state change message, the Neidan notice is not refreshed here.
        pCore.NoticeProcessor.UpdateDailyTaskNotice();
        pCore.NoticeProcessor.UpdateActivityNotice();

        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
	}

	public PtcG2CNtf_UpdateTaskList() : base(466)
	{
	}
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateTaskList";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Empties the dictionary in place and keeps the same object.
		m_oCurTask.Clear();
	}

	public override CData CreateData()
	{
		return new  PtcG2CNtf_UpdateTaskList();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oCurTask);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The dictionary is filled in place using the stream's own map encoding.
		stream.UnMarshal(m_oCurTask);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcG2CNtf_UpdateTaskList" + "{" );
		stream.Marshal( "m_oCurTask = " );
		stream.Marshal(m_oCurTask);
		stream.Marshal( "}" );
		return sb;
	}
}







// C->S 任务领取奖励
public class RpcC2GReq_DrawTaskPrize : CRpc
{
	
	/// <summary>
	/// 0xda is 218. The constructor passes this id to the base together with fresh argument and
	/// result objects.
	/// </summary>
	public const uint PROTOCOL_TYPE = 0xda;
	/// <summary>
	/// This field is static, so one value is shared by every instance and read by GetTimeOut on
	/// each call. Changing it affects all later requests.
	/// </summary>
	public static uint  sm_dwTimeout = 5000;
	
	/// <summary>
	/// Typed reply handler; the CData overload at the end forwards here.
	/// </summary>
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DrawTaskReqArg roArg, DrawTaskReqRes roRes)
	{
		CCore pCore = ( CCore )pNetworkCallBack;
        // On a failure code nothing local changes, and only the result message below is posted.
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The task config is looked up by the id sent in the request, not by anything in the
            // reply.
            TaskTableCfg cfg = pCore.TableMgr.TaskTable.GetTaskTableCfg(roArg.m_wTaskID);
            // 设置任务结束

            if (cfg != null && cfg.m_eTaskType == ETaskType.TASK_TYPE_DAILY)
            {
                // Only a daily task whose config was found is marked TASK_STATE_END here. Other
                // task types, or an id with no config, keep their current state.
                pCore.Account.TaskBag.OnTaskStateChange(roArg.m_wTaskID, ETaskState.TASK_STATE_END);
            }
            // On every successful reply the notices are refreshed, whatever the task type.
            pCore.NoticeProcessor.UpdateMainTaskNotice();
            pCore.NoticeProcessor.UpdateDailyTaskNotice();
            pCore.NoticeProcessor.UpdateActivityNotice();
            pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
        }
        // The result message is posted on success and failure alike, with the request's task id
        // and the server's code. For example, a failed claim on task 5 posts (5, its error code)
        // and changes nothing else.
        TaskDrawPrizeResultMsg msg = new TaskDrawPrizeResultMsg(roArg.m_wTaskID, roRes.m_eErrCode);
        pCore.MessageDispatcher.PostMessage(msg);
}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DrawTaskReqArg roArg)
	{
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DrawTaskReqArg roArg, DrawTaskReqRes roRes)
	{
	}

	public RpcC2GReq_DrawTaskPrize() : base(218, new  DrawTaskReqArg(), new  DrawTaskReqRes())
	{
	}
	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_DrawTaskPrize";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		// Returns the shared static value, so every instance reports the same timeout.
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new  RpcC2GReq_DrawTaskPrize();
	}

	public override void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The as cast yields null for a CData of another type, so the typed handler gets null
		// instead of an exception being thrown at this point.
		OnTimeOut( pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg);
	}

	public override void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall( pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg, roRes as DrawTaskReqRes);
	}

	public override void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// The typed OnReply reads roRes.m_eErrCode, so roRes must be a DrawTaskReqRes for the
		// reply to be handled.
		OnReply( pNetworkCallBack, dwTcpLinkID, roArg as DrawTaskReqArg, roRes as DrawTaskReqRes);
	}
}






// S->C  返回队伍列表
public class PtcB2CAck_FindMapCopyTeam : CProtocol
{
	
	/// <summary>
	/// 0x439 is 1081, matching base(1081).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x439;
	/// <summary>
	/// Entries keep the order in which they were read from the stream.
	/// </summary>
	public List<TeamData>		m_oVecTeamData  = new  List<TeamData>();
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;

	}

	public PtcB2CAck_FindMapCopyTeam() : base(1081)
	{
	}
	public override string GetName()
	{
		return "PtcB2CAck_FindMapCopyTeam";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oVecTeamData.Clear();
	}

	public override CData CreateData()
	{
		return new  PtcB2CAck_FindMapCopyTeam();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The list is the only field, and its encoding is left to the stream.
		stream.Marshal(m_oVecTeamData);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(m_oVecTeamData);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcB2CAck_FindMapCopyTeam" + "{" );
		stream.Marshal( "m_oVecTeamData = " );
		stream.Marshal(m_oVecTeamData);
		stream.Marshal( "}" );
		return sb;
	}
}







// S->C  踢人回复
public class PtcB2CAck_KickOutTeam : CProtocol
{
	
	/// <summary>
	/// 0x443 is 1091, matching base(1091).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x443;
	public ECliRetCode		m_eResult  = ECliRetCode.ECRC_SUCCESS;
	/// <summary>
	/// A 64-bit account id, written and read as ulong.
	/// </summary>
	public ulong		m_qwKickOutAccountID  =0;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;

	}

	public PtcB2CAck_KickOutTeam() : base(1091)
	{
	}
	public override string GetName()
	{
		return "PtcB2CAck_KickOutTeam";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult  = ECliRetCode.ECRC_SUCCESS;
		m_qwKickOutAccountID  =0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcB2CAck_KickOutTeam();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The result comes first and then the account id. UnMarshal reads them in the same order.
		stream.Marshal(m_eResult);
		stream.Marshal(m_qwKickOutAccountID);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		stream.UnMarshal(ref m_qwKickOutAccountID);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcB2CAck_KickOutTeam" + "{" );
		// The result is written by enum name and the account id as a number.
		stream.Marshal( "m_eResult = " ); stream.Marshal( m_eResult.ToString() );
		stream.Marshal( ", m_qwKickOutAccountID = " ); stream.Marshal( m_qwKickOutAccountID );
		stream.Marshal( "}" );
		return sb;
	}
}







// S->C  离开队伍回复
public class PtcB2CAck_LeaveTeam : CProtocol
{
	
	/// <summary>
	/// 0x43d is 1085, which lies between the ids of FindMapCopyTeam (1081) and KickOutTeam (1091).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x43d;
	public ECliRetCode		m_eResult  = ECliRetCode.ECRC_SUCCESS;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;

	}

	public PtcB2CAck_LeaveTeam() : base(1085)
	{
	}
	public override string GetName()
	{
		return "PtcB2CAck_LeaveTeam";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Resets to ECRC_SUCCESS, the same value as the initializer.
		m_eResult  = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcB2CAck_LeaveTeam();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// The single result field is the whole wire body.
		stream.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcB2CAck_LeaveTeam" + "{" );
		stream.Marshal( "m_eResult = " ); stream.Marshal( m_eResult.ToString() );
		stream.Marshal( "}" );
		return sb;
	}
}







// S->C  地图组队副本选择mapcopyid
public class PtcB2CAck_SelectTeamMapCopyMapID : CProtocol
{
	
	/// <summary>
	/// 0x448 is 1096, matching base(1096).
	/// </summary>
	public const uint PROTOCOL_TYPE = 0x448;
	public ECliRetCode		m_eResult  = ECliRetCode.ECRC_SUCCESS;
	/// <summary>
	/// Starts at zero, the same value Clear restores.
	/// </summary>
	public ulong		m_qwErrorAccountID  =0;
	public ushort		m_wQueueCfgID  =0;
	
	public override void Process( INetworkCallBack pNetworkCallBack , UInt32 dwTcpLinkID)
	{
		CCore pCore = ( CCore )pNetworkCallBack;

	}

	public PtcB2CAck_SelectTeamMapCopyMapID() : base(1096)
	{
	}
	public override string GetName()
	{
		return "PtcB2CAck_SelectTeamMapCopyMapID";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult  = ECliRetCode.ECRC_SUCCESS;
		m_qwErrorAccountID  =0;
		m_wQueueCfgID  =0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new  PtcB2CAck_SelectTeamMapCopyMapID();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData t = CreateData();
		os.Marshal(this);
		os.UnMarshal(t);
		return t;
	}
		
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		// Three fields in the order result, account id, queue config id. UnMarshal must match this
		// order.
		stream.Marshal(m_eResult);
		stream.Marshal(m_qwErrorAccountID);
		stream.Marshal(m_wQueueCfgID);
		return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		stream.UnMarshal(ref m_qwErrorAccountID);
		stream.UnMarshal(ref m_wQueueCfgID);
		return os;
	}
		
	public override IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal( "PtcB2CAck_SelectTeamMapCopyMapID" + "{" );
		stream.Marshal( "m_eResult = " ); stream.Marshal( m_eResult.ToString() );
		stream.Marshal( ", m_qwErrorAccountID = " ); stream.Marshal( m_qwErrorAccountID );
		// The queue config id is written last, just before the closing brace.
		stream.Marshal( ", m_wQueueCfgID = " ); stream.Marshal( m_wQueueCfgID );
		stream.Marshal( "}" );
		return sb;
	}
}
