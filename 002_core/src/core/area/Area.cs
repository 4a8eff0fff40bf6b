/*
 * Abstract base for areas: subclasses define Type and Contains, and set Center and Direction
 * through protected setters.
 */
using System;
using GameCore;

namespace core.area
{
	public abstract class Area : IArea
	{
		public virtual FloatVector3 Center { get; protected set; }
		public abstract EAreaType Type { get; }

		public virtual float Direction { get; protected set; }

		public abstract bool Contains(FloatVector3 pos, float radius);
	}
}
