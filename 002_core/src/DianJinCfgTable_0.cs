/*
 * Index of a binary table: where record data starts in the file and, per key, the record's offset
 * from that start and its byte length.
 */
using System.Collections.Generic;

public partial class DianJinCfgTable {
    public class DianJinCfgTableAbstract {              // 表摘要
        public uint m_dwBeginDataOffset = (uint)0;      // 数据开始偏移

        public SortedDictionary<uint/* DianJinLogicLevel */, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint/* DianJinLogicLevel */, TableAbstractOffsetInfo>(); // 偏移信息表
    };
}
