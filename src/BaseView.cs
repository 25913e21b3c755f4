/*
 * Base MonoBehaviour for views that fixes an 800x1280 camera frame (orthographic size 1280/200 =
 * 6.4) and, on Start, unloads unused assets and keeps the screen awake.
 */
using UnityEngine;

public class BaseView : MonoBehaviour
{
    public static readonly float CameraWidth = 800f;
    public static readonly float CameraHeight = 1280f;
    public static readonly float OrthographicSize = CameraHeight / 200f;
    protected GameObject eventSystem;

    protected virtual void Start()
    {
        Resources.UnloadUnusedAssets();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
