/*
 * Holds an id plus three FloatVector3 values as a serializable record. The nested vectors are
 * created once in the constructor and reset through their own Clear. Marshal, UnMarshal and
 * MarshalString handle the id first and then hand each vector to the stream or builder in turn.
 */
using OBBENOR;

public class TransformInfo : CData
{
    public uint m_dwID;
    public FloatVector3 m_oPosition;
    public FloatVector3 m_oRotation;
    public FloatVector3 m_oScale;

    public TransformInfo()
    {
        m_dwID = 0;
        m_oPosition = new FloatVector3();
        m_oRotation = new FloatVector3();
        m_oScale = new FloatVector3();
    }

    public override void Clear()
    {
        m_dwID = 0;
        m_oPosition.Clear();
        m_oRotation.Clear();
        m_oScale.Clear();
    }

    public override CData CreateData()
    {
        return new TransformInfo();
    }

    /// <summary>
    /// The instance from CreateData has its own newly built vectors, and UnMarshal fills those. The
    /// copy therefore shares no FloatVector3 object with this one.
    /// </summary>
    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_dwID);
        o.Marshal(m_oPosition);
        o.Marshal(m_oRotation);
        o.Marshal(m_oScale);

        return os;
    }
    /// <summary>
    /// Reads the id by ref. Each vector is passed as an object for the stream to fill in place,
    /// which relies on the constructor having already created all three.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwID);
        o.UnMarshal(m_oPosition);
        o.UnMarshal(m_oRotation);
        o.UnMarshal(m_oScale);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("TransformInfo{");
        o.Marshal("m_dwID = ");
        o.Marshal(m_dwID);
        o.Marshal(", m_oPosition = ");
        o.Marshal(m_oPosition);
        o.Marshal(", m_oRotation = ");
        o.Marshal(m_oRotation);
        o.Marshal(", m_oScale = ");
        o.Marshal(m_oScale);
        o.Marshal("}");
        return sb;
    }
}
