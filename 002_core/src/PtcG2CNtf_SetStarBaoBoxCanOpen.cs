/*
 * Marks a single star box as openable in the campaign's box data. The box is addressed by three
 * ushorts: chapter, difficulty and index. The new state written is ESBBS_CAN_OPEN.
 */
using OBBENOR;

public class PtcG2CNtf_SetStarBaoBoxCanOpen : CProtocol
{
	public PtcG2CNtf_SetStarBaoBoxCanOpen() : base(484u)
	{
		this.m_wChapterID = 0;
		this.m_wDifficult = 0;
		this.m_wIndex = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The box list is fetched fresh on each call, so the write goes to whatever list the
		// campaign holds at that moment for this chapter and difficulty.
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// Boxes are looked up by chapter and difficulty, then picked by index within that list.
		System.Collections.Generic.List<StarBaoBoxInfo> starBaoBoxInfo = ccore.GetCampaign().GetStarBaoBoxInfo(this.m_wChapterID, this.m_wDifficult);
		// No bounds check: an index past the list end, or a null list, throws here. Only this
		// box's state is changed.
		starBaoBoxInfo[(int)this.m_wIndex].m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_OPEN;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SetStarBaoBoxCanOpen";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// All three fields reset to 0, matching the constructor, so a cleared instance addresses
		// index 0 of chapter 0 at difficulty 0.
		this.m_wChapterID = 0;
		this.m_wDifficult = 0;
		this.m_wIndex = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SetStarBaoBoxCanOpen();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The wire order is chapter, difficulty, index, and UnMarshal reads in the same order;
		// swapping any two would select the wrong list or box.
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_wChapterID);
		((IOctetsStream)coctetsStream).Marshal(this.m_wDifficult);
		((IOctetsStream)coctetsStream).Marshal(this.m_wIndex);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_wChapterID);
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_wDifficult);
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_wIndex);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // For chapter 1, difficulty 2 and index 0, the text lists m_wChapterID, m_wDifficult and
		 // m_wIndex with those values, separated by commas, between
		 // PtcG2CNtf_SetStarBaoBoxCanOpen{ and }.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_SetStarBaoBoxCanOpen{");
		((IStringBuilder)stringBuilder).Marshal("m_wChapterID = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_wChapterID);
		((IStringBuilder)stringBuilder).Marshal(", m_wDifficult = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_wDifficult);
		((IStringBuilder)stringBuilder).Marshal(", m_wIndex = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_wIndex);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 484u;

	public ushort m_wChapterID;

	public ushort m_wDifficult;

	public ushort m_wIndex;
}
