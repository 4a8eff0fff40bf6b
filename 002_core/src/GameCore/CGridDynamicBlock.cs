/*
 * Records the grid cell that one dynamic block occupies; DeepCopy also deep-copies that index.
 */
namespace GameCore
{
    public class CGridDynamicBlock : IDeepCopy
    {
        public CIndex m_pBlockIndex;
        public object DeepCopy()
        {
            return new CGridDynamicBlock() { m_pBlockIndex = (CIndex)m_pBlockIndex.DeepCopy() };
        }
    }
}
