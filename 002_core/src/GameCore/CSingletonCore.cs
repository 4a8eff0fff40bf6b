/*
 * Holds one process-wide CCore behind a static instance and manages its lifetime. Init is a
 * coroutine: it prepares CSecTime, creates a fresh core and re-yields each step of the core's own
 * Init, so the caller must iterate it to the end before the core is ready. ProcessMsg and UnInit
 * do nothing while no core exists, and UnInit drops the reference so a later Init starts from a
 * new core.
 */
#region
using System.Collections;
using OBBENOR;
#endregion

namespace GameCore
{
    public class CSingletonCore
    {
        /// <summary>
        /// Created eagerly by the static initializer; Instance always returns this same object.
        /// </summary>
        private static readonly CSingletonCore m_Instance = new CSingletonCore();
        private CCore m_pCore;

        /// <summary>
        ///   返回CSingletonCore唯一的一个实例
        /// </summary>
        /// <returns>CSingletonCore唯一的一个实例</returns>
        public static CSingletonCore Instance()
        {
            return m_Instance;
        }

        /// <summary>
        ///   初始化Core
        /// </summary>
        /// <param name="oTableMgr">数据库表管理器</param>
        /// <param name="strResourceDirPath">资源目录路径（加密表）</param>
        /// <param name="oClientCallBack">回调接口</param>
        /// <param name="dwGameTickCount">当前系统启动至今的毫秒数</param>
        /// <param name="bIsTabFile">是否是Tab文件格式</param>
        /// <returns></returns>
        public IEnumerator Init(CTableMgr oTableMgr, string strResourceDirPath, ICoreCallBack oClientCallBack, uint dwGameTickCount, bool bIsTabFile = true,bool bIsBuildMode = false)
        {
            CSecTime.Init();
            m_pCore = new CCore();
            // The fifth argument is fixed to false here, so callers of this wrapper cannot change
            // it.
            var it = m_pCore.Init(oTableMgr, strResourceDirPath, oClientCallBack, dwGameTickCount, false, bIsTabFile, bIsBuildMode);
            while(it.MoveNext()) yield return it.Current;
            
        }

        /// <summary>
        ///   反初始化
        /// </summary>
        /// <returns></returns>
        public void UnInit()
        {
            if (m_pCore != null)
            {
                // The core is uninitialized before the reference is cleared, so a second UnInit
                // call does nothing.
                m_pCore.UnInit();
                m_pCore = null;
            }
        }


        public void ProcessMsg(uint dwGameTickCount, bool bOnlyNetMessage)
        {
            if (m_pCore != null)
                m_pCore.ProcessMsg(dwGameTickCount, bOnlyNetMessage);
        }

        public CCore Core
        {
            get
            {
                return m_pCore;
            }
            set
            {
                // Replaces the core without calling UnInit on the previous one.
                m_pCore = value;
            }
        }



        //模拟器标记添加
        public bool IsSimulator
        {
            get;
            set;
        }
    }
}
