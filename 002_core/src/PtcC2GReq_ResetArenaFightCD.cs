/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */


public class PtcC2GReq_ResetArenaFightCD : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 306;

    public PtcC2GReq_ResetArenaFightCD() : base(306) 
    { 
    }

    public override string GetName() 
    { 
        return "PtcC2GReq_ResetArenaFightCD";
    }

    public override ushort GetProfileLevel() 
    { 
        return 0;
    }

    public override void Clear() 
    { 
    }

    public override bool IsCanCache() 
    { 
        return true;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new PtcC2GReq_ResetArenaFightCD();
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

        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("PtcC2GReq_ResetArenaFightCD{");
        sb.Marshal("}");
        return isb;
    }
} 
