/*
 * Keeps one shared instance that maps every Achievment value to a string identifier, plus an
 * inspector list of achievement items that each carry a flag. Awake publishes the instance, and
 * f_Start fills the dictionary, so any lookup in md_AchivID before f_Start has run finds no entry.
 * f_AddAcvhievment works only on ml_AchivsStans: it clears each item's isLoadToGPGS flag and never
 * reads the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;

public class C_Achievment : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several instances awake, the last one to do so is the one stored
    /// here.
    /// </summary>
    public static C_Achievment Instance;
    /// <summary>
    /// Filled in the inspector. Of the code here, only f_AddAcvhievment reads or writes it.
    /// </summary>
    public List<AchievmentItem> ml_AchivsStans = new List<AchievmentItem>();
    /// <summary>
    /// Stays empty until f_Start runs, and after that holds 33 entries: the 29 bear members and the
    /// four named ones.
    /// </summary>
    public Dictionary<Achievment, string> md_AchivID = new Dictionary<Achievment, string>();
    #region SetAchievment
    /// <summary>
    /// Underlying values follow declaration order from 0 (bear1 is 0, Vek20 is 32), so reordering
    /// members changes each member's number. The fourth member is spelled baer4, and f_Start uses
    /// that same spelling.
    /// </summary>
    public enum Achievment
    {
        bear1,
        bear2,
        bear3,
        baer4,
        bear5,
        bear6,
        bear7,
        bear8,
        bear9,
        bear10,
        bear11,
        bear12,
        bear13,
        bear14,
        bear15,
        bear16,
        bear17,
        bear18,
        bear19,
        bear20,
        bear21,
        bear22,
        bear23,
        bear24,
        bear25,
        bear26,
        bear27,
        bear28,
        bear29,
        antichnost,
        SredVeka,
        Renesans,
        Vek20,
    };
    #endregion
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Uses indexer assignment rather than Add, so calling it again overwrites the same 33 keys
    /// instead of throwing on duplicates.
    /// </summary>
    public void f_Start()
    {
        #region GPGSinit
        md_AchivID[Achievment.bear1] = "ACHIEVEMENT_ID_BEAR1";
        md_AchivID[Achievment.bear2] = "ACHIEVEMENT_ID_BEAR2";
        md_AchivID[Achievment.bear3] = "ACHIEVEMENT_ID_BEAR3";
        md_AchivID[Achievment.baer4] = "ACHIEVEMENT_ID_BEAR4";
        md_AchivID[Achievment.bear5] = "ACHIEVEMENT_ID_BEAR5";
        md_AchivID[Achievment.bear6] = "ACHIEVEMENT_ID_BEAR6";
        md_AchivID[Achievment.bear7] = "ACHIEVEMENT_ID_BEAR7";
        md_AchivID[Achievment.bear8] = "ACHIEVEMENT_ID_BEAR8";
        md_AchivID[Achievment.bear9] = "ACHIEVEMENT_ID_BEAR9";
        md_AchivID[Achievment.bear10] = "ACHIEVEMENT_ID_BEAR10";
        md_AchivID[Achievment.bear11] = "ACHIEVEMENT_ID_BEAR11";
        md_AchivID[Achievment.bear12] = "ACHIEVEMENT_ID_BEAR12";
        md_AchivID[Achievment.bear13] = "ACHIEVEMENT_ID_BEAR13";
        md_AchivID[Achievment.bear14] = "ACHIEVEMENT_ID_BEAR14";
        md_AchivID[Achievment.bear15] = "ACHIEVEMENT_ID_BEAR15";
        md_AchivID[Achievment.bear16] = "ACHIEVEMENT_ID_BEAR16";
        md_AchivID[Achievment.bear17] = "ACHIEVEMENT_ID_BEAR17";
        md_AchivID[Achievment.bear18] = "ACHIEVEMENT_ID_BEAR18";
        md_AchivID[Achievment.bear19] = "ACHIEVEMENT_ID_BEAR19";
        md_AchivID[Achievment.bear20] = "ACHIEVEMENT_ID_BEAR20";
        md_AchivID[Achievment.bear21] = "ACHIEVEMENT_ID_BEAR21";
        md_AchivID[Achievment.bear22] = "ACHIEVEMENT_ID_BEAR22";
        md_AchivID[Achievment.bear23] = "ACHIEVEMENT_ID_BEAR23";
        md_AchivID[Achievment.bear24] = "ACHIEVEMENT_ID_BEAR24";
        md_AchivID[Achievment.bear25] = "ACHIEVEMENT_ID_BEAR25";
        md_AchivID[Achievment.bear26] = "ACHIEVEMENT_ID_BEAR26";
        md_AchivID[Achievment.bear27] = "ACHIEVEMENT_ID_BEAR27";
        md_AchivID[Achievment.bear28] = "ACHIEVEMENT_ID_BEAR28";
        md_AchivID[Achievment.bear29] = "ACHIEVEMENT_ID_BEAR29";
        md_AchivID[Achievment.antichnost] = "ACHIEVEMENT_ID_ANTICHNOST";
        md_AchivID[Achievment.SredVeka] = "ACHIEVEMENT_ID_SREDVEKA";
        md_AchivID[Achievment.Renesans] = "ACHIEVEMENT_ID_RENESANS";
        md_AchivID[Achievment.Vek20] = "ACHIEVEMENT_ID_VEK20";
        #endregion
    }
    /// <summary>
    /// Once this returns, no item in the list has isLoadToGPGS set; an empty list is left
    /// untouched. The check only skips items whose flag is already false.
    /// </summary>
    public void f_AddAcvhievment()
    {
        for (var i = 0; i < ml_AchivsStans.Count; i++)
        {
            if (ml_AchivsStans[i].isLoadToGPGS)
            {
                ml_AchivsStans[i].isLoadToGPGS = false;
            }

        }
    }

}

/// <summary>
/// Marked serializable so Unity can show and save these items as list entries in the inspector.
/// </summary>
[System.Serializable]
public class AchievmentItem
{
    public C_Achievment.Achievment Achievment;
    /// <summary>
    /// Set from outside the code shown here; f_AddAcvhievment resets it to false.
    /// </summary>
    public bool isLoadToGPGS;
}
