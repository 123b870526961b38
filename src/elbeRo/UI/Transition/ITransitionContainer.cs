namespace elbeRo.UI.Transition
{
	/// <summary>
	/// A view whose transitions play together (see <see cref="TransitionContainerExtension"/>).
	/// </summary>
	public interface ITransitionContainer
	{
		AbstractTransition[] Transitions { get; }
	}
}
