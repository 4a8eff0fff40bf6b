/*
 * Marks a condition as an event that can be cancelled for a unit.
 */
namespace OBBENOR
{
	public abstract class CEventBase : CConditionBase 
	{
		public override bool IsEvent()						{return true;}
		abstract public bool CancelEvent(IAiUnit m_pAiUnit);
	}
}
