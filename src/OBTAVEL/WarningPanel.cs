namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// Base of Linker.WarningPanel; the game calls nothing on it.
    /// </summary>
    public class WarningPanel : MonoBehaviour
    {
    }
}
