/*
 * Holds a list of unsigned integers sent from the server, and moves it through the octets stream
 * as its only field. Clone copies the list by marshaling into a scratch stream and unmarshaling
 * into a new instance. The copy's list is the one that instance's constructor created, so it is a
 * separate object from this one's list.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     服务器返回
/// </summary>
public class PtcG2CAck_SendTest : CProtocol
{
    public const uint PROTOCOL_TYPE = 929;

    public List<uint> m_otest;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_SendTest()
        : base(PROTOCOL_TYPE)
    {
        // The constructor allocates the list and does not call Clear; a new list is already empty,
        // and Clear would fail if the list were still null.
        m_otest = new List<uint>();
    }

    public override string GetName()
    {
        return "PtcG2CAck_SendTest";
    }

    public override void Clear()
    {
        m_otest.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_SendTest();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        CData clone = CreateData();

        copyOs.Marshal(this);

        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_otest);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(m_otest);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CAck_SendTest{");
        _sb_.Marshal("m_otest = ");
        // Produces text of the form PtcG2CAck_SendTest{m_otest = ...}, with the list's contents
        // rendered by the string builder.
        _sb_.Marshal(m_otest);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
