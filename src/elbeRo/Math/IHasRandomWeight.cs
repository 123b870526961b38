namespace elbeRo.Math
{
	/// <summary>
	/// An item of a <see cref="WeightedRandomList{T}"/>; a larger weight makes it more likely to be
	/// picked.
	/// </summary>
	public interface IHasRandomWeight
	{
		float RandomWeight { get; }
	}
}
