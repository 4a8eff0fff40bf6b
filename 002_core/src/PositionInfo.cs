/*
 * Describes one unit's movement: current position, target, speed, move state, facing angle and two
 * flags. The two FloatVector3 fields are objects created once in the constructor; Clear and
 * UnMarshal update them in place, while the scalar fields are read by ref. Marshal and UnMarshal
 * list the seven fields in the same order, which is the layout the stream carries.
 */
using OBBENOR;

public class PositionInfo : CData
{
	public FloatVector3 m_oPos;
	public FloatVector3 m_oTarget;
	public float m_fSpeed;
	public EMoveState m_eMoveState;
	public float m_fFaceTo;
	public bool m_bIsNerverRotate;
	public bool m_bIsServerUnit;

	public PositionInfo()
	{
		m_oPos = new FloatVector3();
		m_oTarget = new FloatVector3();
		m_fSpeed = 0;
		// Walk is the default move state both here and after Clear.
		m_eMoveState = EMoveState.MOVE_STATE_WALK;
		m_fFaceTo = 0;
		m_bIsNerverRotate = false;
		m_bIsServerUnit = false;
	}

	public override void Clear()
	{
		m_oPos.Clear();
		m_oTarget.Clear();
		m_fSpeed = 0;
		m_eMoveState = EMoveState.MOVE_STATE_WALK;
		m_fFaceTo = 0;
		m_bIsNerverRotate = false;
		m_bIsServerUnit = false;
	}

	public override CData CreateData()
	{
		return new PositionInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_oPos);
		s.Marshal(m_oTarget);
		s.Marshal(m_fSpeed);
		s.Marshal(m_eMoveState);
		s.Marshal(m_fFaceTo);
		s.Marshal(m_bIsNerverRotate);
		s.Marshal(m_bIsServerUnit);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// The vectors are filled in place, so they must already exist; the constructor ensures
		// this.
		s.UnMarshal(m_oPos);
		s.UnMarshal(m_oTarget);
		s.UnMarshal(ref m_fSpeed);
		s.UnMarshal(ref m_eMoveState);
		s.UnMarshal(ref m_fFaceTo);
		s.UnMarshal(ref m_bIsNerverRotate);
		s.UnMarshal(ref m_bIsServerUnit);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PositionInfo{");
		s.Marshal("m_oPos = ");
		s.Marshal(m_oPos);
		s.Marshal(", ");
		s.Marshal("m_oTarget = ");
		s.Marshal(m_oTarget);
		s.Marshal(", ");
		s.Marshal("m_fSpeed = ");
		s.Marshal(m_fSpeed);
		s.Marshal(", ");
		s.Marshal("m_eMoveState = ");
		// The move state appears in the text by its enum name.
		s.Marshal(m_eMoveState.ToString());
		s.Marshal(", ");
		s.Marshal("m_fFaceTo = ");
		s.Marshal(m_fFaceTo);
		s.Marshal(", ");
		s.Marshal("m_bIsNerverRotate = ");
		s.Marshal(m_bIsNerverRotate);
		s.Marshal(", ");
		s.Marshal("m_bIsServerUnit = ");
		s.Marshal(m_bIsServerUnit);
		s.Marshal("}");
		return sb;
	}
}
