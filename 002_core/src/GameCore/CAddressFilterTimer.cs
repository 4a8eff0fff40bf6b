/*
 * Timer that forwards each firing to the core's OnAddressFilterTimer; m_pCore must be assigned
 * before it fires.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CAddressFilterTimer : CTimer
    {
        public CCore m_pCore;
        public override void OnTimer()
        {
            m_pCore.OnAddressFilterTimer();
        }
        
    }
}
