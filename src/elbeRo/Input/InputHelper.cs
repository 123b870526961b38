using UnityEngine;

namespace elbeRo.Input
{
	/// <summary>
	/// Access to the device input.
	/// </summary>
	public static class InputHelper
	{
		/// <summary>
		/// The touches of the current frame.
		/// </summary>
		public static Touch[] Touches
		{
			get { return UnityEngine.Input.touches; }
		}
	}
}
