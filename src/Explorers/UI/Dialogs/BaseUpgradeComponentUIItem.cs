/*
 * Fills one list entry from a base upgrade component, looking up its title and description through
 * the Localizer and applying its icon sprite.
 */
using Explorers.GameLogic.BaseUpgrades;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Dialogs
{
    /// <summary>
    /// One entry of the component list in the <see cref="BaseUpgradeDialog"/>.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Dialogs/UI: Base Upgrade Component Item")]
    public class BaseUpgradeComponentUIItem : MonoBehaviour
    {
        /// <summary>
        /// The three references are set in the inspector, and Show writes to all of them.
        /// </summary>
        [SerializeField, VerifyNotNull] private Text titleText = null;
        [SerializeField, VerifyNotNull] private Text descriptionText = null;
        [SerializeField, VerifyNotNull] private Image icon = null;

        /// <summary>
        /// Each call overwrites all three, so an item can be reused for another component.
        /// </summary>
        public void Show(AbstractBaseUpgradeComponent component)
        {
            titleText.text = Localizer.Get(component.TitleLoca);
            descriptionText.text = Localizer.Get(component.DescriptionLoca);
            icon.ApplySprite(component.Icon);
        }
    }
}
