/// <summary>
/// Carries a role ID and thirteen signed stat values as one record that can be written to and read
/// from a COctetsStream. Marshal and UnMarshal walk the fourteen fields in an identical order, and
/// that order is what keeps the two sides aligned. Clone reuses that pair to copy the record into a
/// fresh instance from CreateData. Clear sets every field back to zero, matching the constructor,
/// and MarshalString gives a one-line text dump.
/// </summary>
public class AttributeGrowCfg : OBBENOR.CData
{
	//卡牌模版ID
	public uint m_dwRoleID;
	//生命值
	public int m_nHP;
	//物理攻击力
	public int m_nPhysicsAttack;
	//魔法攻击力
	public int m_nMagicalAttack;
	//物理防御力
	public int m_nPhysicsDefence;
	//魔法防御力
	public int m_nMagicalDefence;
	//致命率
	public int m_nMortalRate;
	//致命抵抗率
	public int m_nMortalResistRate;
	//致命伤害放大
	public int m_nMortalAmplify;
	//致命伤害降低
	public int m_nMortalReduction;
	//闪避率
	public int m_nDashRate;
	//闪避伤害降低
	public int m_nDashReduction;
	//伤害抵抗
	public int m_nDamageResist;
	//伤害打击
	public int m_nDamageStrike;

	public AttributeGrowCfg()
	{
		m_dwRoleID = 0;
		m_nHP = 0;
		m_nPhysicsAttack = 0;
		m_nMagicalAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}

	public override void Clear()
	{
		// Clear repeats the constructor's zeros field by field. A field added to the class needs a
		// line here too, or a reused instance keeps its old value after Clear.
		m_dwRoleID = 0;
		m_nHP = 0;
		m_nPhysicsAttack = 0;
		m_nMagicalAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new AttributeGrowCfg();
	}

	public override OBBENOR.CData Clone()
	{
        // The copy is made by serializing, so any field left out of Marshal or UnMarshal comes
        // back as zero in the clone rather than being copied.
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        // The cast throws InvalidCastException if a different IOctetsStream implementation is
        // passed; the same holds in UnMarshal.
        COctetsStream streamOS = (COctetsStream)os;
        // Role ID goes first as an unsigned value, then the thirteen signed stats; UnMarshal reads
        // them back by position, not by name.
        streamOS.Marshal(m_dwRoleID);
        streamOS.Marshal(m_nHP);
        streamOS.Marshal(m_nPhysicsAttack);
        streamOS.Marshal(m_nMagicalAttack);
        streamOS.Marshal(m_nPhysicsDefence);
        streamOS.Marshal(m_nMagicalDefence);
        streamOS.Marshal(m_nMortalRate);
        streamOS.Marshal(m_nMortalResistRate);
        streamOS.Marshal(m_nMortalAmplify);
        streamOS.Marshal(m_nMortalReduction);
        streamOS.Marshal(m_nDashRate);
        streamOS.Marshal(m_nDashReduction);
        streamOS.Marshal(m_nDamageResist);
        streamOS.Marshal(m_nDamageStrike);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        // Each read must use the same field type and position as the matching write in Marshal.
        // Swapping two lines here puts one stat's value into another with no error, since all
        // thirteen stats are int.
        streamOS.UnMarshal(ref m_dwRoleID);
        streamOS.UnMarshal(ref m_nHP);
        streamOS.UnMarshal(ref m_nPhysicsAttack);
        streamOS.UnMarshal(ref m_nMagicalAttack);
        streamOS.UnMarshal(ref m_nPhysicsDefence);
        streamOS.UnMarshal(ref m_nMagicalDefence);
        streamOS.UnMarshal(ref m_nMortalRate);
        streamOS.UnMarshal(ref m_nMortalResistRate);
        streamOS.UnMarshal(ref m_nMortalAmplify);
        streamOS.UnMarshal(ref m_nMortalReduction);
        streamOS.UnMarshal(ref m_nDashRate);
        streamOS.UnMarshal(ref m_nDashReduction);
        streamOS.UnMarshal(ref m_nDamageResist);
        streamOS.UnMarshal(ref m_nDamageStrike);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        // Produces AttributeGrowCfg{m_dwRoleID = …, m_nHP = …, …}, with the fields in the same
        // order as Marshal and each name followed by its value.
        sbx.Marshal("AttributeGrowCfg{");
        sbx.Marshal("m_dwRoleID = ");
        sbx.Marshal(m_dwRoleID);
        sbx.Marshal(", m_nHP = ");
        sbx.Marshal(m_nHP);
        sbx.Marshal(", m_nPhysicsAttack = ");
        sbx.Marshal(m_nPhysicsAttack);
        sbx.Marshal(", m_nMagicalAttack = ");
        sbx.Marshal(m_nMagicalAttack);
        sbx.Marshal(", m_nPhysicsDefence = ");
        sbx.Marshal(m_nPhysicsDefence);
        sbx.Marshal(", m_nMagicalDefence = ");
        sbx.Marshal(m_nMagicalDefence);
        sbx.Marshal(", m_nMortalRate = ");
        sbx.Marshal(m_nMortalRate);
        sbx.Marshal(", m_nMortalResistRate = ");
        sbx.Marshal(m_nMortalResistRate);
        sbx.Marshal(", m_nMortalAmplify = ");
        sbx.Marshal(m_nMortalAmplify);
        sbx.Marshal(", m_nMortalReduction = ");
        sbx.Marshal(m_nMortalReduction);
        sbx.Marshal(", m_nDashRate = ");
        sbx.Marshal(m_nDashRate);
        sbx.Marshal(", m_nDashReduction = ");
        sbx.Marshal(m_nDashReduction);
        sbx.Marshal(", m_nDamageResist = ");
        sbx.Marshal(m_nDamageResist);
        sbx.Marshal(", m_nDamageStrike = ");
        sbx.Marshal(m_nDamageStrike);
        sbx.Marshal("}");
		return sb;
	}
};
