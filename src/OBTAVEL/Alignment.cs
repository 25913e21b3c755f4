namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// Base of Linker.Alignment; the game calls nothing on it.
    /// </summary>
    public class Alignment : MonoBehaviour
    {
    }
}
