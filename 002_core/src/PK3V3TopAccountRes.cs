/*
 * Wraps a list of PK3V3RankAccountData entries as a CData record. The list is the only field, so
 * Marshal, UnMarshal and MarshalString each pass it straight to the stream or builder overload for
 * the list.
 */
using System.Collections.Generic;
using OBBENOR;
public class PK3V3TopAccountRes : CData {
    // Attributes.
    public List<PK3V3RankAccountData> m_oVecPK3V3RankAccountData;

    // Members.
    public PK3V3TopAccountRes() {
        // Created once here and never reassigned; Clear and UnMarshal work on this same instance.
        m_oVecPK3V3RankAccountData = new List<PK3V3RankAccountData>();
    }

    public override void Clear() {
        // Empties the list in place, leaving an empty list rather than null.
        m_oVecPK3V3RankAccountData.Clear();
    }

    public override CData CreateData() {
        return new PK3V3TopAccountRes();
    }

    public override CData Clone() {
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.Marshal(m_oVecPK3V3RankAccountData);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(m_oVecPK3V3RankAccountData);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PK3V3TopAccountRes{");
        sb.Marshal("m_oVecPK3V3RankAccountData = ");
        sb.Marshal(m_oVecPK3V3RankAccountData);
        sb.Marshal("}");
        return sb_;
    }
};
