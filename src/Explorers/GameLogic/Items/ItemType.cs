/*
 * Two item kinds, Default and Reference, numbered 0 and 1.
 */
namespace Explorers.GameLogic.Items
{
	#region Enum: ItemType

	public enum ItemType
	{
        Default,
        Reference
	}

    #endregion
}
