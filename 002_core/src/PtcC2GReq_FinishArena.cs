/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */


public class PtcC2GReq_FinishArena : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 478;

    public bool m_bResult; //战斗结果

    public PtcC2GReq_FinishArena() : base(478) 
    { 
        m_bResult = false;
    }

    public override string GetName() 
    { 
        return "PtcC2GReq_FinishArena";
    }

    public override ushort GetProfileLevel() 
    { 
        return 0;
    }

    public override void Clear() 
    { 
        m_bResult = false;
    }

    public override bool IsCanCache() 
    { 
        return true;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new PtcC2GReq_FinishArena();
    }

    public override OBBENOR.CData Clone() 
    { 
        COctetsStream os = new COctetsStream();

        OBBENOR.CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);

        return data;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream ios) 
    { 
        COctetsStream os = (COctetsStream)ios;

        os.Marshal(m_bResult);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_bResult);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("PtcC2GReq_FinishArena{");
        sb.Marshal("m_bResult = ");      sb.Marshal(m_bResult);
        sb.Marshal("}");
        return isb;
    }
} 
