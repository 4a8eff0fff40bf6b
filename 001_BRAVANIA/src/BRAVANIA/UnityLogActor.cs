using OBBENOR;

namespace BRAVANIA
{
    /// <summary>
    /// 控制台日志行为器: writes each log line to the Unity console.
    /// </summary>
    public class UnityLogActor : ILogActor
    {
        public override string GetName()
        {
            return "UnityActor";
        }

        public override bool Log(string strLogText)
        {
            UnityEngine.Debug.Log(strLogText);
            return true;
        }
    }
}
