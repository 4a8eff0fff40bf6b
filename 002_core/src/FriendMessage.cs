/*
 * Defines the friend-feature messages. The four field-less Get...Arg requests list friends,
 * applicants, blocked and recommended accounts, and each matching response carries a list of
 * ClientFriendNode entries. There is also a stranger request holding one account name, a reply
 * holding a target ID and an accept flag, and a result-code message. Every class follows one
 * pattern: the constructor and Clear set the same defaults, Marshal writes fields to a
 * COctetsStream in declaration order, and UnMarshal reads them back in that same order. Clone
 * copies by marshaling into a fresh stream and unmarshaling into a new instance from CreateData.
 * MarshalString emits a Name{field = value, ...} text form.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Two values, a target ID and an accept flag; a new or cleared instance holds target 0, not
/// accepted.
/// </summary>
public class AnswerFightArg : CData
{
    public UInt64 m_qwTargetID; //  目标ID 
    public bool m_bAccept;  //  是否同意 

    public AnswerFightArg()
    {
        m_qwTargetID = 0;
        m_bAccept = false;
    }

    public override void Clear()
    {
        m_qwTargetID = 0;
        m_bAccept = false;
    }

    public override CData CreateData()
    {
        return new AnswerFightArg();
    }

    /// <summary>
    /// Copies by round trip: this object is written to a new stream, then read into the blank
    /// instance CreateData returns. The copy therefore holds only what Marshal writes, and a field
    /// left out of Marshal and UnMarshal would come back at its default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    /// <summary>
    /// The stream carries no field names, so the layout is just the ID followed by the flag;
    /// UnMarshal must read them in exactly this order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_qwTargetID);

        o.Marshal(m_bAccept);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        // ref lets the stream overwrite each field in place; reading the flag first would assign
        // the ID's data to the flag and misplace both values.
        o.UnMarshal(ref m_qwTargetID);

        o.UnMarshal(ref m_bAccept);

        return os;
    }

    /// <summary>
    /// Builds AnswerFightArg{m_qwTargetID = &lt;id&gt;, m_bAccept = &lt;flag&gt;} piece by piece
    /// into the given builder and returns the same builder for chaining.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("AnswerFightArg{");

        o.Marshal("m_qwTargetID = ");

        o.Marshal(m_qwTargetID);

        o.Marshal(", m_bAccept = ");

        o.Marshal(m_bAccept);

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Single result code that defaults to ECRC_SUCCESS, so a new or cleared response reads as success
/// until the code is set.
/// </summary>
public class AnswerFightRes : CData
{
    public ECliRetCode m_eResult;   //  结果

    public AnswerFightRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new AnswerFightRes();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_eResult);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_eResult);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("AnswerFightRes{");

        o.Marshal("m_eResult = ");

        // Enum ToString gives the member name, so the text shows a name such as ECRC_SUCCESS
        // rather than a number.
        o.Marshal(m_eResult.ToString());

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Per-account entry used by all four list responses in this file; both strings start as empty
/// rather than null, so Marshal always has a string to write.
/// </summary>
public class ClientFriendNode : CData
{
    public UInt64 m_qwAccountID;	//  	好友账号ID
    public string m_strName;	//  	好友账号名
    public UInt32 m_dwIconID;	//  	头像ID
    public UInt16 m_wLevel;	//  	等级
    public byte m_btVipLevel;	//  	VIP等级
    public UInt32 m_dwFightingGrade;	//  	战力评分
    public string m_strGuildName;	//  	公会名
    public bool m_bOnline;	//  	是否在线
    public UInt32 m_dwLogoutTime;	//  	离线时间
    public UInt32 m_dwHeadFrameID;  //头像框ID

    /// <summary>
    /// Every field starts at zero, empty or false, the same values Clear restores, so a reused node
    /// matches a freshly built one.
    /// </summary>
    public ClientFriendNode()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_dwIconID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
        m_strGuildName = "";
        m_bOnline = false;
        m_dwLogoutTime = 0;
        m_dwHeadFrameID = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_dwIconID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
        m_strGuildName = "";
        m_bOnline = false;
        m_dwLogoutTime = 0;
        m_dwHeadFrameID = 0;
    }

    public override CData CreateData()
    {
        return new ClientFriendNode();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    /// <summary>
    /// Writes ten values in declaration order, and UnMarshal mirrors it line for line. A new field
    /// must go at the same position in both, and into Clear and the constructor, or Clone and
    /// decoding will misalign.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_qwAccountID);

        o.Marshal(m_strName);

        o.Marshal(m_dwIconID);

        o.Marshal(m_wLevel);

        o.Marshal(m_btVipLevel);

        o.Marshal(m_dwFightingGrade);

        o.Marshal(m_strGuildName);

        o.Marshal(m_bOnline);

        o.Marshal(m_dwLogoutTime);
        // The frame ID comes after the logout time in both Marshal and UnMarshal; keeping it last
        // in each is what keeps the two in step.
        o.Marshal(m_dwHeadFrameID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_qwAccountID);

        o.UnMarshal(ref m_strName);

        o.UnMarshal(ref m_dwIconID);

        o.UnMarshal(ref m_wLevel);

        o.UnMarshal(ref m_btVipLevel);

        o.UnMarshal(ref m_dwFightingGrade);

        o.UnMarshal(ref m_strGuildName);

        o.UnMarshal(ref m_bOnline);

        o.UnMarshal(ref m_dwLogoutTime);
        o.UnMarshal(ref m_dwHeadFrameID);

        return os;
    }

    /// <summary>
    /// Produces text such as ClientFriendNode{m_qwAccountID = ..., m_strName = ..., ...}; it only
    /// describes the object and plays no part in the stream format.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("ClientFriendNode{");

        o.Marshal("m_qwAccountID = ");

        o.Marshal(m_qwAccountID);

        o.Marshal(", m_strName = ");

        o.Marshal(m_strName);

        o.Marshal(", m_dwIconID = ");

        o.Marshal(m_dwIconID);

        o.Marshal(", m_wLevel = ");

        o.Marshal(m_wLevel);

        o.Marshal(", m_btVipLevel = ");

        o.Marshal(m_btVipLevel);

        o.Marshal(", m_dwFightingGrade = ");

        o.Marshal(m_dwFightingGrade);

        o.Marshal(", m_strGuildName = ");

        o.Marshal(m_strGuildName);

        o.Marshal(", m_bOnline = ");

        o.Marshal(m_bOnline);

        o.Marshal(", m_dwLogoutTime = ");

        o.Marshal(m_dwLogoutTime);
        o.Marshal(", m_dwHeadFrameID = ");

        o.Marshal(m_dwHeadFrameID);
        
        o.Marshal("}");

        return sb;
    }
}

/// <summary>
/// Like ClientFriendNode but without online state or logout time, and with the guild name placed
/// before the fighting grade; because the layouts differ, data written by one class cannot be read
/// as the other.
/// </summary>
public class ClientStranger : CData
{
    public UInt64 m_qwAccountID;	//  	账号ID
    public string m_strAccountName;	//  	账号名
    public UInt32 m_dwHeadImageID;	//  	头像ID
    public UInt16 m_wLevel;	//  	账号等级
    public byte m_btVipLevel;	//  	VIP等级
    public string m_strGuildName;	//  	公会名
    public uint m_dwFightingGrade;	//  	战力等级
    public uint m_dwHeadFrameID;	//  	头像框ID

    public ClientStranger()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_strGuildName = "";
        m_dwFightingGrade = 0;
        m_dwHeadFrameID = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_strGuildName = "";
        m_dwFightingGrade = 0;
        m_dwHeadFrameID = 0;
    }

    public override CData CreateData()
    {
        return new ClientStranger();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    /// <summary>
    /// The sequence is ID, name, head image, level, VIP level, guild name, fighting grade, frame,
    /// and UnMarshal below reads the same sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_qwAccountID);

        o.Marshal(m_strAccountName);

        o.Marshal(m_dwHeadImageID);

        o.Marshal(m_wLevel);

        o.Marshal(m_btVipLevel);

        o.Marshal(m_strGuildName);

        o.Marshal(m_dwFightingGrade);

        o.Marshal(m_dwHeadFrameID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_qwAccountID);

        o.UnMarshal(ref m_strAccountName);

        o.UnMarshal(ref m_dwHeadImageID);

        o.UnMarshal(ref m_wLevel);

        o.UnMarshal(ref m_btVipLevel);

        o.UnMarshal(ref m_strGuildName);

        o.UnMarshal(ref m_dwFightingGrade);

        o.UnMarshal(ref m_dwHeadFrameID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("ClientStranger{");

        o.Marshal("m_qwAccountID = ");

        o.Marshal(m_qwAccountID);

        o.Marshal(", m_strAccountName = ");

        o.Marshal(m_strAccountName);

        o.Marshal(", m_dwHeadImageID = ");

        o.Marshal(m_dwHeadImageID);

        o.Marshal(", m_wLevel = ");

        o.Marshal(m_wLevel);

        o.Marshal(", m_btVipLevel = ");

        o.Marshal(m_btVipLevel);

        o.Marshal(", m_strGuildName = ");

        o.Marshal(m_strGuildName);

        o.Marshal(", m_dwFightingGrade = ");

        o.Marshal(m_dwFightingGrade);
        o.Marshal(", m_dwHeadFrameID = ");

        o.Marshal(m_dwHeadFrameID);
        
        o.Marshal("}");

        return sb;
    }
}

/// <summary>
/// Has no fields: Marshal and UnMarshal only cast the stream and return it, so the body is empty
/// and Clone yields just a new blank instance. The cast still throws InvalidCastException if the
/// stream is not a COctetsStream.
/// </summary>
public class GetAppliersArg : CData
{
    public GetAppliersArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetAppliersArg();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        // With no fields the text is just GetAppliersArg{}.
        o.Marshal("GetAppliersArg{");
        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// The list is created once in the constructor and never reassigned. UnMarshal passes it without
/// ref, so the stream cannot replace it, and decoded entries go into this same list object.
/// </summary>
public class GetAppliersRes : CData
{
    public List<ClientFriendNode> m_oApplierList;   //     申请加好友列表

    public GetAppliersRes()
    {
        m_oApplierList = new List<ClientFriendNode>();
    }

    /// <summary>
    /// Empties the list in place rather than reallocating, so outside references keep pointing at
    /// the live list.
    /// </summary>
    public override void Clear()
    {
        m_oApplierList.Clear();
    }

    public override CData CreateData()
    {
        return new GetAppliersRes();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oApplierList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oApplierList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetAppliersRes{");

        o.Marshal("m_oApplierList = ");
        o.Marshal(m_oApplierList);

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Same empty-body shape as GetAppliersArg; only the type and its MarshalString label differ.
/// </summary>
public class GetBlackAccountsArg : CData
{
    public GetBlackAccountsArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetBlackAccountsArg();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetBlackAccountsArg{");
        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Uses the same list handling as GetAppliersRes. Entries are full ClientFriendNode records,
/// whereas AccountFriendDBData keeps blocked accounts as bare IDs.
/// </summary>
public class GetBlackAccountsRes : CData
{
    public List<ClientFriendNode> m_oBlackAccountList;	 	//  	黑名单列表

    public GetBlackAccountsRes()
    {
        m_oBlackAccountList = new List<ClientFriendNode>();
    }

    public override void Clear()
    {
        m_oBlackAccountList.Clear();
    }

    public override CData CreateData()
    {
        return new GetBlackAccountsRes();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oBlackAccountList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oBlackAccountList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetBlackAccountsRes{");

        o.Marshal("m_oBlackAccountList = ");
        o.Marshal(m_oBlackAccountList);

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Empty request body, like the other Get...Arg classes in this file.
/// </summary>
public class GetFriendsArg : CData
{
    public GetFriendsArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetFriendsArg();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetFriendsArg{");
        o.Marshal("}");

        return sb;
    }
}
public class GetFriendsRes : CData
{
    public List<ClientFriendNode> m_oFriendList;   //  好友列表

    public GetFriendsRes()
    {
        m_oFriendList = new List<ClientFriendNode>();
    }

    public override void Clear()
    {
        m_oFriendList.Clear();
    }

    public override CData CreateData()
    {
        return new GetFriendsRes();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oFriendList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        // Each entry is decoded as a ClientFriendNode, so the element layout follows that class's
        // ten-field order.
        o.UnMarshal(m_oFriendList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetFriendsRes{");

        o.Marshal("m_oFriendList = ");
        o.Marshal(m_oFriendList);

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Empty request body; its stream form and Clone behave exactly like those of GetAppliersArg.
/// </summary>
public class GetRecommandFriendsArg : CData
{
    public GetRecommandFriendsArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetRecommandFriendsArg();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetRecommandFriendsArg{");
        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Carries recommended entries with the same list lifecycle as GetAppliersRes: created once,
/// cleared in place, and filled by UnMarshal.
/// </summary>
public class GetRecommandFriendsRes : CData
{
    public List<ClientFriendNode> m_oRecommandFriendsList;   //  推荐好友列表

    public GetRecommandFriendsRes()
    {
        m_oRecommandFriendsList = new List<ClientFriendNode>();
    }

    public override void Clear()
    {
        m_oRecommandFriendsList.Clear();
    }

    public override CData CreateData()
    {
        return new GetRecommandFriendsRes();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        // Each recommended entry is written with ClientFriendNode's field order, so readers must
        // decode it with that class.
        o.Marshal(m_oRecommandFriendsList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oRecommandFriendsList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetRecommandFriendsRes{");

        o.Marshal("m_oRecommandFriendsList = ");
        o.Marshal(m_oRecommandFriendsList);

        o.Marshal("}");

        return sb;
    }
}
/// <summary>
/// Unlike the other Get...Arg classes, carries a payload: one account name string, empty by default
/// and after Clear.
/// </summary>
public class GetStrangerListArg : CData
{
    public string m_strAccountName;	 	//  	账号名 

    public GetStrangerListArg()
    {
        m_strAccountName = "";
    }

    public override void Clear()
    {
        m_strAccountName = "";
    }

    public override CData CreateData()
    {
        return new GetStrangerListArg();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_strAccountName);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_strAccountName);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("GetStrangerListArg{");

        o.Marshal("m_strAccountName = ");

        o.Marshal(m_strAccountName);

        o.Marshal("}");

        return sb;
    }
}
