/*
 * On click, loads the scene chosen in the Inspector through the base loader by name, with a fade
 * and the default duration.
 */
namespace OBTAVEL.SceneManagement
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Component for PointerClickBase which switch to scene.
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("Miscellaneous/Go To Scene Button")]
    public class GoToSceneButton : PointerClickBase
    {
        public Scenes target;

        public override void Click(PointerEventData eventData = null)
        {
            // This calls the string overload directly, so the Scenes.None check in
            // SceneLoader.SwitchToScene is not applied here.
            SceneLoaderBase.SwitchToScene(target.ToString(), TransitionMethod.Fade, -1f, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
}
