/*
 * Wraps a delegate as a process step. Each Update calls Action if one is set and then calls
 * Succeed, even when Action is null.
 */
using System;

namespace core.process {

    /// <summary>
    /// 执行特定委托方法的进程.
    /// </summary>
    public class ActionProcess : Process
    {
        public delegate void ActionDelegate();

        public ActionDelegate Action { get; set; }

        public ActionProcess(ActionDelegate action = null)
        {
            Action = action;
        }

        public override void Update(UInt32 elapsedMS)
        {            
            if(Action != null)
            {
                Action();
            }

            // Not reached if Action throws, because the exception leaves Update first.
            Succeed();
        }
    }
}
