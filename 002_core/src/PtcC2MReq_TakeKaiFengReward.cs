/*
 * Protocol 526 carries one unsigned 16-bit count from the client; both the constructor and Clear
 * set it to zero. Marshal writes that single value and UnMarshal reads it back from the same slot.
 * Clone copies the object by running both methods over a fresh stream.
 */
using System;
using OBBENOR;
#pragma warning disable CS0219

// Create The Protocol: Ptc File PtcC2MReq_TakeKaiFengReward

// Ptc ID: 526
// Ptc Type: C2MReq
public class PtcC2MReq_TakeKaiFengReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 526;

	// Ptc变量
	public ushort m_wEnemyHeadCount; // 敌军首级总数

	// 构造函数
	public PtcC2MReq_TakeKaiFengReward() : base(PROTOCOL_TYPE)
	{
		m_wEnemyHeadCount = 0;
	}

	// 用来打印协议名字
	public override string GetName()
	{
		return "PtcC2MReq_TakeKaiFengReward";
	}

	// 获取协议等级
	public override ushort GetProfileLevel()
	{
		var eRet = (ushort)(0);
		return eRet;
	}

	public override void Clear()
	{
			m_wEnemyHeadCount = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	// 创建一个数据参数类
	public override CData CreateData() 
	{
		return new PtcC2MReq_TakeKaiFengReward();
	}

	// 克隆，把自己序列化，然后再反序列化成另一个对象返回
	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}


	// 序列化
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		{// Marshal_Check_Block_6
			// The written type must match the one read in UnMarshal. Changing it to uint on only
			// one side would shift every later read in the stream.
			o.Marshal(m_wEnemyHeadCount);
		}// Marshal_Check_Block_6
		return os;
	}
	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		{// UnMarshal_Check_Block_4
			o.UnMarshal(ref m_wEnemyHeadCount);
		}// UnMarshal_Check_Block_4
		return os;
	}
	// 打印函数。
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("PtcC2MReq_TakeKaiFengReward{");
        o.Marshal("m_wEnemyHeadCount = ");
        o.Marshal(m_wEnemyHeadCount);
        o.Marshal("}");
		return sb;
	}
}
