/// <summary>
/// Argument of RpcC2MReq_AddGuildWarRewardAmount: the account whose guild war reward amount is raised.
/// </summary>
public class AddGuildWarRewardAmountArg : OBBENOR.CData
{
    /// <summary>
    /// Zero is both the constructor default and the value Clear restores.
    /// </summary>
    public ulong m_qwAccountID;

    public AddGuildWarRewardAmountArg()
    { 
        m_qwAccountID = 0;
    }

    public override void Clear() 
    { 
        m_qwAccountID = 0;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new AddGuildWarRewardAmountArg();
    }

    /// <summary>
    /// Copies by marshaling this object into a new stream and reading it back into a fresh instance
    /// from CreateData, so the copy is only correct while Marshal and UnMarshal stay symmetric.
    /// </summary>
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

        os.Marshal(m_qwAccountID);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        // Read by ref straight into the field. The whole wire form is this one ulong, matching the
        // single write in Marshal.
        os.UnMarshal(ref m_qwAccountID);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("AddGuildWarRewardAmountArg{");
        sb.Marshal("m_qwAccountID = ");      sb.Marshal(m_qwAccountID);
        sb.Marshal("}");
        return isb;
    }
}
