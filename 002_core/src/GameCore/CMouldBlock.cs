using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// The shape of a dynamic obstacle: the fine map points it covers, as offsets from the point
    /// that holds its centre. CDynamicBlockProxy makes it and lays it on the block grid.
    /// </summary>
    public class CMouldBlock
    {
        public List<CIndex> m_oVecPoints = new List<CIndex>();
    }
}
