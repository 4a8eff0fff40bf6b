/*
 * Pools objects of type T: GetObj hands out a free object, creating one through the factory
 * delegate given to Init when none is free, and Release puts an object back on the free list. Init
 * must run before GetObj so that the factory is set. Passing true to Init adds a lock around each
 * list operation in GetObj and Release.
 */
using System.Collections.Generic;
using System.Linq;

namespace OBBENOR
{
    public class CCacheObjMgr<T>
    {
        /// <summary>
        /// Every object the factory has created since the last UnInit; within this class objects
        /// are only ever added here, until Clear empties the list.
        /// </summary>
        LinkedList<T> m_oVecAllObj;
        LinkedList<T> m_oVecFreeObj;
        CThreadLock m_pThreadLock;
        bool m_bInit;
        CreateCacheObj m_oCreateCacheObj;

        // 构造
        public CCacheObjMgr()
        {
            m_oVecAllObj = new LinkedList<T>();
            m_oVecFreeObj= new LinkedList<T>();
            m_pThreadLock = null;
            m_bInit = false;
        }

        // 初始化
        public bool Init(bool bMultiThreading,CreateCacheObj oCreateCacheObj)
        {
            // Clears both lists and drops any old lock first, so a second Init starts from an
            // empty pool.
            UnInit();
            if (bMultiThreading)
            {
                m_pThreadLock = new CThreadLock();
            }
            m_oCreateCacheObj = oCreateCacheObj;
            m_bInit = true;
            return true;
        }

        // 卸载
        public void UnInit()
        {
            m_oVecAllObj.Clear();
            m_oVecFreeObj.Clear();
            m_pThreadLock = null;
            m_bInit = false;
        }

        // 获取对象
        public T GetObj()
        {
            if (m_pThreadLock != null)
            {
                m_pThreadLock.Lock();
            }
            // When the free list is empty, one new object is created and recorded in both lists,
            // so the take below always finds an element.
            if (m_oVecFreeObj.Count == 0)
            {
                T pNewObj = (T)m_oCreateCacheObj();
                m_oVecAllObj.AddLast(pNewObj);
                m_oVecFreeObj.AddLast(pNewObj);
            }
            T pT = m_oVecFreeObj.First();
            m_oVecFreeObj.RemoveFirst();
            if (m_pThreadLock != null)
            {
                m_pThreadLock.UnLock();
            }
            return pT;
        }

        // 释放对象
        public void Release(T pObj)
        {
            if (pObj == null)
                return;
            if (m_pThreadLock != null)
            {
                m_pThreadLock.Lock();
            }
            // Returned objects go to the end while GetObj takes from the front, so free objects
            // are reused in first-in, first-out order.
            m_oVecFreeObj.AddLast(pObj);
            if (m_pThreadLock != null)
            {
                m_pThreadLock.UnLock();
            }
        }
    }
}
