/*
 * Tells the client to start an afraid movement for one unit, between a current and a target
 * position. UnMarshal reads the unit id, the current position and the target position, in that
 * order. Process looks the unit up in the current scene and calls StartAfraidByPoint on its AI
 * manager, with both positions flattened to 2D points. With no scene, no matching unit, or no AI
 * manager, the packet is dropped without any effect.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CNtf_StartAfraid : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 783;

    /// <summary>
    /// The key passed to Scene.GetUnit; it is zero after construction or Clear.
    /// </summary>
    public uint m_dwUnitID;
    public PositionInfo m_oCurPos;
    public PositionInfo m_oTargetPos;

    // Method
    public PtcG2CNtf_StartAfraid() : base(783)
    {
        this.m_dwUnitID = 0;
        this.m_oCurPos = new PositionInfo();
        this.m_oTargetPos = new PositionInfo();
        return;
    }

    public override void Clear()
    {
        this.m_dwUnitID = 0;
        this.m_oCurPos.Clear();
        this.m_oTargetPos.Clear();
        return;
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData clone = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(clone);
        return clone;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_StartAfraid();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_StartAfraid";
    }

    public override ushort GetProfileLevel()
    {
        // Returns 3, the same fixed level as the debug position notice.
        return 3;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_dwUnitID);
        stream.Marshal(this.m_oCurPos);
        stream.Marshal(this.m_oTargetPos);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CNtf_StartAfraid{");
        builder.Marshal("m_dwUnitID = ");
        builder.Marshal(this.m_dwUnitID);
        builder.Marshal(", m_oCurPos = ");
        builder.Marshal(this.m_oCurPos);
        builder.Marshal(", m_oTargetPos = ");
        builder.Marshal(this.m_oTargetPos);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // Checked first because Scene is dereferenced for GetUnit on the next step.
        if (core.Scene == null)
        {
            return;
        }

        CUnit unit = core.Scene.GetUnit(this.m_dwUnitID);
        // An id the scene does not hold yields null, so processing ends here instead of throwing.
        // UnitAiMgr is checked too, because StartAfraidByPoint is called on it.
        if (unit == null || unit.UnitAiMgr == null)
        {
            return;
        }

        // Argument order matters: the current position goes first and the target second, the same
        // order the two positions have on the wire.
        unit.UnitAiMgr.StartAfraidByPoint(CGeometry2D.FloatV3ToPoint2(this.m_oCurPos.m_oPos), CGeometry2D.FloatV3ToPoint2(this.m_oTargetPos.m_oPos));
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(ref this.m_dwUnitID);
        stream.UnMarshal(this.m_oCurPos);
        stream.UnMarshal(this.m_oTargetPos);
        return os;
    }
}
