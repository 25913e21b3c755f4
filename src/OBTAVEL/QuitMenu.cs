namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// Base of Linker.QuitMenu; the game calls nothing on it.
    /// </summary>
    public class QuitMenu : MonoBehaviour
    {
    }
}
