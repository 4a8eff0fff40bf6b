/*
 * Pairs a movement state with the position where the move ends. A new instance defaults to
 * standing, and ToString prints only the end position's x and z.
 */
namespace GameCore
{
    public class CMoveState
    {
        public EMoveState m_nState;
        public FloatVector3 m_oEndpos;

        public override string ToString()
        {
            return "[ State "+m_nState+" | "+m_oEndpos.m_fX.ToString()+", "+m_oEndpos.m_fZ.ToString()+"]";
        }

        public CMoveState()
        {
            m_nState = EMoveState.MOVE_STATE_STAND;
            m_oEndpos = new FloatVector3();
        }

        public CMoveState(EMoveState argA,FloatVector3 argB)
        {
            m_nState = argA;
            m_oEndpos = argB;
        }
    }
}
