namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// Base of Linker.ServiceMessage; the game calls nothing on it.
    /// </summary>
    public class ServiceMessage : MonoBehaviour
    {
    }
}
