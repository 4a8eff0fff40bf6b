/*
 * Holds the reply to an attempt to claim elite match boxes: a list of claimed box keys and a
 * result code. Marshal writes the list first and then the result, and UnMarshal reads them in the
 * same order. Clone runs both through a fresh stream into a CreateData instance, and MarshalString
 * prints the fields. Process only casts the callback to GameCore.CCore, and IsCanCache is not
 * overridden.
 */
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// G回复C，尝试领取淘汰赛宝箱（回复）
///  Path: $P2P/G2CAck/PtcG2CAck_EliteGetBaoBox.cs
/// </summary>
public class PtcG2CAck_EliteGetBaoBox : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1223;  //协议编号

    /// <summary>
    /// Allocated once in the constructor. Clear and UnMarshal reuse this instance, so it must stay
    /// non-null.
    /// </summary>
    public List<uint> m_oKeys;     // 领取的宝箱
    public ECliRetCode m_eResult;    // 领取结果

    /// <summary>
    /// 处理协议
    /// </summary>
    /// <param name="pNetworkCallBack"></param>
    /// <param name="dwTcpLinkID"></param>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PtcG2CAck_EliteGetBaoBox()
        : base(PROTOCOL_TYPE)
    {
		m_oKeys = new List<uint>();
		m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcG2CAck_EliteGetBaoBox";
    }

    /// 获取性能统计级别
    /// <summary>
    /// 简单获取级别
    /// 单个线程内存在重入性能统计栈顶的可能。
    /// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public override void Clear()
    {
		// Emptied in place so that the list object UnMarshal reads into stays the same.
		m_oKeys.Clear();
		m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_EliteGetBaoBox();
    }
    
    /// <summary>
    /// 拷贝(深拷贝)
    /// </summary>
    /// <returns>拷贝后的对象</returns>
    public override OBBENOR.CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        OBBENOR.CData data = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(data);

        return data;
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
		// The list is written before the result, and UnMarshal reads them in that order. Changing
		// the order on only one side would misread the result.
		stream.Marshal(m_oKeys);
		stream.Marshal(this.m_eResult);
        
        return os;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
		// Passed without ref, so the stream fills the existing m_oKeys object rather than
		// assigning a new one.
		stream.UnMarshal(m_oKeys);
		stream.UnMarshal(ref this.m_eResult);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcG2CAck_EliteGetBaoBox{");
        stream.Marshal("m_oKeys = ");
        stream.Marshal(m_oKeys);
        stream.Marshal(", m_eResult = ");
        // Printed as the enum member name rather than its numeric value.
        stream.Marshal(((ECliRetCode)this.m_eResult).ToString());
        stream.Marshal("}");

        return sb;
    }
}
