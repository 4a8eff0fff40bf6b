/*
 * Carries a reply that holds a list of RoleQueueInfo entries and converts it to and from an octet
 * stream. Marshal and UnMarshal each pass the whole list to COctetsStream in one call, so the
 * per-element encoding is handled by that stream and by RoleQueueInfo. Clone works by writing this
 * object into a fresh stream and reading it back into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;

// 获得排队队列列表回复
public class GetQueueListRes : CData
{
	/// <summary>
	/// The constructor creates this list and Clear only empties it, so for instances built here the
	/// reference is not null.
	/// </summary>
	public List<RoleQueueInfo> 		m_oRoleQueueInfoVector;




	public GetQueueListRes()
	{
		m_oRoleQueueInfoVector = new List<RoleQueueInfo>();
	}

	public override void Clear()
	{
		m_oRoleQueueInfoVector.Clear();
	}
	public override CData CreateData()
	{
		return new GetQueueListRes();
	}

	// 克隆自身的拷贝
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	// 进行编码操作，将变量按照某种规则放如Octets中，以便跨网络传输
	override public IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oRoleQueueInfoVector);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The list is passed without ref, so decoded entries go into the existing list instance
		// and the instance is not replaced.
		oct.UnMarshal(m_oRoleQueueInfoVector);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("GetQueueListRes{");
		oct.Marshal("m_oRoleQueueInfoVector = ");
		oct.Marshal(m_oRoleQueueInfoVector);
		oct.Marshal("}");

		return sb;
	}
}
