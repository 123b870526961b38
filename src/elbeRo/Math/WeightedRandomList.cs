using System.Collections.Generic;

namespace elbeRo.Math
{
	/// <summary>
	/// Picks items with a chance proportional to their RandomWeight.
	/// </summary>
	public class WeightedRandomList<T> where T : class, IHasRandomWeight
	{
		private readonly List<T> items;
		private readonly float totalWeight;

		public WeightedRandomList(IEnumerable<T> items)
		{
			this.items = new List<T>(items);
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i] != null && this.items[i].RandomWeight > 0.0f)
				{
					totalWeight += this.items[i].RandomWeight;
				}
			}
		}

		/// <summary>
		/// The item at normalizedRandom (0 to 1, for example Random.value) of the summed weights.
		/// Items without a positive weight are never picked; null when there is nothing to pick.
		/// </summary>
		public T GetItem(float normalizedRandom)
		{
			float target = normalizedRandom * totalWeight;
			T picked = null;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] == null || items[i].RandomWeight <= 0.0f)
				{
					continue;
				}
				picked = items[i];
				target -= picked.RandomWeight;
				if (target < 0.0f)
				{
					break;
				}
			}
			return picked;
		}
	}
}
