/*
 * Holds a list of GodblessWeaponAndItem entries as OBBENOR.CData. The list is created empty in the
 * constructor and emptied by Clear. Marshal, UnMarshal and MarshalString each hand the whole list
 * to the stream or builder in a single call.
 */
using System.Collections.Generic;

public class RefreshGodblessRes : OBBENOR.CData {
    public List<GodblessWeaponAndItem> m_oGodblessWeaponAndItems;
    public RefreshGodblessRes() {
        m_oGodblessWeaponAndItems = new List<GodblessWeaponAndItem>();
    }
    public override void Clear() {
        m_oGodblessWeaponAndItems.Clear();
    }
    public override OBBENOR.CData CreateData() { return new RefreshGodblessRes(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_oGodblessWeaponAndItems);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        // The list is passed without ref, so the stream fills the same List object created in the
        // constructor and cannot substitute a new one.
        _os_.UnMarshal(m_oGodblessWeaponAndItems);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("RefreshGodblessRes{");
        _sb_.Marshal("m_oGodblessWeaponAndItems = ");
        _sb_.Marshal(m_oGodblessWeaponAndItems);
        _sb_.Marshal("}");

        return sb;
    }
};
