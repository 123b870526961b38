using UnityEngine;

using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.Items
{
    /// <summary>
    /// Item component of currency items: collecting the item adds its count to this currency.
    /// </summary>
    public class CurrencyComponent : ScriptableObject
    {
        [SerializeField]
        private Currency currency;

        public Currency Currency
        {
            get { return currency; }
        }
    }
}
