/*
 * A CProtocol message whose only payload is the UInt16 m_wBoxID. The constructor hands
 * PROTOCOL_TYPE to the base class, and Marshal and UnMarshal move just that one value. Clone
 * writes this object into a temporary stream and reads it back into a new instance.
 */
using System;
using OBBENOR;
public class PtcC2GReq_DrawBoxPrize : CProtocol
{
    public PtcC2GReq_DrawBoxPrize( ) : 
        base(PROTOCOL_TYPE)
    {
        m_wBoxID = 0;
    }
    /// <summary>
    /// Passed to the base constructor, so every instance reports this value to CProtocol.
    /// </summary>
    public const System.UInt32 PROTOCOL_TYPE = 530;
    public override string GetName()
    {
        return "PtcC2GReq_DrawBoxPrize";
    }
    /// <summary>
    /// Returns a fixed 0, and IsCanCache below returns a fixed true; neither depends on m_wBoxID.
    /// </summary>
    public override UInt16 GetProfileLevel()
    {
        return 0 ;
    }
    public override  void  Clear()
    {
        m_wBoxID = 0;
    }
    public override  bool  IsCanCache()
    {
        return true ;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_DrawBoxPrize();
    }
    public override CData Clone()
    {
        IOctetsStream tmpStream = new COctetsStream();
        CData newData = CreateData();
        tmpStream .Marshal(this);
        tmpStream .UnMarshal(newData);
        return newData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os .Marshal(((System.UInt16)m_wBoxID) );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        {
            // Seeds temp with the current value and passes it by ref so the stream can overwrite
            // it; a cast expression is not a variable and cannot be passed by ref.
            System.UInt16 temp = ((System.UInt16)m_wBoxID);
            os .UnMarshal(ref temp );
            m_wBoxID = ((System.UInt16)temp );
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb .Marshal("PtcC2GReq_DrawBoxPrize{");
        sb .Marshal("m_wBoxID = ");
        sb .Marshal(((System.UInt16)m_wBoxID) );
        sb .Marshal("}");
        return sb;
    }
    public System.UInt16 m_wBoxID = 0;
}
