/*
 * Area that contains every position; one shared Instance is provided, and its Center and Direction
 * keep their defaults.
 */
using System;
using GameCore;

namespace core.area
{
	/// <summary>
	/// 全体(空间描述)
	/// </summary>
	public class UniverseArea : Area
	{
		public static UniverseArea Instance = new UniverseArea();

		public override EAreaType Type
		{
			get { return EAreaType.Universe; }
		}

		public override bool Contains(FloatVector3 pos, float radius)
		{
			return true;
		}
	}
}
