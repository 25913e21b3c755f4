/*
 * Switches to a scene chosen in the Inspector when Escape is pressed, and registers with
 * KeyListener only while the component is enabled.
 */
namespace OBTAVEL.SceneManagement
{
    using UnityEngine;

    /// <summary>
    /// Switching back to another scene by pressing Escape key.
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("Miscellaneous/Switch Back To Scene", 100)]
    public class SwitchBackToScene : MonoBehaviour
    {
        /// <summary> Change scene when Escape is pressed. </summary>
        [Header("Call change scene on press Escape")]
        public Scenes target_scene;

        private void OnEnable() { KeyListener.AddKey(KeyCode.Escape, ProcessKey); }

        private void OnDisable() { KeyListener.OnKeyPressed -= ProcessKey; }

        /// <summary>
        /// Processing Back key.
        /// </summary>
        /// <param name="key">Pressed key</param>
        public void ProcessKey(KeyCode key)
        {
            // Only Escape triggers the switch; any other key passed in is ignored.
            if (key == KeyCode.Escape)
                Action();
        }

        /// <summary> Switches to the target scene. </summary>
        public void Action()
        {
            // Uses the default fade transition and single-scene load mode; a target of None is
            // logged as an error by SceneLoader and nothing loads.
            OBTAVEL.SceneLoader.SwitchToScene(target_scene);
        }
    }
}
