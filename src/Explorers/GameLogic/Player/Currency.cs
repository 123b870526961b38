/*
 * Currency kinds numbered 0 to 2, passed to IPlayer's credit methods.
 */
namespace Explorers.GameLogic.Player
{
	#region Enum: Currency

	[System.Flags]
	public enum Currency
	{
		Coins          = 0,
		BluePrints     = 1,
		GlowingFruits  = 2
	}

	#endregion
}
