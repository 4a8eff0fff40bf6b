/*
 * Carries a change to one unit's elite match score: the unit ID, the points added, the team ID and
 * the unit's total after the change. Marshal writes the four fields in declaration order, and
 * UnMarshal reads them back in that order. Clone copies through a fresh stream into a CreateData
 * instance, and MarshalString prints the fields. Process only casts the callback to
 * GameCore.CCore, and IsCanCache returns true.
 */
using System.IO;
using OBBENOR;

/// <summary>
/// 通知C改变淘汰赛积分
///  Path: $P2P/G2CNtf/PtcG2CNtf_AddEliteMatchScore.cs
/// </summary>
public class PtcG2CNtf_AddEliteMatchScore : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1321;  //协议编号

    public uint m_dwUnitID;    //变更的UnitID
    /// <summary>
    /// Signed, so the type allows a negative change.
    /// </summary>
    public int m_nScore;   //增加的积分数
    public uint m_dwTeamID;    //变更的TeamID
    /// <summary>
    /// Sent alongside m_nScore rather than computed here. A unit at 10 that gains 5 would arrive as
    /// m_nScore 5 and m_nTotalScore 15, and nothing in this class checks that the two agree.
    /// </summary>
    public int m_nTotalScore;  //改变后此Unit的总积分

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
    public PtcG2CNtf_AddEliteMatchScore()
        : base(PROTOCOL_TYPE)
    {
		m_dwUnitID = 0;
		m_nScore = 0;
		m_dwTeamID = 0;
		m_nTotalScore = 0;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return "PtcG2CNtf_AddEliteMatchScore";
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
		m_dwUnitID = 0;
		m_nScore = 0;
		m_dwTeamID = 0;
		// Resets to the constructor's zeros so that a cleared message matches a new one.
		m_nTotalScore = 0;
    }

    /// <summary>
    /// 判断协议是否能够缓存
    /// </summary>
    /// <returns>true表示能，false表示不能</returns>
    public override bool IsCanCache()
    {
        return true;
    }

    /// <summary>
    /// 创建一个同类型的对象
    /// </summary>
    /// <returns>创建的对象</returns>
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_AddEliteMatchScore();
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
		// Two uint and two int fields alternate here. UnMarshal must read them in exactly this
		// order, since an out-of-order read assigns values to the wrong fields.
		stream.Marshal(this.m_dwUnitID);
		stream.Marshal(this.m_nScore);
		stream.Marshal(this.m_dwTeamID);
		stream.Marshal(this.m_nTotalScore);
        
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
		stream.UnMarshal(ref this.m_dwUnitID);
		stream.UnMarshal(ref this.m_nScore);
		stream.UnMarshal(ref this.m_dwTeamID);
		stream.UnMarshal(ref this.m_nTotalScore);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder stream = (CStringBuilder)sb;
        stream.Marshal("PtcG2CNtf_AddEliteMatchScore{");
        stream.Marshal("m_dwUnitID = ");
        stream.Marshal(this.m_dwUnitID);
        stream.Marshal(", m_nScore = ");
        stream.Marshal(this.m_nScore);
        stream.Marshal(", m_dwTeamID = ");
        stream.Marshal(this.m_dwTeamID);
        stream.Marshal(", m_nTotalScore = ");
        // All four values print as plain numbers, for example "m_nTotalScore = 15".
        stream.Marshal(this.m_nTotalScore);
        stream.Marshal("}");

        return sb;
    }
}
