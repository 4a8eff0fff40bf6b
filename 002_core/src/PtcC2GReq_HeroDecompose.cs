/*
 * Carries a sorted map from uint keys to ushort values under protocol type 772, which
 * COctetsStream's map overloads serialize as a whole. The dictionary is created once in the
 * constructor and emptied, not replaced, by Clear. Clone marshals this map into a new stream and
 * unmarshals into the empty map of a fresh instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2GReq_HeroDecompose : CProtocol
{
    public const uint PROTOCOL_TYPE = 772;
    
    /// <summary>
    /// Entries enumerate in ascending key order, so keys 9 and 4 come out as 4 then 9. Add throws
    /// on a duplicate key, while the indexer overwrites it.
    /// </summary>
    public SortedDictionary<uint,ushort> m_oHeroFragment;

    

    public PtcC2GReq_HeroDecompose()
        : base(PROTOCOL_TYPE)
	{
        m_oHeroFragment = new SortedDictionary<uint,ushort>();
    }
	
	public override string GetName()
    {
        return "PtcC2GReq_HeroDecompose";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oHeroFragment.Clear();
    }



	public override CData CreateData()
    {
        PtcC2GReq_HeroDecompose ret = new PtcC2GReq_HeroDecompose();
        return ret;
    }

	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData ret = CreateData();
		os.Marshal(this);
		os.UnMarshal(ret);
		return ret;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        oor.Marshal(m_oHeroFragment);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oor = (COctetsStream)os;

        // The dictionary is passed by reference rather than with ref, so the stream fills the
        // existing instance instead of assigning a new one.
        oor.UnMarshal(m_oHeroFragment);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oor = (CStringBuilder)sb;
		oor.Marshal("PtcC2GReq_HeroDecompose{");
        oor.Marshal("m_oHeroFragment = ");
        oor.Marshal(m_oHeroFragment);
		oor.Marshal("}");
		return sb;
    }

}
