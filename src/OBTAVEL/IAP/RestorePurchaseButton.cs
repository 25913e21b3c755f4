/*
 * Offers a button that asks the billing module to restore earlier purchases, only on iPhone
 * players; on any other platform the object deactivates itself during Awake.
 */
namespace OBTAVEL.IAP
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Compontent for performing restore purchased products results.
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Restore iOS Purchase Button")]
    public class RestorePurchaseButton : PointerClickBase
    {
        /// <summary>
        /// The base Awake runs only on iPhone, so on other platforms the base setup is skipped
        /// before the object is disabled.
        /// </summary>
        protected new void Awake()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                base.Awake();
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }

        /// <summary> Invoke restoring products. </summary>
        public override void Click(PointerEventData eventData = null)
        {
            BillingManagerBase.RestoreProducts();
        }
    }
}
