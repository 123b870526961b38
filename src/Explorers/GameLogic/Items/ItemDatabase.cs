using elbeRo.Database;

namespace Explorers.GameLogic.Items
{
    /// <summary>
    /// Database of the item assets, through which saved item records find their item again.
    /// </summary>
    public sealed class ItemDatabase : AbstractGenericObjectDatabase<ItemSettings>
    {
    }
}
