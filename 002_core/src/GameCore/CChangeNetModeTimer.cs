/*
 * Timer holding a core reference whose OnTimer does nothing when it fires.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CChangeNetModeTimer : CTimer
    {
        public CCore m_pCore;
        public override void OnTimer()
        {

        }
    }
}
