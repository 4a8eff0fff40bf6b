/*
 * Test reply whose handler counts receipts in a static counter, writes the received list size to
 * the console, sends a test request sized to that list back through the core, and closes the core
 * on every thousandth receipt.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// 返回协议
public class PtcR2CAck_Test : CProtocol
{
    public const uint PROTOCOL_TYPE = 1089U; // 协议类型

    public List<uint> m_oData;
    /// <summary>
    /// Static, so every instance shares it, and Clear never resets it.
    /// </summary>
    public static int count = 0;
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        count++;
        Console.Write("PtcR2CAck_Test, Count:{0}\n", m_oData.Count);

		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        pCore.SendTest(m_oData.Count);
        // Example: the 999th call only sends; the 1000th and 2000th also close the core, after
        // their test send has already gone out.
        if(count % 1000 == 0)
        {
            pCore.Close();
        }
    }
	public PtcR2CAck_Test()
		: base(1089)
	{
		m_oData = new List<uint>( );
	}

	public override string GetName()
	{
		return "PtcR2CAck_Test";
	}

	public override ushort GetProfileLevel()
	{
		// Returns 3, where the other protocols shown return 0.
		return (ushort)(3);
	}

	public override void Clear()
	{
		m_oData.Clear();
	}

	public override CData CreateData()
	{
		return new PtcR2CAck_Test();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_oData);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(this.m_oData);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcR2CAck_Test{");

		// 封包体
		csb.Marshal("m_oData = ");
		csb.Marshal( this.m_oData );
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}
