namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// The transition fade; receivers such as the banner lifecycles are components on its object.
    /// </summary>
    public class ServiceFade : MonoBehaviour
    {
        /// <summary>
        /// The receiver of type T on the fade object, or null when there is no fade or no such receiver.
        /// </summary>
        public static T FindReceiver<T>() where T : Component
        {
            ServiceFade fade = FindObjectOfType<ServiceFade>();
            return fade != null ? fade.GetComponent<T>() : null;
        }
    }
}
