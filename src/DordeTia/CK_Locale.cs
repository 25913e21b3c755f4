/*
 * Converts Application.systemLanguage into a me_Local code for choosing a language.
 */
using UnityEngine;

namespace DordeTia{
    public class CK_Locale : MonoBehaviour{
        /// <summary>
        /// none is never returned by f_GetLang, and ENG is what it falls back to.
        /// </summary>
        public enum me_Local
        {
            RUS,
            ENG,
            ISP,
            ITAL,
            GER,
            POL,
            PORT,
            FRA,
            GRES,
            CHI,
            CHE,
            DAU,
            none
        }


        /// <summary>
        /// Checks run from top to bottom and the first match returns. For example, Czech gives CHE
        /// and Dutch gives DAU, while Japanese, which has no branch, reaches the final return and
        /// gives ENG.
        /// </summary>
        public static me_Local f_GetLang()
        {
            if(Application.systemLanguage == SystemLanguage.French)
            {
                return me_Local.FRA;
            }
            else if(Application.systemLanguage == SystemLanguage.German)
            {
                return me_Local.GER;
            }
            else if(Application.systemLanguage == SystemLanguage.Polish)
            {
                return me_Local.POL;
            }
            else if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                return me_Local.PORT;
            }
            else if(Application.systemLanguage == SystemLanguage.Russian)
            {
                return me_Local.RUS;
            }
            else if (Application.systemLanguage == SystemLanguage.Ukrainian)
            {
                return me_Local.RUS;
            }
            else if (Application.systemLanguage == SystemLanguage.Belarusian)
            {
                return me_Local.RUS;
            }
            else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                return me_Local.ISP;
            }
            else if(Application.systemLanguage == SystemLanguage.Italian)
            {
                return me_Local.ITAL;
            }
            else if(Application.systemLanguage == SystemLanguage.Greek)
            {
                return me_Local.GRES;
            }
            else if(Application.systemLanguage == SystemLanguage.Chinese)
            {
                return me_Local.CHI;
            }
            else if(Application.systemLanguage == SystemLanguage.Czech)
            {
                return me_Local.CHE;
            }
            else if(Application.systemLanguage == SystemLanguage.Dutch)
            {
                return me_Local.DAU;
            }
            // Reached for every language without a branch above, including Unknown.
            return me_Local.ENG;
        }
    }
}
