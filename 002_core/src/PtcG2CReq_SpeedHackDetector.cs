/*
 * On request from the server, the client waits for the given duration and then sends back an ack
 * that echoes the start value it received. Process builds a delayed process, stores m_qwStart in
 * its Tag and attaches it to the core's process manager. When that process reports success, the
 * handler reads the Tag back and sends PtcC2GAck_SpeedHackDetector.
 */
using System;
/// <summary>
/// 协议ID:712
/// </summary>
using core.process;
using GameCore;

public class PtcG2CReq_SpeedHackDetector : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 712;

    public ulong m_qwStart;
    public uint m_dwDuration;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // 延时一下，再返回数据
        DelayProcess process = new DelayProcess((int)m_dwDuration, (int)m_dwDuration, 0, 1.0f);
        // The start value rides on the process Tag, so the handler takes it from the sender and
        // the reply carries exactly the value that arrived.
        process.Tag = m_qwStart;
        process.OnStateChanged += delegate(System.Object sender, ProcessStateChangedEventArgs e)
        {
            // Only the Succeeded state sends the ack; any other state change passes through the
            // handler with no reply.
            if (e.NewState == ProcessState.Succeeded)
            {
                DelayProcess p = sender as DelayProcess;
                // Tag holds an object, so the ulong stored above is unboxed here, and the cast
                // must name the same ulong type that was stored.
                ulong start = (ulong)p.Tag;

                PtcC2GAck_SpeedHackDetector ack = new PtcC2GAck_SpeedHackDetector();
                ack.m_qwStart = start;
                pCore.SendProtocol(ack, false);
            }
        };
        // Process itself sends nothing; the ack goes out only once the manager has run the
        // attached process to success.
        pCore.ProcessManager.Attach(process);
    }

    public PtcG2CReq_SpeedHackDetector() : base(PROTOCOL_TYPE)
    {
        m_qwStart = 0;
        m_dwDuration = 0;
    }

    public override string GetName()
    {
        return "PtcG2CReq_SpeedHackDetector";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
        m_qwStart = 0;
        m_dwDuration = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CReq_SpeedHackDetector();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The wire order is the 64-bit start value, then the 32-bit duration, matching UnMarshal.
        ostream.Marshal(m_qwStart);
        ostream.Marshal(m_dwDuration);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_qwStart);
        ostream.UnMarshal(ref this.m_dwDuration);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcG2CReq_SpeedHackDetector{");

        strBuild.Marshal("m_qwStart = ");
        strBuild.Marshal(m_qwStart);
        strBuild.Marshal(", m_dwDuration = ");
        strBuild.Marshal(m_dwDuration);

        strBuild.Marshal("}");

        return sb;
    }
}
