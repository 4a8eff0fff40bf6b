/*
 * Area formed as the union of child areas: a point with a given radius is inside when any child
 * contains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCore;

namespace core.area
{
	public class MultiArea : Area
	{
		public override EAreaType Type
		{
			get { return EAreaType.MultiArea; }
		}

		/// <summary>
		/// The list is exposed and can change after construction, through Add, AddRange or the list
		/// itself.
		/// </summary>
		public List<IArea> Areas { get; private set; }

		/// <summary>
		/// Center and Direction are not set here, so they keep their defaults.
		/// </summary>
		public MultiArea()
		{
			Areas = new List<IArea>();
		}

		public MultiArea(IArea area)
		{
			Areas = new List<IArea>();
			Areas.Add(area);
		}

		public MultiArea(IArea area1, IArea area2)
		{
			Areas = new List<IArea>();
			Areas.Add(area1);
			Areas.Add(area2);
		}

		public MultiArea(IArea area1, IArea area2, IArea area3)
		{
			Areas = new List<IArea>();
			Areas.Add(area1);
			Areas.Add(area2);
			Areas.Add(area3);
		}

		public MultiArea(IArea[] area)
		{
			Areas = new List<IArea>();
			Areas.AddRange(area);
		}

		public void Add(IArea area)
		{
			Areas.Add(area);
		}

		public void AddRange(IEnumerable<IArea> area)
		{
			Areas.AddRange(area);
		}

		/// <summary>
		/// Children are tested in list order and the loop stops at the first hit; an empty
		/// MultiArea contains nothing.
		/// </summary>
		public override bool Contains(FloatVector3 pos, float radius)
		{
			for (int i = 0; i < Areas.Count; ++i)
			{
				if (Areas[i].Contains(pos, radius))
				{
					return true;
				}
			}
			return false;
		}

		public override string ToString()
		{
			return string.Format("MultiArea(Count = {0})", Areas.Count);
		}
	}
}
