namespace OBTAVEL.Localization
{
    using UnityEngine;

    /// <summary>
    /// Base of Linker.SlidingPanel; the game calls nothing on it.
    /// </summary>
    public class SlidingPanel : MonoBehaviour
    {
    }
}
