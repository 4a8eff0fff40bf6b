using System.Collections.Generic;
using System.Diagnostics;

namespace core.unit
{
	/// <summary>
	/// 分段属性
	/// </summary>
	public class SegmentalAttribute
	{
        public SegmentalAttribute(IAttributes attributes, EAttribute type)
		{
			this.attributes = attributes;
			this.type = type;
            Fences = new List<int>();
		}

		/// <summary>
		/// 分界线
		/// </summary>
        public List<int> Fences
        {
			get { return fences; }
            set {
                // The setter sorts the list it is given in place, which also reorders the caller's
                // list; segment lookups rely on ascending order.
                fences = value;
                if (fences != null)
                {
                    fences.Sort();
                }
            }
        }

		/// <summary>
		/// 当前段
		/// </summary>
		public int CurrentSegment
		{
			get
			{
				if (this.Fences != null)
				{
					int value = this.attributes[this.type];
					// Scans from the highest fence down. With fences [0,100,200] a value of 150
					// gives 2, 250 gives 3, and 50 gives 1.
					for (int i = this.Fences.Count - 1; i >= 0; i--)
					{
						if (value > this.Fences[i])
						{
							return i + 1;
						}
					}
					// A positive value below every fence is segment 1; zero or negative is segment
					// 0.
					if (value > 0)
					{
						return 1;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// 当前段进度
		/// </summary>
		public float CurrentPercent
		{
			get
			{
				const float result = 0;
                if (this.fences != null)
                {
                    int currentSegment = this.CurrentSegment;
                    if (currentSegment == 0)
                    {
                        return 0.0f;
                    }
                    // The top segment counts as full.
                    if (currentSegment >= fences.Count)
                    {
                        return 1.0f;
                    }
                    int nextFence = fences[currentSegment];
                    int value = attributes[type];
                    int prvFence = fences[currentSegment - 1];
                    // A positive value below every fence has no progress yet.
                    if (value < prvFence)
                    {
                        return 0.0f;
                    }
                    // Progress between the enclosing fences. With fences [0,100,200] and value 150,
                    // segment 2 gives (150-100)/(200-100) = 0.5.
                    return ((float)(value - prvFence)) / (float)(nextFence - prvFence);
                }
				return result;
			}
		}

		/// <summary>
		/// 修改某段
		/// </summary>
		/// <param name="index">段</param>
		/// <param name="fence">属性值</param>
		/// <returns>修改后新的段</returns>
		public int SetFence(int index, int fence)
		{
			// An out-of-range index returns -1 and leaves the fences unchanged.
			if (index < this.Fences.Count)
			{
				this.fences[index] = fence;
				this.fences.Sort();

				// 考虑到修改段会改变段之间的顺序
				// 因此index在修改fence后发生改变
				// fence值不会改变
				// 检查index和fence，获取到修改后的index
				if (this.fences[index] == fence)
				{
					return index;
				}
				for (int i = this.fences.Count - 1; i >= 0; i--)
				{
					if (this.fences[i] == fence)
					{
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// 添加新段
		/// </summary>
		/// <param name="fence">属性值</param>
		/// <returns>添加完毕后当前的段</returns>
		public int AddFence(int fence)
		{
			this.fences.Add(fence);
			this.fences.Sort();
			for (int i = this.fences.Count - 1; i >= 0; i--)
			{
				if (this.fences[i] == fence)
				{
					return i;
				}
			}
			// Never reached, because the value was just added.
			Debug.Assert(false);
			return -1;
		}

		/// <summary>
		/// 删除段
		/// </summary>
		public void RemoveFence(int fence)
		{
			// Removes only the first matching value.
			this.fences.Remove(fence);
		}

		/// <summary>
		/// 删除段
		/// </summary>
		public void RemoveFenceAt(int index)
		{
			this.fences.RemoveAt(index);
		}
       

		private IAttributes attributes;
		private EAttribute type;
        private List<int> fences;
	}
}
