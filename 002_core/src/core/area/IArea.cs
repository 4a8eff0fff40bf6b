/*
 * Describes a shaped region: each IArea exposes its kind, center and facing, and Contains tests a
 * position, together with a radius, against that region.
 */
using System;
using GameCore;

namespace core.area
{
	public enum EAreaType
	{
		Circle,
		Pie,
		Rectangle,
		Ring,
		Sector,

		Universe,
		LastArea,
		MultiArea,
		SingleUnit,
		BattleRole,
		AccountRole
	}

	public interface IArea
	{
		EAreaType Type
		{
			get;
		}

		FloatVector3 Center
		{
			get;
		}

		float Direction
		{
			get;
		}

		/// <summary>
		/// 判断点是否在area内
		/// </summary>
		/// <param name="pos">待检测的点</param>
		bool Contains(FloatVector3 pos, float radius);
	}
}
