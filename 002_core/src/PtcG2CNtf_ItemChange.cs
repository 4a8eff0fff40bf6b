/********************************************************************
purpose:  物品变更
*********************************************************************/

using System.Collections.Generic;
using OBBENOR;

using core;
using GameCore;

/// <summary>
/// Notification carrying item additions and deletions. Process hands the whole message to CCore and
/// then signals the notice processor. The serialization methods below keep the four containers in
/// one fixed order.
/// </summary>
public class PtcG2CNtf_ItemChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 158;

    // 变更内容
    public List<ItemChangeInfo> m_oItemAdd;
    /// <summary>
    /// Maps a uint key to a list of uint values; SortedDictionary enumerates its keys in ascending
    /// order. The same holds for m_oGuidDel.
    /// </summary>
    public SortedDictionary<uint, List<uint>> m_oGuidAdd;
    public List<ItemChangeInfo> m_oItemDel;
    public SortedDictionary<uint, List<uint>> m_oGuidDel;

    // Ntf消息处理
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be a CCore; any other implementation makes this cast throw
        // InvalidCastException.
        CCore oCore = (CCore)pNetworkCallBack;
        // The bag is updated before the notice processor is told, so the two handlers always run
        // in that order.
        oCore.OnItemBagChange(this);            
        oCore.NoticeProcessor.OnItemChange();
    }
        
    public PtcG2CNtf_ItemChange() : base(PROTOCOL_TYPE)
    {
        // All four containers are created here so Marshal, UnMarshal and Clear never meet a null
        // field.
        m_oItemAdd = new List<ItemChangeInfo>();
        m_oGuidAdd = new SortedDictionary<uint, List<uint>>();
        m_oItemDel = new List<ItemChangeInfo>();
        m_oGuidDel = new SortedDictionary<uint, List<uint>>();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_ItemChange";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
        // Empties the containers in place instead of replacing them, so the same instances can be
        // reused.
        m_oItemAdd.Clear();
        m_oGuidAdd.Clear();
        m_oItemDel.Clear();
        m_oGuidDel.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_ItemChange();
    }

    public override CData Clone()
    {
        // Copies by writing this message into a scratch stream and reading it back into a fresh
        // instance from CreateData. The clone therefore gets its own containers.
        IOctetsStream oTmp = new COctetsStream();
        CData oClone = CreateData();

        oTmp.Marshal(this);
        oTmp.UnMarshal(oClone);
        return oClone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Field order here must match UnMarshal exactly: item adds, GUID adds, item deletes, GUID
        // deletes.
        oos.Marshal(m_oItemAdd);
        oos.Marshal(m_oGuidAdd);
        oos.Marshal(m_oItemDel);
        oos.Marshal(m_oGuidDel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(m_oItemAdd);
        oos.UnMarshal(m_oGuidAdd);
        oos.UnMarshal(m_oItemDel);
        oos.UnMarshal(m_oGuidDel);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        // Produces text such as PtcG2CNtf_ItemChange{m_oItemAdd = ..., m_oGuidAdd = ..., ...}. sb
        // and oos are the same builder; the collections are written through the CStringBuilder
        // view.
        sb.Marshal("PtcG2CNtf_ItemChange{");
        sb.Marshal("m_oItemAdd = "); oos.Marshal(m_oItemAdd);
        sb.Marshal(", m_oGuidAdd = "); oos.Marshal(m_oGuidAdd);
        sb.Marshal(", m_oItemDel = "); oos.Marshal(m_oItemDel);
        sb.Marshal(", m_oGuidDel = "); oos.Marshal(m_oGuidDel);
        sb.Marshal("}");
        return sb;
    }
}
