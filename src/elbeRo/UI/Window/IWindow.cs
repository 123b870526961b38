namespace elbeRo.UI.Window
{
	/// <summary>
	/// Marks a menu or dialog component; <see cref="MenuManager"/> finds the windows among its
	/// children by their GameObject's name.
	/// </summary>
	public interface IWindow
	{
	}
}
