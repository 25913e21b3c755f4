namespace OBTAVEL
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Passes its Toggle's value changes to a handler, with itself as the sender.
    /// </summary>
    public class ChangeToggle : MonoBehaviour
    {
        public Action<ChangeToggle, bool> onChange;

        public void Change(bool isOn)
        {
            if (onChange != null)
                onChange(this, isOn);
        }
    }
}
