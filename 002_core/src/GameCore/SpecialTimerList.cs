/*
 * Three timers that read the current scene from the core singleton on every access. The door
 * change and unit timers buffer work in a list and handle the oldest entry once per tick,
 * spreading a burst of events or unit creations over several ticks. While no scene exists they do
 * nothing and keep their queues. The scene keep timer fires once: it marks the scene timed out,
 * posts a SceneTimeoutMessage and fires SceneTimeout on the controller unless StopPost was called
 * first, then kills itself.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// 隧道切换定时器
    /// 防止出现快速进入退出隧道导致旋转次数混乱
    /// </summary>
    public class CDoorChangeTimer : CTimer
    {
        /// <summary>
        /// 需要处理的坐标切换事件信息将会被压进一个buffer队列中
        /// 定时器每次触发取出一个发送
        /// </summary>
        private List<CDoorChangeEvent> infoList = new List<CDoorChangeEvent>();

        public CDoorChangeTimer()
        {
            
        }


        /// <summary>
        /// At most one event is posted per tick, first in first out, and with no scene the queue is
        /// kept rather than cleared.
        /// </summary>
        public override void OnTimer()
        {
            if( this.Scene == null)
            {
                return;
            }
            if (this.infoList.Count == 0)
            {
                return;
            }
            CSingletonCore.Instance().Core.EventHandler.PostEvent(infoList[0]);
            infoList.RemoveAt(0);
        }

        public CScene Scene{
            get{
                return CSingletonCore.Instance().Core.Scene;
            }
        }

        /// <summary>
        /// An open event cancels the earliest pending close event for the same door: that close is
        /// removed and the open is not queued, so a quick close then open never reaches the
        /// handler. Close events, and open events with no pending close, are appended.
        /// </summary>
        public void AddEvent(CDoorChangeEvent dEv)
        {
            if( !dEv.IsClose )
            {
                for (int i = 0; i < this.infoList.Count; i++)
                {
                    if (this.infoList[i].IsClose && this.infoList[i].DoorID == dEv.DoorID)
                    {
                        this.infoList.RemoveAt(i);
                        return;
                    }
                }
            } 
            this.infoList.Add(dEv);
        }
    }

    /// <summary>
    /// Unit通知定时器
    /// 客户端收到单位被创建后开始加载单位模型等资源
    /// 如果在短时间内收到过多的单位创建消息
    /// 可能造成客户端卡顿
    /// 故将所有创建消息压入缓冲区
    /// 由此定时器处理
    /// </summary>
    public class CAddUnitTimer : CTimer
    {
        /// <summary>
        /// 所有被缓存的要搜加的单位的队列
        /// </summary>
        private List<CUnit> unitList = new List<CUnit>();
        public CAddUnitTimer()
        {

        }
        /// <summary>
        /// The unit is really added to the scene at the position AddUnit stored on it.
        /// </summary>
        public override void OnTimer()
        {
            if (this.Scene == null)
            {
                return;
            }
            if (this.unitList.Count == 0)
            {
                return;
            }
            Scene.RealAddUnit(unitList[0], unitList[0].Position.Coordinate, unitList[0].Position.FaceTo);
            // The flag may have been set by ActivateUnAddedNpc while the unit waited, so
            // OnActivate fires only once the unit is actually in the scene.
            if (unitList[0].m_bNeedActivate)
            {
                unitList[0].UnitAiMgr.FireEvent("OnActivate");
            }
            
            unitList.RemoveAt(0);
        }

        /// <summary>
        /// 场景对象
        /// </summary>
        public CScene Scene
        {
            get
            {
                return CSingletonCore.Instance().Core.Scene;
            }
        }

        /// <summary>
        /// 添加单位到创建队列
        /// </summary>
        /// <param name="oUnit">单位对象</param>
        /// <param name="oVector3">单位位置</param>
        /// <param name="fFaceTo">单位朝向</param>
        public void AddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo)
        {
            // The position is stored on the unit now because OnTimer reads it back from the unit
            // when the real add happens.
            oUnit.SetPosition(oVector3, fFaceTo, 0u);
            unitList.Add(oUnit);
        }


        public void ActivateUnAddedNpc(uint unitID)
        {
            // Marks every queued unit with this ID, and units already added to the scene are not
            // affected.
            for (int i = 0; i < unitList.Count; i++)
            {
                CUnit npc = unitList[i];
                if (npc.UnitID == unitID)
                {
                    npc.m_bNeedActivate = true;
                }
            }
        }


        public int GetBufferCount()
        {
            if (unitList.Count == 0)
            {
                return 0;
            }
            return unitList.Count;
        }
    }

    /// <summary>
    /// One-shot scene time limit timer that kills itself on its first tick whether or not it posted
    /// anything.
    /// </summary>
    public class CSceneKeepTimer : CTimer
    {
        private bool m_bStopPost = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CSceneKeepTimer()
        {

        }

        public override void OnTimer()
        {
            if (Scene == null)
            {
                // With no scene the timer is removed without marking anything.
                CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
                return;
            }
            // Set even after StopPost, which only suppresses the message and the controller event.
            Scene.IsSceneTimeOut = true;
            SceneTimeoutMessage message = new SceneTimeoutMessage();
            if (!m_bStopPost)
            {
                Scene.Core.MessageDispatcher.PostMessage(message);
                if (Scene.SceneController != null)
                {
                    Scene.SceneController.FireEvent("SceneTimeout");
                }
            }
            
            CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
        }

        public void StopPost()
        {
            // A scene must exist here, as the getter result is used without a check, and the
            // remaining time is saved before posting is suppressed.
            Scene.m_nStopSceneTime = Scene.GetRemainTime();
            m_bStopPost = true;
        }

        /// <summary>
        /// 场景对象
        /// </summary>
        public CScene Scene
        {
            get
            {
                return CSingletonCore.Instance().Core.Scene;
            }
        }
    }
}
