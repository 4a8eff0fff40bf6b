/*
 * Base for scene controllers that run a scene's logic through an AI instance hosted by the core's
 * AI controller. Init creates that AI under the name the subclass supplies, passing the controller
 * itself as the AI's unit, then starts it. The returned ID is kept in m_dwSceneAiID and reused by
 * FireEvent, StopAi and UnInit. Scene event hooks are empty virtual methods for subclasses to
 * override.
 */
using System;
using OBBENOR;
using core.message;
namespace GameCore
{
    public abstract class CSceneController : IAiUnit
    {
        #region members
        public CCore m_pCore;
        public CScene m_pScene;
        /// <summary>
        /// Zero means no AI has been created; FireEvent refuses to fire while it is zero.
        /// </summary>
        public UInt32 m_dwSceneAiID;
        #endregion

        public CSceneController(CCore pCore, CScene pScene)
        {
            m_pCore = pCore;
            m_pScene = pScene;
            m_dwSceneAiID = 0;
        }
        public CScene Scene { get { return m_pScene; } }

        public bool Init()
        {
            if (false == this.StartAi(GetAiName()))
            {
                return false;
            }
            return true;
        }
        public void UnInit()
        {
            this.StopAi();
            this.m_pCore.AiController.RemoveAi(m_dwSceneAiID);
            // Subclass cleanup runs only after the AI has been stopped and removed.
            this._UnInit();
        }

        #region interface for subclass
        protected abstract string GetAiName();

        protected abstract void _UnInit();

        #endregion

        public bool StartAi(string strAiName)
        {
            m_dwSceneAiID = this.m_pCore.AiController.CreateAi(strAiName, this);
            // CreateAi signals failure with 0; if Start fails afterwards, the nonzero ID stays
            // stored.
            if (0 == m_dwSceneAiID)
            {
                return false;
            }
            if (false == this.m_pCore.AiController.Start(m_dwSceneAiID))
            {
                return false;
            }
            return true;
        }
        public void StopAi()
        {
            this.m_pCore.AiController.Stop(m_dwSceneAiID);
        }

        public bool FireEvent(string strEventName)
        {
            if (0 == m_dwSceneAiID)
            {
                return false;
            }
            return this.m_pCore.AiController.FireEvent(m_dwSceneAiID, strEventName);
        }

        #region event handler
        public virtual void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
        }
        public virtual void OnAfterLeaveScene(UInt16 wMapID)
        {
        }
        public virtual void OnHeroDead(CUnit pUnit)
        {
        }
        #endregion

    }
}
