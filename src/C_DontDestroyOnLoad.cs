/*
 * In Awake, marks its object to be kept when a new scene loads.
 */
using UnityEngine;

public class C_DontDestroyOnLoad : MonoBehaviour {

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
