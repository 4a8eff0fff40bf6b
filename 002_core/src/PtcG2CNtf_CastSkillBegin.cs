/*
 * Relays a server notice that a unit has begun casting a skill. The single SkillBegin payload
 * supplies the caster ID, skill ID, level and acceleration. Process looks up the caster and starts
 * the skill through its LearnedSkill component. Serialization, Clear and Clone all delegate to the
 * payload object, which the constructor allocates.
 */
using GameCore;
using core.skill;
using core.unit;
using OBBENOR;
using core;
/// <summary>
/// 开始技能
/// m_oInfo
/// </summary>
public class PtcG2CNtf_CastSkillBegin : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 503;

	// 自动生成
	public SkillBegin m_oInfo;	// 技能开始

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;

        // If no unit has the caster ID, or the unit has no LearnedSkill component, the notice is
        // ignored.
        CUnit unit = core.UnitFactory.GetUnit(m_oInfo.m_dwCasterID);
		if (unit != null)
		{
			LearnedSkill sk = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (sk != null)
            {
                sk.CastServerSkill(m_oInfo.m_wSkillID, m_oInfo.m_wSkillLevel, m_oInfo.m_fAcceleration);
            }
		}
	}
	//支持重用的构造函数
	public PtcG2CNtf_CastSkillBegin()
		: base(503)
	{
		m_oInfo = new SkillBegin();

	}
	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_CastSkillBegin";
	}
	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_3;
	}
	//清空该对象的内容
	public override void Clear()
	{
		// Clears the payload in place rather than replacing it, so the object created in the
		// constructor stays in use for the next UnMarshal.
		m_oInfo.Clear();
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_CastSkillBegin();
	}
	//产生一个跟自己一样的协议对象
	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData result = CreateData();
		s.Marshal(this);
		s.UnMarshal(result);
		return result;
	}
	//序列化协议
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_oInfo);
		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(m_oInfo);
		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_CastSkillBegin{");
		s.Marshal("m_oInfo = ");
		s.Marshal(m_oInfo);
		s.Marshal("}");
		return sb;
	}
}
