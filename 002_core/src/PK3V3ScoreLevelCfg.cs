/*
 * Holds one score-tier configuration row: the tier's minimum score, name, type, description and
 * icon IDs, the reward drop IDs for reaching the tier, winning and losing, and two damage
 * modifiers. It follows the CData contract. The constructor and Clear set identical zero or empty
 * defaults. Marshal and UnMarshal write and read the ten fields in one fixed order. Clone copies
 * by a round trip through a fresh COctetsStream, and MarshalString renders a debug text form.
 */
using OBBENOR;
public class PK3V3ScoreLevelCfg : CData {
    // Attributes.
    public uint m_dwMinScore; // 段位最小积分
    public uint m_dwLevelName; // 段位名字
    public uint m_dwLevelType; // 段位类型1小 2中 3大
    public string m_strLevelDesc; // 段位描述
    public uint m_dwIconID; // 段位图标id
    public uint m_dwLevelUpRewardDropID; // 达到段位的额外奖励
    public uint m_dwWinRewardDropID; // 赢得比赛奖励
    public uint m_dwFailRewardDropID; // 输得比赛奖励
    /// <summary>
    /// Signed, unlike the uint fields, so a tier can carry a negative value; if the
    /// per-ten-thousand scale in these comments holds, 500 means 5%.
    /// </summary>
    public int m_nDamageResist; // 对应该段位的伤害减成（抗性）万分比
    public int m_nDamageStrike; // 对应该段位的伤害增成（强力）万分比

    // Members.
    public PK3V3ScoreLevelCfg() {
        m_dwMinScore = 0;
        m_dwLevelName = 0;
        m_dwLevelType = 0;
        m_strLevelDesc = "";
        m_dwIconID = 0;
        m_dwLevelUpRewardDropID = 0;
        m_dwWinRewardDropID = 0;
        m_dwFailRewardDropID = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }

    public override void Clear() {
        m_dwMinScore = 0;
        m_dwLevelName = 0;
        m_dwLevelType = 0;
        m_strLevelDesc = "";
        m_dwIconID = 0;
        m_dwLevelUpRewardDropID = 0;
        m_dwWinRewardDropID = 0;
        m_dwFailRewardDropID = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }

    public override CData CreateData() {
        return new PK3V3ScoreLevelCfg();
    }

    public override CData Clone() {
        // Copies by writing this object into a fresh stream and reading it back into a new
        // instance from CreateData, so the copy is only as complete as Marshal and UnMarshal are.
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        // The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
        var os = (COctetsStream)os_;
        // This sequence is the wire layout: UnMarshal must read the same fields in the same order
        // and types, or every field after the first mismatch decodes wrongly.
        os.Marshal(m_dwMinScore);
        os.Marshal(m_dwLevelName);
        os.Marshal(m_dwLevelType);
        os.Marshal(m_strLevelDesc);
        os.Marshal(m_dwIconID);
        os.Marshal(m_dwLevelUpRewardDropID);
        os.Marshal(m_dwWinRewardDropID);
        os.Marshal(m_dwFailRewardDropID);
        os.Marshal(m_nDamageResist);
        os.Marshal(m_nDamageStrike);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(ref m_dwMinScore);
        os.UnMarshal(ref m_dwLevelName);
        os.UnMarshal(ref m_dwLevelType);
        os.UnMarshal(ref m_strLevelDesc);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_dwLevelUpRewardDropID);
        os.UnMarshal(ref m_dwWinRewardDropID);
        os.UnMarshal(ref m_dwFailRewardDropID);
        os.UnMarshal(ref m_nDamageResist);
        os.UnMarshal(ref m_nDamageStrike);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PK3V3ScoreLevelCfg{");
        sb.Marshal("m_dwMinScore = ");
        sb.Marshal(m_dwMinScore);
        sb.Marshal(", m_dwLevelName = ");
        sb.Marshal(m_dwLevelName);
        sb.Marshal(", m_dwLevelType = ");
        sb.Marshal(m_dwLevelType);
        sb.Marshal(", m_strLevelDesc = ");
        sb.Marshal(m_strLevelDesc);
        sb.Marshal(", m_dwIconID = ");
        sb.Marshal(m_dwIconID);
        sb.Marshal(", m_dwLevelUpRewardDropID = ");
        sb.Marshal(m_dwLevelUpRewardDropID);
        sb.Marshal(", m_dwWinRewardDropID = ");
        sb.Marshal(m_dwWinRewardDropID);
        sb.Marshal(", m_dwFailRewardDropID = ");
        sb.Marshal(m_dwFailRewardDropID);
        sb.Marshal(", m_nDamageResist = ");
        sb.Marshal(m_nDamageResist);
        sb.Marshal(", m_nDamageStrike = ");
        sb.Marshal(m_nDamageStrike);
        sb.Marshal("}");
        return sb_;
    }
};
