/*
 * CutScene-type message that carries a cut scene name, fixed at construction and read through
 * CutSceneName.
 */
namespace GameCore
{
    using core.message;

    public class CutSceneMessage : Message
    {
        private string m_strCutSceneName;

        public CutSceneMessage(string strCutSceneName) : base(MessageType.CutScene)
        {
            this.m_strCutSceneName = strCutSceneName;
        }

        public string CutSceneName
        {
            get
            {
                return this.m_strCutSceneName;
            }
        }
    }
}
