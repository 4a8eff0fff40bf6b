/*
 * Finite state machine in which ChangeState only queues the next state and Update applies the
 * swap, calling Exit on the old state and Enter on the new one. A change committed while the
 * current state updates is swapped in at the end of that Update, and its Enter runs at the start
 * of the next Update. States in MustChangeStateList always get through. While a
 * ChangeBySelfStateList state is current or queued, requests from outside Update are ignored.
 */
using System.Collections.Generic;

namespace BRAVANIA
{
    /// <summary>
    /// 状态机
    /// </summary>
    public class StateMachine
    {

        /// <summary>
        /// 设置或获取当前的状态
        /// </summary>
        public IState CurrentState { get; set; }
        /// <summary>
        /// 设置或获取之前的状态
        /// </summary>
        public IState PreviousState { get; set; }
        /// <summary>
        /// 设置或获取下一状态
        /// </summary>
        public IState NextState { get; set; }
        /// <summary>
        /// 设置或获取全局状态，全局状态适合一些特殊的，与状态无关的行为
        /// </summary>
        public IState GlobalState { get; set; }

        /// <summary>
        /// Set when the queued state should be applied. It also stays set after a late swap so that
        /// the next Update calls Enter.
        /// </summary>
        private bool m_ExecutionChange = false;
        /// <summary>
        /// True during Update, so a state that changes state from inside its own Update bypasses
        /// the ChangeBySelfStateList lock.
        /// </summary>
        private bool m_isUpdating = false;

        //受状态机影响的State状态
        public List<IState> ChangeBySelfStateList = new List<IState>();

        //不受状态机影响的State状态
        public List<IState> MustChangeStateList = new List<IState>();

        /// <summary>
        /// 更新当前状态
        /// </summary>
        public void Update()
        {
            m_isUpdating = true;
            if (this.GlobalState != null)
                this.GlobalState.Update();

            // Applies a committed change. PreviousState is left unchanged on this path, and if
            // nothing was queued the current state's Enter runs again.
            if (m_ExecutionChange)
            {
                if (this.NextState != null)
                {
                    if (this.CurrentState != null)
                        this.CurrentState.Exit();
                    this.CurrentState = this.NextState;
                    this.NextState = null;
                }
                if (this.CurrentState != null)
                    this.CurrentState.Enter();
                m_ExecutionChange = false;
            }

            if (this.CurrentState != null)
                this.CurrentState.Update();


            // Handles a change committed during CurrentState.Update: Exit and swap now, but leave
            // the flag set so the next Update calls Enter on the new state.
            if (m_ExecutionChange)
            {
                if (this.NextState == null)
                {
                    m_ExecutionChange = false;
                }
                else
                {
                    this.CurrentState.Exit();
                    this.PreviousState = this.CurrentState;
                    this.CurrentState = this.NextState;
                    this.NextState = null;
                }
            }
           
            m_isUpdating = false;
        }

        public void FixedUpdate()
        {
            if (this.GlobalState != null)
                this.GlobalState.FixedUpdate();

            if (this.CurrentState != null)
                this.CurrentState.FixedUpdate();
        }


        /// <summary>
        /// 切换状态
        /// </summary>
        public void ChangeState(IState state, bool immediately = false)
        {
            //不受状态机影响的State状态
            foreach (var item in MustChangeStateList)
            {
                if (item == state)
                {
                    this.NextState = state;
                    m_ExecutionChange = true;
                    return;
                }
            }

            if (!m_isUpdating)
            {
                foreach (var item in ChangeBySelfStateList)
                {
                    if (item == this.CurrentState || item == this.NextState)
                    {
                        return;
                    }
                }
            }

            // Ordinary requests are dropped once a change is committed. With immediately false,
            // the state only waits in NextState, replacing any earlier queued one, until
            // ExecutionChange commits it.
            if (state != null && false == m_ExecutionChange)
            {
                this.NextState = state;
                m_ExecutionChange = immediately;
            }
        }

        public void ExecutionChange()
        {
            if (this.NextState != null)
                m_ExecutionChange = true;
        }

        public bool HasWaitState()
        {
            return !(null == NextState);
        }

        public IState GetWaitState()
        {
            return NextState;
        }

       
    }
}
