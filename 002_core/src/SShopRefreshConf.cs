/*
 * Holds the refresh pricing for one shop type: a currency type and twenty cost lists numbered 1 to
 * 20. The constructor creates each cost list once, and Clear empties them in place. Marshal,
 * UnMarshal and MarshalString write, read and print the lists in ascending number order. Clone
 * depends on Marshal and UnMarshal agreeing on that order, since it copies by a round trip through
 * a fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class SShopRefreshConf : CData
{
    public ushort m_wShopTypeID;
    /// <summary>
    /// The record stores one currency type alongside the twenty lists, and none of the lists
    /// carries a currency type of its own.
    /// </summary>
    public EShopCurrencyType m_eRefreshCurrencyType;
    /// <summary>
    /// The twenty lists are separate fields, not an array. Adding a twenty-first means changing the
    /// constructor, Clear, Marshal, UnMarshal and MarshalString, each at the end of the numbered
    /// run.
    /// </summary>
    public List<uint> m_oRefreshCost1;
    public List<uint> m_oRefreshCost2;
    public List<uint> m_oRefreshCost3;
    public List<uint> m_oRefreshCost4;
    public List<uint> m_oRefreshCost5;
    public List<uint> m_oRefreshCost6;
    public List<uint> m_oRefreshCost7;
    public List<uint> m_oRefreshCost8;
    public List<uint> m_oRefreshCost9;
    public List<uint> m_oRefreshCost10;
    public List<uint> m_oRefreshCost11;
    public List<uint> m_oRefreshCost12;
    public List<uint> m_oRefreshCost13;
    public List<uint> m_oRefreshCost14;
    public List<uint> m_oRefreshCost15;
    public List<uint> m_oRefreshCost16;
    public List<uint> m_oRefreshCost17;
    public List<uint> m_oRefreshCost18;
    public List<uint> m_oRefreshCost19;
    public List<uint> m_oRefreshCost20;

    public SShopRefreshConf()
    {
        m_wShopTypeID = 0;
        m_eRefreshCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
        // Every list must exist before UnMarshal runs, because UnMarshal fills these instances in
        // place rather than assigning new ones.
        m_oRefreshCost1 = new List<uint>();
        m_oRefreshCost2 = new List<uint>();
        m_oRefreshCost3 = new List<uint>();
        m_oRefreshCost4 = new List<uint>();
        m_oRefreshCost5 = new List<uint>();
        m_oRefreshCost6 = new List<uint>();
        m_oRefreshCost7 = new List<uint>();
        m_oRefreshCost8 = new List<uint>();
        m_oRefreshCost9 = new List<uint>();
        m_oRefreshCost10 = new List<uint>();
        m_oRefreshCost11 = new List<uint>();
        m_oRefreshCost12 = new List<uint>();
        m_oRefreshCost13 = new List<uint>();
        m_oRefreshCost14 = new List<uint>();
        m_oRefreshCost15 = new List<uint>();
        m_oRefreshCost16 = new List<uint>();
        m_oRefreshCost17 = new List<uint>();
        m_oRefreshCost18 = new List<uint>();
        m_oRefreshCost19 = new List<uint>();
        m_oRefreshCost20 = new List<uint>();
    }

    public override void Clear()
    {
        m_wShopTypeID = 0;
        m_eRefreshCurrencyType = EShopCurrencyType.CURRENCYTYPE_NONE;
        // The lists are emptied, not recreated, so references taken before Clear stay valid and
        // show no entries afterward.
        m_oRefreshCost1.Clear();
        m_oRefreshCost2.Clear();
        m_oRefreshCost3.Clear();
        m_oRefreshCost4.Clear();
        m_oRefreshCost5.Clear();
        m_oRefreshCost6.Clear();
        m_oRefreshCost7.Clear();
        m_oRefreshCost8.Clear();
        m_oRefreshCost9.Clear();
        m_oRefreshCost10.Clear();
        m_oRefreshCost11.Clear();
        m_oRefreshCost12.Clear();
        m_oRefreshCost13.Clear();
        m_oRefreshCost14.Clear();
        m_oRefreshCost15.Clear();
        m_oRefreshCost16.Clear();
        m_oRefreshCost17.Clear();
        m_oRefreshCost18.Clear();
        m_oRefreshCost19.Clear();
        m_oRefreshCost20.Clear();
    }

    public override CData CreateData()
    {
        return new SShopRefreshConf();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // CreateData returns a new SShopRefreshConf, so the copy starts with its own twenty empty
        // lists and shares none of them with this object.
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        // Writes the shop type, then the currency type, then lists 1 through 20. No count of lists
        // is written, so reader and writer must agree on exactly twenty.
        _os.Marshal(m_wShopTypeID);
        _os.Marshal(m_eRefreshCurrencyType);
        _os.Marshal(m_oRefreshCost1);
        _os.Marshal(m_oRefreshCost2);
        _os.Marshal(m_oRefreshCost3);
        _os.Marshal(m_oRefreshCost4);
        _os.Marshal(m_oRefreshCost5);
        _os.Marshal(m_oRefreshCost6);
        _os.Marshal(m_oRefreshCost7);
        _os.Marshal(m_oRefreshCost8);
        _os.Marshal(m_oRefreshCost9);
        _os.Marshal(m_oRefreshCost10);
        _os.Marshal(m_oRefreshCost11);
        _os.Marshal(m_oRefreshCost12);
        _os.Marshal(m_oRefreshCost13);
        _os.Marshal(m_oRefreshCost14);
        _os.Marshal(m_oRefreshCost15);
        _os.Marshal(m_oRefreshCost16);
        _os.Marshal(m_oRefreshCost17);
        _os.Marshal(m_oRefreshCost18);
        _os.Marshal(m_oRefreshCost19);
        _os.Marshal(m_oRefreshCost20);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        // Reads in the same order Marshal writes. All twenty lists share the element type uint, so
        // swapping two lines here would not change how many bytes are read, only which list
        // receives which values.
        _os.UnMarshal(ref m_wShopTypeID);
        _os.UnMarshal(ref m_eRefreshCurrencyType);
        _os.UnMarshal(m_oRefreshCost1);
        _os.UnMarshal(m_oRefreshCost2);
        _os.UnMarshal(m_oRefreshCost3);
        _os.UnMarshal(m_oRefreshCost4);
        _os.UnMarshal(m_oRefreshCost5);
        _os.UnMarshal(m_oRefreshCost6);
        _os.UnMarshal(m_oRefreshCost7);
        _os.UnMarshal(m_oRefreshCost8);
        _os.UnMarshal(m_oRefreshCost9);
        _os.UnMarshal(m_oRefreshCost10);
        _os.UnMarshal(m_oRefreshCost11);
        _os.UnMarshal(m_oRefreshCost12);
        _os.UnMarshal(m_oRefreshCost13);
        _os.UnMarshal(m_oRefreshCost14);
        _os.UnMarshal(m_oRefreshCost15);
        _os.UnMarshal(m_oRefreshCost16);
        _os.UnMarshal(m_oRefreshCost17);
        _os.UnMarshal(m_oRefreshCost18);
        _os.UnMarshal(m_oRefreshCost19);
        _os.UnMarshal(m_oRefreshCost20);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("SShopRefreshConf{");
        _sb.Marshal("m_wShopTypeID = ");
        _sb.Marshal(m_wShopTypeID);
        _sb.Marshal(", m_eRefreshCurrencyType = ");
        // The currency type is printed by its enum name through ToString.
        _sb.Marshal(m_eRefreshCurrencyType.ToString());
        _sb.Marshal(", m_oRefreshCost1 = ");
        _sb.Marshal(m_oRefreshCost1);
        _sb.Marshal(", m_oRefreshCost2 = ");
        _sb.Marshal(m_oRefreshCost2);
        _sb.Marshal(", m_oRefreshCost3 = ");
        _sb.Marshal(m_oRefreshCost3);
        _sb.Marshal(", m_oRefreshCost4 = ");
        _sb.Marshal(m_oRefreshCost4);
        _sb.Marshal(", m_oRefreshCost5 = ");
        _sb.Marshal(m_oRefreshCost5);
        _sb.Marshal(", m_oRefreshCost6 = ");
        _sb.Marshal(m_oRefreshCost6);
        _sb.Marshal(", m_oRefreshCost7 = ");
        _sb.Marshal(m_oRefreshCost7);
        _sb.Marshal(", m_oRefreshCost8 = ");
        _sb.Marshal(m_oRefreshCost8);
        _sb.Marshal(", m_oRefreshCost9 = ");
        _sb.Marshal(m_oRefreshCost9);
        _sb.Marshal(", m_oRefreshCost10 = ");
        _sb.Marshal(m_oRefreshCost10);
        _sb.Marshal(", m_oRefreshCost11 = ");
        _sb.Marshal(m_oRefreshCost11);
        _sb.Marshal(", m_oRefreshCost12 = ");
        _sb.Marshal(m_oRefreshCost12);
        _sb.Marshal(", m_oRefreshCost13 = ");
        _sb.Marshal(m_oRefreshCost13);
        _sb.Marshal(", m_oRefreshCost14 = ");
        _sb.Marshal(m_oRefreshCost14);
        _sb.Marshal(", m_oRefreshCost15 = ");
        _sb.Marshal(m_oRefreshCost15);
        _sb.Marshal(", m_oRefreshCost16 = ");
        _sb.Marshal(m_oRefreshCost16);
        _sb.Marshal(", m_oRefreshCost17 = ");
        _sb.Marshal(m_oRefreshCost17);
        _sb.Marshal(", m_oRefreshCost18 = ");
        _sb.Marshal(m_oRefreshCost18);
        _sb.Marshal(", m_oRefreshCost19 = ");
        _sb.Marshal(m_oRefreshCost19);
        _sb.Marshal(", m_oRefreshCost20 = ");
        _sb.Marshal(m_oRefreshCost20);
        _sb.Marshal("}");
        return sb;
    }
}
