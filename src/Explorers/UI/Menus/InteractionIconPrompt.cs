using elbeRo.General;
using elbeRo.UI.Transition;
using Explorers.GameLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// A tap icon on the HUD that stays over a world object, such as a dinosaur, the base or a
    /// cage carrier, optionally with the number of taps still needed.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Interaction Icon Prompt")]
    public class InteractionIconPrompt : CachedMonoBehaviour
    {
        [SerializeField] private Text amountText = null;

        private AbstractTransition tween;
        private Transform attachment;

        /// <summary>
        /// The transition that brings the icon in and out.
        /// </summary>
        public AbstractTransition Tween
        {
            get
            {
                if (tween == null)
                {
                    tween = GetComponentInChildren<AbstractTransition>(true);
                }
                return tween;
            }
        }

        public void Show(Transform attachment, int amount)
        {
            this.attachment = attachment;
            SetAmount(amount);
            FollowAttachment();
            Tween.TweenIn();
        }

        /// <summary>
        /// An amount of 0 shows the icon without a number.
        /// </summary>
        public void SetAmount(int amount)
        {
            if (amountText)
            {
                amountText.enabled = amount > 0;
                amountText.text = amount.ToString();
            }
        }

        public void Hide()
        {
            Tween.TweenOut();
        }

        private void LateUpdate()
        {
            if (attachment)
            {
                FollowAttachment();
            }
        }

        /// <summary>
        /// The icon is placed where the world object appears on its parent's rect.
        /// </summary>
        private void FollowAttachment()
        {
            cachedTransform.position = attachment.gameObject.WorldToPointOnRectTransform(cachedTransform.parent as RectTransform);
        }

        private void OnReturnedToPool()
        {
            attachment = null;
        }
    }
}
