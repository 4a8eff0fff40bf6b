/*
 * Receives the ladder hero card table IDs and stores them as m_oVecTianTiHeroID in the account's
 * main data. The list is created in the constructor, and UnMarshal, Clear and MarshalString all
 * work on that same instance. Process gives the account a reference to it rather than copying the
 * items.
 */
using System.Collections.Generic;


using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//服务器通知英雄
public class PtcM2CAck_SetTianTiHeroID : CProtocol
{
	public const uint PROTOCOL_TYPE = 620;
	//主角卡牌表ID
	public List<uint> m_oVecTianTiHeroID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
		// After this line the account's field and the message's field point at one List, so any
		// later change to either is seen by both.
		pCore.Account.AccountInfo.m_oAccountMainData.m_oVecTianTiHeroID=m_oVecTianTiHeroID;
	}

	public PtcM2CAck_SetTianTiHeroID() : base(PROTOCOL_TYPE)
	{
		m_oVecTianTiHeroID = new List<uint>();
	}
	
	public override string GetName()
	{
		return "PtcM2CAck_SetTianTiHeroID";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_oVecTianTiHeroID.Clear();
	}

	public override CData CreateData()
	{
		return new PtcM2CAck_SetTianTiHeroID();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pClone = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(pClone);
		return pClone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		cos.Marshal(m_oVecTianTiHeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// The call is made without ref, so the constructor's allocation must already exist for the
		// stream to fill it.
		cos.UnMarshal(m_oVecTianTiHeroID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CAck_SetTianTiHeroID{");
		sb.Marshal("m_oVecTianTiHeroID = "); xos.Marshal(m_oVecTianTiHeroID); 
		sb.Marshal("}");
		return sb;
	}

}
