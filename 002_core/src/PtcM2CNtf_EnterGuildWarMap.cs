/*
 * Carries a single result code and, when processed, reports any non-success code to the core
 * message dispatcher. The code travels as the only field through Marshal and UnMarshal. Clone
 * reuses that same write-then-read path to copy an instance, and Clear restores the success value
 * the constructor sets.
 */
using OBBENOR;
using GameCore;
public class PtcM2CNtf_EnterGuildWarMap : CProtocol
    
{
    public ECliRetCode m_eResult;
    public PtcM2CNtf_EnterGuildWarMap():
        base(PROTOCOL_TYPE)
    {
        // Starts as success, so an instance that is never unmarshalled takes no error branch in
        // Process.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override string GetName()
    {
        return "PtcM2CNtf_EnterGuildWarMap";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public const uint PROTOCOL_TYPE = 988;   
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The explicit cast throws InvalidCastException if the callback object is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
        // Only a failure code leads to any action; with a success code the method ends without
        // further work.
        if (m_eResult != ECliRetCode.ECRC_SUCCESS)
        {
            // The code is posted together with an empty string as the message's second argument.
            PrintErrCodeMessage msg = new PrintErrCodeMessage(m_eResult, "");
            CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
            return;
        }
   } 
   


    public override void Clear()
    {
        // Matches the constructor's default, so a reused instance behaves like a freshly built
        // one.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData Clone()
    {
        // Copies by writing this instance into a new stream and reading it back into a fresh
        // instance, so only fields that Marshal and UnMarshal handle reach the copy.
        COctetsStream oc = new COctetsStream();
        CData res = this.CreateData();
        oc.Marshal(this);
        oc.UnMarshal(res);
        return res;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_EnterGuildWarMap();
    }
	public override IOctetsStream Marshal(IOctetsStream os)
    {

        COctetsStream ocos  = (COctetsStream)os;
        // UnMarshal must read fields in this same order; here the stream holds only m_eResult.
        ocos.Marshal(m_eResult);
         return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {

        COctetsStream ocos  = (COctetsStream)os;
        ocos.UnMarshal(ref m_eResult);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cssb = (CStringBuilder)sb;

        // For the default value the output is PtcM2CNtf_EnterGuildWarMap{m_eResult =
        // ECRC_SUCCESS}.
        cssb.Marshal("PtcM2CNtf_EnterGuildWarMap{");
        cssb.Marshal("m_eResult = ");
        cssb.Marshal(m_eResult.ToString());
        cssb.Marshal(@"}");
        return sb;
    }
}
