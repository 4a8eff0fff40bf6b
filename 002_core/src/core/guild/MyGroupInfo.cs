/*
 * Plain holder for a group's leader ID, name and member list.
 */
using System.Collections.Generic;
using GameCore;

namespace core.guild
{
	public class MyGroupInfo
	{
		public ulong groupLeaderID;
		public string groupName;
		public List<CollectionClientMember> groupMembers;

		public MyGroupInfo(ulong leaderID, string name, List<CollectionClientMember> members)
		{
			groupLeaderID = leaderID;
			groupName = name;
			// Keeps the caller's list reference rather than a copy.
			groupMembers = members;
		}
		
	}
}
