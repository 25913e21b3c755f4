/*
 * The project's global settings asset, read from Resources as JSON: the application alias and the
 * ad unit ids under the keys the ad providers look up (a list of pairs, as Unity serializes no
 * dictionary).
 */
namespace OBTAVEL
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class OBTAVELSettingsData : ScriptableObject
    {
        [Serializable]
        public class Param
        {
            public string key;
            public string value;
        }

        public string application_alias;
        public List<Param> ad_ids;

        /// <summary>
        /// The ad unit ids by key, as AdProviderBase.Init takes them.
        /// </summary>
        public Dictionary<string, string> ads_params
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                foreach (Param p in ad_ids)
                    res[p.key] = p.value;
                return res;
            }
        }
    }
}
