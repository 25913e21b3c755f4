/*
 * Tracks one achievement's progress in two parts: progress, not yet reported, and cached_progress,
 * marked as reported and awaiting a result. SaveProgress adds to or replaces progress and writes
 * it to PlayerPrefs under OBTAVEL_Achievements_ plus the identifier. ProgressReported moves an amount
 * into the cached part; ResetProgress later clears it and puts it back into progress on failure.
 * Only SaveProgress writes to PlayerPrefs.
 */
using UnityEngine;

namespace OBTAVEL.GameServices.Common
{
    public class Achievement
    {
        private const string param_prefix = "OBTAVEL_Achievements_";
        private const char separator = ';';

        string identifier;        
        bool is_incremental;        

        int progress, cached_progress;

        public Achievement(string identifier, bool is_incremental)
        {
            this.identifier = identifier;
            this.is_incremental = is_incremental;
            LoadAchievement();
        }

        /// <summary>
        /// saving progress and storing it locally. Cached progress will not be modified. Works with incremental and non-incremental progress.
        /// </summary>        
        public void SaveProgress(int progress)
        {
            /// for steps value will be incremented, for all other it will be set
            if (is_incremental)
            {
                this.progress += progress;
            }
            else
            {
                this.progress = progress;
            }

            StoreProgress();
        }

        /// <summary>
        /// Call this function after progress had reported
        /// </summary>        
        public void ProgressReported(int reported_value)
        {
            // Does nothing when reported_value exceeds progress; for example, progress 3 with a
            // report of 5 leaves both counters unchanged.
            if (progress >= reported_value)
            {                
                progress -= reported_value;
                cached_progress += reported_value;
            }            
        }

        /// <summary>
        /// Call this function on ProgressReported callback, so that value will be set to original or cleaned.
        /// If non-success state reinitialized reported value
        /// </summary>        
        public void ResetProgress(int reported_value, bool success)
        {
            // Example: with cached 5, a failure with 5 calls SaveProgress(5), which adds 5 back
            // for incremental achievements or sets progress to 5 otherwise; cached then drops to
            // 0.
            if (cached_progress >= reported_value)
            {
                if (!success)
                {
                    SaveProgress(reported_value);
                }
                cached_progress -= reported_value;
            }
        }

        #region [ utils ]
        private void ParseProgress(string value)
        {
            // Empty or non-numeric text leaves progress at 0.
            if (!int.TryParse(value, out progress))
            {
                progress = 0;
            }
        }

        /// <summary>
        /// get progress value
        /// </summary>
        /// <returns></returns>
        public int GetProgress() { return progress; }
        #endregion
        #region [ prefs ]
        string GetParamName() { return param_prefix + identifier; }

        void StoreProgress()
        {
            PlayerPrefs.SetString(GetParamName(), GetProgress().ToString());
        }

        void LoadAchievement()
        {
            string value = PlayerPrefs.GetString(GetParamName(), string.Empty);
            ParseProgress(value);
        }
        #endregion
    }
}
