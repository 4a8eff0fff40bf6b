/*
 * Hooks every state supplies; each takes no arguments and returns nothing.
 */
namespace BRAVANIA
{
    /// <summary>
    /// 状态机的状态
    /// </summary>
    public interface IState
    {
        void Enter();
        void Exit();
        void Update();
        void FixedUpdate();
    }
}
