/*
 * Pays offline earnings from the time since lastTime, using web time when a network is reachable
 * and local time otherwise. Awake stamps the current time, and on the very first launch it also
 * stamps lastTime. f_UseTracktor works only once the tractor item is bought. If the gap fits
 * within the tractor's time limit, it pays each character's per-second income for the whole gap
 * and opens a window. If the gap is longer, it pays the offline income for the capped limit only.
 * Either way it re-stamps lastTime so the next call measures from now.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Net;
using System.Globalization;

public class C_TractorCollect : MonoBehaviour
{

    public static C_TractorCollect instance;

    public Text m_CountIdeaText;

    /// <summary>
    /// Set when the window opens; they are not read in this class.
    /// </summary>
    bool close = false;
    float time = 0;

    public DateTime lastTime = new DateTime();
    public DateTime curentDate = new DateTime();
    TimeSpan delta = new TimeSpan();

    void Awake()
    {
        instance = this;
        curentDate = IsOnline() ? GetNistTime() : DateTime.Now;

        // The "1Start" key marks that the first launch has already happened, so lastTime is
        // stamped here only once.
        if (!PlayerPrefs.HasKey("1Start"))
        {
            lastTime = IsOnline() ? GetNistTime() : DateTime.Now;
            PlayerPrefs.SetInt("1Start", 1);
        }
    }
    public void f_UseTracktor()
    {

        if (C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_IsBuy)
        {
            curentDate = IsOnline() ? GetNistTime() : DateTime.Now;
            delta = curentDate - lastTime;

            // The limit is in minutes. For example, at level 1 the limit is 120; after 90 minutes
            // away the player gets 5400 seconds times each bear type's IPS, summed over all bears.
            if (delta.TotalMinutes <= f_GetTractorTime() && delta.TotalSeconds > 0)
            {
                decimal count = 0;
                for (int i = 0; i < C_GameData.Instance.ml_Bear.Count; i++)
                {
                    count += (decimal)delta.TotalSeconds * C_GameData.Instance.ml_IPS[C_GameData.Instance.ml_Bear[i].m_data.m_BearType];
                }
                C_WindowController.Instance.f_OpenWindow(WindowType.TracCkllindow);
                // The text is set 0.25 s after the window opens. The true argument makes the delay
                // ignore the time scale.
                DOVirtual.DelayedCall(0.25f, () => { m_CountIdeaText.text = "+ " + C_GameController.Instance.f_Format(count,"F"); }, true);
                time = Time.time;
                close = true;
                C_GameData.m_BearIdea += count;
            }
            else if (delta.TotalSeconds > 0)//для оффлайна
            {
                decimal count = 0;
                for (int i = 0; i < C_GameData.Instance.ml_Bear.Count; i++)
                {

                    // A longer absence is capped at the limit. At level 2 that is 150 × 60 = 9000
                    // seconds times each bear's offline IPS.
                    count += (decimal)f_GetTractorTime() * 60 * (decimal)(C_GameData.Instance.ml_BearIPSOFFline[C_GameData.Instance.ml_Bear[i].m_data.m_BearType]);
                }
                C_GameData.m_BearIdea += count;
            }
            // When offline and the elapsed time is negative, the local clock is behind lastTime,
            // and the idea balance is reset to zero.
            if (!IsOnline() && delta.TotalSeconds < 0)
            {
                C_GameData.m_BearIdea = 0;
            }
            lastTime = IsOnline() ? GetNistTime() : DateTime.Now;
        }
    }

    #region время тракора
    /// <summary>
    /// Levels 1–9 give 120 + 30 × (level − 1) minutes, so 120 to 360. Any other level gives 0,
    /// which pays nothing on the offline branch.
    /// </summary>
    public double f_GetTractorTime()
    {
        double tractorTimeBuy = 0;
        switch (C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp)
        {
            case 1:
                tractorTimeBuy = 120;
                break;
            case 2:
                tractorTimeBuy = 150;
                break;
            case 3:
                tractorTimeBuy = 180;
                break;
            case 4:
                tractorTimeBuy = 210;
                break;
            case 5:
                tractorTimeBuy = 240;
                break;
            case 6:
                tractorTimeBuy = 270;
                break;
            case 7:
                tractorTimeBuy = 300;
                break;
            case 8:
                tractorTimeBuy = 330;
                break;
            case 9:
                tractorTimeBuy = 360;
                break;
        }

        return tractorTimeBuy;
    }

    bool IsOnline()
    {
        // Reachability only means a network route may exist. It does not make the request in
        // GetNistTime succeed.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void f_SetLastDate()
    {
        lastTime = IsOnline() ? GetNistTime() : DateTime.Now;
    }

    /// <summary>
    /// Reads the Date header of an HTTP response, which is in RFC 1123 form in GMT. AssumeUniversal
    /// without AdjustToUniversal returns it as local time, so it compares directly with
    /// DateTime.Now. The request blocks the calling thread until the response arrives; when it
    /// fails, local time stands in.
    /// </summary>
    public static DateTime GetNistTime()
    {
        DateTime dateTime = DateTime.MinValue;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.microsoft.com");
        try
        {
            using (WebResponse response = request.GetResponse())
            {
                string todaysDates = response.Headers["date"];
                dateTime = DateTime.ParseExact(todaysDates,"ddd, dd MMM yyyy HH:mm:ss 'GMT'",CultureInfo.InvariantCulture.DateTimeFormat,DateTimeStyles.AssumeUniversal);
            }
        }
        catch (WebException)
        {
            dateTime = DateTime.Now;
        }

        return dateTime;
    }
    #endregion
}
