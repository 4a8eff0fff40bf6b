/*
 * Sends two sorted maps as an OBBENOR.CProtocol message of type 914. m_oItems maps uint keys to
 * ushort values, and m_oGuidMap maps uint keys to lists of uint. Both maps are created empty in
 * the constructor and emptied again by Clear. Marshal and UnMarshal pass them to the stream in the
 * same order, items first.
 */
using System.Collections.Generic;

/// <summary>
/// Unlike the single-value requests, this class does not override IsCanCache, so the base class's
/// implementation decides the answer.
/// </summary>
public class PtcC2GReq_ItemDecompose : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 914;
    public SortedDictionary<uint, ushort> m_oItems;
    public SortedDictionary<uint, List<uint>> m_oGuidMap;
    public PtcC2GReq_ItemDecompose()
        : base(PROTOCOL_TYPE) {
        m_oItems = new SortedDictionary<uint, ushort>();
        m_oGuidMap = new SortedDictionary<uint, List<uint>>();
    }
    public override string GetName() { return "PtcC2GReq_ItemDecompose"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_oItems.Clear();
        m_oGuidMap.Clear();
    }
    
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_ItemDecompose(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_oItems);
        _os_.Marshal(m_oGuidMap);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        // The maps are passed without ref, so the stream can only fill the dictionary objects
        // created in the constructor and cannot replace them with new ones.
        _os_.UnMarshal(m_oItems);
        _os_.UnMarshal(m_oGuidMap);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_ItemDecompose{");
        _sb_.Marshal("m_oItems = ");
        _sb_.Marshal(m_oItems);
        _sb_.Marshal(", m_oGuidMap = ");
        _sb_.Marshal(m_oGuidMap);
        _sb_.Marshal("}");

        return sb;
    }
};
