/*
 * Wraps sign-in through Social.localUser. Activate signs in only when the flag saved in
 * PlayerPrefs is set; the Authenticated callback sets and saves it after a successful sign-in.
 * OnAuthenticated carries the localUser state read after the callback, not the callback's own
 * result.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace OBTAVEL.GameServices
{
    public class AuthManager
    {
        private static bool debug_mode = false;
        private static bool authenticate_on_start = false;
        private const string authenticate_on_start_param = "AUTHENTICATE_GPGS_AUTOMATICALLY";

        public static event Action<bool> OnAuthenticated;

        public static void Activate()
        {
            authenticate_on_start = GetAuthenticateOnStart();
            if (authenticate_on_start)
            {
                Authenticate();
            }
        }        

        /// <summary>
        /// A missing localUser counts as signed out.
        /// </summary>
        public static bool IsAuthenticated()
        {
            return Social.localUser != null ? Social.localUser.authenticated : false;
        }
        /// <summary>
        /// login to service, without it, achievements and scores can't be registered
        /// </summary>
        public static void Authenticate()
        {
            LogMessage("Authenticate");
            ILocalUser local_user = Social.localUser;
            // With no localUser nothing happens, and OnAuthenticated is not raised.
            if (local_user != null)
            {
                local_user.Authenticate(Authenticated);
            }
        }
        public static void SignOut()
        {                        
        }
        #region [ prefs ]
        /// <summary>
        /// Stores the flag as 1 or 0 under AUTHENTICATE_GPGS_AUTOMATICALLY, then calls
        /// NextFrameCall.SavePrefs.
        /// </summary>
        static void SetAuthenticateOnStart(bool param)
        {
            authenticate_on_start = param;
            PlayerPrefs.SetInt(authenticate_on_start_param, authenticate_on_start ? 1 : 0);
            NextFrameCall.SavePrefs();
        }

        /// <summary>
        /// A missing key reads as 0, so the result defaults to false.
        /// </summary>
        static bool GetAuthenticateOnStart()
        {
            return PlayerPrefs.GetInt(authenticate_on_start_param, 0) == 1;
        }
        #endregion
        #region [ log info ]
        static void LogMessage(string message, bool error = false)
        {
            message = "GameServices.AuthManager :: " + message;
            if (error)
            {
                Debug.LogError(message);
            }
            else if (debug_mode)
            {
                Debug.Log(message);
            }
        }
        #endregion
        #region [ callbacks ]
        static void Authenticated(bool result)
        {
            LogMessage("Authentication result = " + IsAuthenticated());
            if (IsAuthenticated())
            {
                SetAuthenticateOnStart(true);
            }

            if (OnAuthenticated != null)
                OnAuthenticated(IsAuthenticated());
        }        
        #endregion
    }
}
