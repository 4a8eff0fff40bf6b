/*
 * Keeps A* search nodes in a binary min-heap ordered by total cost. CMapNode holds a grid
 * position, the cost so far, the estimate to the goal and a link to the node it was reached from,
 * so a finished search can be walked back through preNode. CPriorityQueue stores nodes in a list
 * from slot 1 up, with a placeholder node in slot 0, so a parent sits at i/2 and its children at
 * 2i and 2i+1. Init must run before any other queue call, because it creates the list and that
 * placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class CMapNode
    {
        /// <summary>
        /// Link to the node this one was reached from. Null marks the first node of a path, and
        /// walking back stops there.
        /// </summary>
        public CMapNode preNode;

        public CMapNode()
        {
        }

        public CMapNode(ushort x, ushort y, ushort a, ushort b, CMapNode p)
        {
            m_wPosX = x;
            m_wPosY = y;
            m_wCost = a;
            m_wRemain = b;
            preNode = p;
        }

        /// <summary>
        /// Overwrites every field in place, so a pooled node can be reused without allocating a new
        /// one.
        /// </summary>
        public void SetData(ushort x, ushort y, ushort a, ushort b, CMapNode p)
        {
            m_wPosX = x;
            m_wPosY = y;
            m_wCost = a;
            m_wRemain = b;
            preNode = p;
        }

        public ushort Cost
        {
            get
            {
                return m_wCost;
            }
            set
            {
                m_wCost = value;
            }
        }

        public ushort Remain
        {
            get
            {
                return m_wRemain;
            }
            set
            {
                m_wRemain = value;
            }
        }

        /// <summary>
        /// Sum of cost and estimate, and the value the heap orders by. The sum is cast back to
        /// ushort, so a total above 65535 wraps: 65530 + 10 gives 4.
        /// </summary>
        public ushort Total
        {
            get
            {
                return (ushort)(m_wCost + m_wRemain);
            }
        }

        public ushort PosX
        {
            get
            {
                return m_wPosX;
            }
            set
            {
                m_wPosX = value;
            }
        }

        public ushort PosY
        {
            get
            {
                return m_wPosY;
            }
            set
            {
                m_wPosY = value;
            }
        }

        /// <summary>
        /// Compares totals only and ignores position. The argument is cast, so it must be a
        /// CMapNode.
        /// </summary>
        public bool LessOrEquals(object var)
        {
            return this.Total <= ((CMapNode)var).Total;
        }

        private ushort m_wPosX;
        private ushort m_wPosY;
        private ushort m_wCost;//当前层的代价值
        private ushort m_wRemain;//当前层距离目标的估计值
    };

    /// <summary>
    /// m_nSize counts the placeholder too, so it is one past the last used slot and a value of 1
    /// means empty.
    /// </summary>
    public class CPriorityQueue
    {
        public void Init()
        {
            m_nSize = 1;
            m_oNode = new List<CMapNode>();
            m_oNode.Add(new CMapNode());
        }

        /// <summary>
        /// Resets only the size. Slots past it keep their old nodes until later inserts overwrite
        /// them.
        /// </summary>
        public void Clear()
        {
            m_nSize = 1;
        }

        /// <summary>
        /// Writes the node into the first free slot, or grows the list when it is full, then sifts
        /// it up. Example: with m_nSize 4 (nodes in slots 1..3), the node goes to slot 4, m_nSize
        /// becomes 5 and MoveUp(4) compares it with slot 2.
        /// </summary>
        public void Insert(CMapNode node)
        {
            if (m_nSize >= m_oNode.Count)
            {
                m_oNode.Add(node);
            }
            else
            {
                m_oNode[m_nSize] = node;
            }

            m_nSize++;
            MoveUp(m_nSize - 1);
        }

        /// <summary>
        /// Finds the node by reference, since CMapNode does not override Equals. It sifts up if the
        /// cost dropped and sifts down otherwise, including when the cost is unchanged.
        /// </summary>
        public void ChangeValue(CMapNode node, ushort cost)
        {
            int index = m_oNode.IndexOf(node);
            bool bDir = false;
            if (cost < m_oNode[index].Cost)
            {
                bDir = true;
            }
            m_oNode[index].Cost = cost;
            if (bDir)
            {
                MoveUp(index);
            }
            else
            {
                MoveDown(index);
            }
        }

        /// <summary>
        /// Swaps the node with its parent at index/2 while the parent's total is larger. It stops
        /// at the root in slot 1, and equal totals also stop the climb.
        /// </summary>
        private void MoveUp(int index)
        {
            if (index == 1)
            {
                return;
            }
            int fa = index >> 1;
            if (m_oNode[fa].LessOrEquals(m_oNode[index]))
            {
                return;
            }
            else
            {
                CMapNode tmp = m_oNode[fa];
                m_oNode[fa] = m_oNode[index];
                m_oNode[index] = tmp;
                MoveUp(fa);
            }
        }

        /// <summary>
        /// With no children this returns at once. With only a left child it swaps at most once,
        /// because that child is a leaf. With two children it swaps with the smaller one,
        /// preferring the left on a tie, and recurses there. left | 1 equals left + 1 because left
        /// is even.
        /// </summary>
        private void MoveDown(int index)
        {
            int left = index << 1;
            int right = left | 1;
            if (left >= m_nSize)
            {
                return;
            }
            if (right >= m_nSize)
            {
                if (m_oNode[left].LessOrEquals(m_oNode[index]))
                {
                    CMapNode tmp = m_oNode[left];
                    m_oNode[left] = m_oNode[index];
                    m_oNode[index] = tmp;
                }
                return;
            }

            // Each flag is true when the node is already no larger than that child.
            bool bLeftDir = m_oNode[index].LessOrEquals(m_oNode[left]);
            bool bRightDir = m_oNode[index].LessOrEquals(m_oNode[right]);

            if (bLeftDir)
            {
                if (bRightDir)
                {
                    return;
                }
            }

            if ((!bLeftDir) && bRightDir)
            {
                CMapNode tmp = m_oNode[left];
                m_oNode[left] = m_oNode[index];
                m_oNode[index] = tmp;
                MoveDown(left);
                return;
            }

            if (bLeftDir && (!bRightDir))
            {
                CMapNode tmp = m_oNode[right];
                m_oNode[right] = m_oNode[index];
                m_oNode[index] = tmp;
                MoveDown(right);
                return;
            }
            if ((!bLeftDir) && (!bRightDir))
            {
                if (m_oNode[left].LessOrEquals(m_oNode[right]))
                {
                    CMapNode tmp = m_oNode[left];
                    m_oNode[left] = m_oNode[index];
                    m_oNode[index] = tmp;
                    MoveDown(left);
                    return;
                }
                else
                {
                    CMapNode tmp = m_oNode[right];
                    m_oNode[right] = m_oNode[index];
                    m_oNode[index] = tmp;
                    MoveDown(right);
                    return;
                }
            }

        }

        /// <summary>
        /// Returns the smallest-total node, or null when empty, and with del false only peeks.
        /// Otherwise the last node moves into slot 1, its old slot becomes null and MoveDown
        /// restores the order.
        /// </summary>
        public CMapNode Pop(bool del = true)
        {
            if (m_nSize == 1)
            {
                return null;
            }
            CMapNode ret = m_oNode[1];
            if(del == false)
            {
                return ret;
            }
            m_oNode[1] = m_oNode[m_nSize - 1];
            m_oNode[m_nSize - 1] = null;
            m_nSize--;

            if (m_nSize > 1)
            {
                MoveDown(1);
            }

            return ret;
        }

        /// <summary>
        /// Scans every stored node, independent of heap order, and returns 65535 when the queue is
        /// empty.
        /// </summary>
        public ushort GetRealMin()
        {
            ushort ret = ushort.MaxValue;
            for (int cnt = 1; cnt < m_nSize; cnt++)
            {
                if (m_oNode[cnt].Total < ret)
                {
                    ret = m_oNode[cnt].Total;
                }
            }
            return ret;
        }

        public bool Empty()
        {
            return m_nSize == 1;
        }

        private List<CMapNode> m_oNode;
        int m_nSize;
    };
}
