/*
 * Power-up flag and duration that a merge hands to the resulting bear.
 */
using System;
[Serializable]
public class Upgrade2
{
    public bool isActive;
    public float UpgradeTime;

    public Upgrade2(bool isActive)
    {
        this.isActive = isActive;
    }
    public Upgrade2()
    {
        isActive = false;
        UpgradeTime = 0;
    }
}
