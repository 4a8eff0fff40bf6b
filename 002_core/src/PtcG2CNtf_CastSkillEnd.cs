/*
 * Relays a server notice that a unit's skill cast has ended. Process turns the SkillEnd payload
 * into one of three outcomes on the caster's LearnedSkill component: chain into a follow-up skill,
 * mark the skill as succeeded, or cancel it. Serialization and Clear delegate to the payload, the
 * same way the begin notice does.
 */
using core.skill;
using core.unit;
using GameCore;
using OBBENOR;
/// <summary>
/// 结束技能
/// m_oInfo
/// </summary>
public class PtcG2CNtf_CastSkillEnd : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 505;
	
	// 自动生成
	public SkillEnd m_oInfo;	// 停止施法

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;

		CUnit unit = core.UnitFactory.GetUnit(m_oInfo.m_dwCasterID);
		if (unit != null)
		{
			LearnedSkill sk = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
        	if (sk != null)
        	{
                // The checks run in order. A nonzero next skill ID wins even when m_bSucceed is
                // false, and only when there is no next skill does the success flag choose between
                // SkillSucceed and CancelSkill. For example, next ID 0 with succeed false cancels
                // m_wSkillID.
                if (m_oInfo.m_wNextSkillID != 0)
				{
					// The follow-up skill is always cast with acceleration 1.0f, unlike the begin
					// notice, which passes on the server's value.
					sk.CastNextServerSkill(m_oInfo.m_wSkillID, m_oInfo.m_wNextSkillID,
						m_oInfo.m_wNextSkillLevel, 1.0f);
				}
                else if (m_oInfo.m_bSucceed)
				{
					sk.SkillSucceed(m_oInfo.m_wSkillID);
				}
                else
                {
					sk.CancelSkill(m_oInfo.m_wSkillID);
				}
			}
		}
	}
	//支持重用的构造函数
	public PtcG2CNtf_CastSkillEnd()
		: base(505)
	{
		m_oInfo = new SkillEnd();

	}
	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_CastSkillEnd";
	}
	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_3;
	}
	//清空该对象的内容
	public override void Clear()
	{
		m_oInfo.Clear();
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_CastSkillEnd();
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
		s.Marshal("PtcG2CNtf_CastSkillEnd{");
		s.Marshal("m_oInfo = ");
		s.Marshal(m_oInfo);
		s.Marshal("}");
		return sb;
	}
}
