/*
 * Delivers a list of main-character card table IDs and installs it as m_oVecPK3V3HeroID in the
 * account's main data. The list is allocated once in the constructor, filled in place by UnMarshal
 * and emptied in place by Clear. Process then hands it over by reference.
 */
using System.Collections.Generic;


using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//服务器通知英雄
public class PtcM2CAck_SetPK3V3HeroID : CProtocol
{
	public const uint PROTOCOL_TYPE = 899;
	//主角卡牌表ID
	public List<uint> m_oVecPK3V3HeroID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
		// This assigns the message's own List object, not a copy, so the account and this instance
		// share one list afterward.
		pCore.Account.AccountInfo.m_oAccountMainData.m_oVecPK3V3HeroID=m_oVecPK3V3HeroID;
	}

	public PtcM2CAck_SetPK3V3HeroID() : base(PROTOCOL_TYPE)
	{
		m_oVecPK3V3HeroID = new List<uint>();
	}
	
	public override string GetName()
	{
		return "PtcM2CAck_SetPK3V3HeroID";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_oVecPK3V3HeroID.Clear();
	}

	public override CData CreateData()
	{
		return new PtcM2CAck_SetPK3V3HeroID();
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

		cos.Marshal(m_oVecPK3V3HeroID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// The list is passed without ref, so the stream can only fill the instance allocated in
		// the constructor and cannot swap in a new one.
		cos.UnMarshal(m_oVecPK3V3HeroID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CAck_SetPK3V3HeroID{");
		sb.Marshal("m_oVecPK3V3HeroID = "); xos.Marshal(m_oVecPK3V3HeroID); 
		sb.Marshal("}");
		return sb;
	}

}
