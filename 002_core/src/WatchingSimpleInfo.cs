/*
 * Holds one match's snapshot for watchers: a match key string plus six tables keyed by roleid. It
 * can be converted to and from a COctetsStream, so it can be sent or copied. Marshal and UnMarshal
 * walk the fields in one fixed order: the key first, then the tables in declaration order. Clone
 * reuses that pair as a round trip, and MarshalString renders the same fields as readable text.
 */
using System.Collections.Generic;
using OBBENOR;

public class WatchingSimpleInfo : CData
{
    public string m_strKeyString;		// 比赛的key，用于与观看者key的匹配
    /// <summary>
    /// SortedDictionary keeps roleid keys in ascending order, so enumerating any of these tables
    /// yields roleids from smallest to largest whatever the insertion order.
    /// </summary>
    public SortedDictionary<ulong,uint > m_oFlowerGot;		// 擂台赛玩家收到的鲜花，roleid至鲜花数
    public SortedDictionary<ulong,uint > m_oFlightGot;		// 擂台赛玩家收到的飞机，roleid至飞机数
    public SortedDictionary<ulong,uint > m_oFlowerCanBuy;		// 擂台赛玩家可以买的鲜花数，roleid至可买花数
    public SortedDictionary<ulong,uint > m_oFlowerUsed;		// 擂台赛玩家发送过的鲜花数，roleid至鲜花数
    public SortedDictionary<ulong,uint > m_oQueueInfo;		// 擂台赛的排组队数，roleid至排英雄组数
    public SortedDictionary<ulong,string > m_oNameInfo;		// roleid至昵称名
    public WatchingSimpleInfo()
    {
        m_strKeyString = "";
        m_oFlowerGot = new SortedDictionary<ulong,uint >();
        m_oFlightGot = new SortedDictionary<ulong,uint >();
        m_oFlowerCanBuy = new SortedDictionary<ulong,uint >();
        m_oFlowerUsed = new SortedDictionary<ulong,uint >();
        m_oQueueInfo = new SortedDictionary<ulong,uint >();
        m_oNameInfo = new SortedDictionary<ulong,string >();
    }

    /// <summary>
    /// Empties the existing dictionaries instead of allocating new ones, so any outside reference
    /// to one of these tables sees it emptied too.
    /// </summary>
    public override void Clear()
    {
        m_strKeyString = "";
        m_oFlowerGot.Clear();
        m_oFlightGot.Clear();
        m_oFlowerCanBuy.Clear();
        m_oFlowerUsed.Clear();
        m_oQueueInfo.Clear();
        m_oNameInfo.Clear();
    }

    public override CData CreateData()
    {
        return new WatchingSimpleInfo();
    }

    /// <summary>
    /// Writes this object into a new stream and reads it back into a fresh instance from
    /// CreateData, so the copy gets its own dictionaries; this holds only while Marshal and
    /// UnMarshal agree field for field.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream f = new COctetsStream();
        CData r = CreateData();
        f.Marshal(this);
        f.UnMarshal(r);
        return r;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The explicit cast throws InvalidCastException if a different IOctetsStream
        // implementation is passed in.
        COctetsStream os_real = (COctetsStream)os;
        os_real.Marshal(m_strKeyString);    
        os_real.Marshal(m_oFlowerGot);    
        os_real.Marshal(m_oFlightGot);    
        os_real.Marshal(m_oFlowerCanBuy);    
        os_real.Marshal(m_oFlowerUsed);    
        os_real.Marshal(m_oQueueInfo);    
        os_real.Marshal(m_oNameInfo);    

        return os;
    }

    /// <summary>
    /// Must read in exactly the order Marshal writes: key string, FlowerGot, FlightGot,
    /// FlowerCanBuy, FlowerUsed, QueueInfo, NameInfo; adding or reordering a field means changing
    /// both methods together.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        // The string goes by ref because its value is replaced, while the dictionaries are passed
        // as objects the call cannot reassign, so it fills the existing instances.
        os_real.UnMarshal(ref m_strKeyString);    
        os_real.UnMarshal(m_oFlowerGot);    
        os_real.UnMarshal(m_oFlightGot);    
        os_real.UnMarshal(m_oFlowerCanBuy);    
        os_real.UnMarshal(m_oFlowerUsed);    
        os_real.UnMarshal(m_oQueueInfo);    
        os_real.UnMarshal(m_oNameInfo);    

        return os;
    }   


    /// <summary>
    /// Produces text shaped like WatchingSimpleInfo{m_strKeyString = ..., m_oFlowerGot = ...,
    /// m_oNameInfo = ...}, in the same field order as Marshal.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb_real = (CStringBuilder)sb;
        sb_real.Marshal("WatchingSimpleInfo{");
        sb_real.Marshal("m_strKeyString = "); sb_real.Marshal(m_strKeyString);    
        sb_real.Marshal(", m_oFlowerGot = "); sb_real.Marshal(m_oFlowerGot);    
        sb_real.Marshal(", m_oFlightGot = "); sb_real.Marshal(m_oFlightGot);    
        sb_real.Marshal(", m_oFlowerCanBuy = "); sb_real.Marshal(m_oFlowerCanBuy);    
        sb_real.Marshal(", m_oFlowerUsed = "); sb_real.Marshal(m_oFlowerUsed);    
        sb_real.Marshal(", m_oQueueInfo = "); sb_real.Marshal(m_oQueueInfo);    
        sb_real.Marshal(", m_oNameInfo = "); sb_real.Marshal(m_oNameInfo);    
        sb_real.Marshal("}");
        return sb;
    }     

}
