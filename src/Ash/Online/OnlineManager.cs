/*
 * Wraps a Google Play games connection behind static calls for sign-in, achievements, a rate-us
 * popup and the store page. InitGameServices subscribes to the connection result event, stores the
 * caller's handler and starts connecting. The result arrives later in
 * ActionConnectionResultRecieved, which turns it into a success flag for that handler. The
 * achievement calls check the live connection state first and do nothing when not connected, so
 * they can be called before or without sign-in.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using SA.Common.Models;
using SA.Common.Pattern;

namespace Ash.Online
{
    public static class OnlineManager
    {
        public const string pathToPluginsSubFolder = "AshOnline/";

        /// <summary>
        /// Set by the first InitGameServices call whatever its outcome, so later calls connect
        /// again only when playerForced is true.
        /// </summary>
        private static bool gameServicesDeniedInit = false;

        private static UnityAction<Result> resultHandler;

        public static void InitGameServices(UnityAction<Result> resultHandleAction, bool playerForced = false)
        {
            if (!playerForced && gameServicesDeniedInit)
            {
                return;
            }
            gameServicesDeniedInit = true;
            resultHandler = resultHandleAction;
            // Removing before adding keeps a single subscription when init runs more than once, so
            // each result reaches the handler once.
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultRecieved;
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultRecieved;
            Singleton<GooglePlayConnection>.Instance.Connect();
        }

        public static void CloseGameServices()
        {
            Singleton<GooglePlayConnection>.Instance.Disconnect();
        }

        private static void ActionConnectionResultRecieved(GooglePlayConnectionResult result)
        {
            Debug.Log(result.code);
            // Every listed code falls through to the same handler call; a code outside this list
            // throws ArgumentOutOfRangeException before the handler is reached.
            switch (result.code)
            {
                case GP_ConnectionResultCode.CANCELED:
                case GP_ConnectionResultCode.DATE_INVALID:
                case GP_ConnectionResultCode.DEVELOPER_ERROR:
                case GP_ConnectionResultCode.DRIVE_EXTERNAL_STORAGE_REQUIRED:
                case GP_ConnectionResultCode.INTERNAL_ERROR:
                case GP_ConnectionResultCode.INTERRUPTED:
                case GP_ConnectionResultCode.INVALID_ACCOUNT:
                case GP_ConnectionResultCode.LICENSE_CHECK_FAILED:
                case GP_ConnectionResultCode.NETWORK_ERROR:
                case GP_ConnectionResultCode.RESOLUTION_REQUIRED:
                case GP_ConnectionResultCode.SERVICE_DISABLED:
                case GP_ConnectionResultCode.SERVICE_INVALID:
                case GP_ConnectionResultCode.SERVICE_MISSING:
                case GP_ConnectionResultCode.SERVICE_VERSION_UPDATE_REQUIRED:
                case GP_ConnectionResultCode.SIGN_IN_REQUIRED:
                case GP_ConnectionResultCode.SUCCESS:
                case GP_ConnectionResultCode.TIMEOUT:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Only SUCCESS reports true; SIGN_IN_REQUIRED, RESOLUTION_REQUIRED and all other
            // listed codes report false.
            resultHandler(new Result(result.code == GP_ConnectionResultCode.SUCCESS));
        }

        public static bool GameServiceStatus()
        {
            return GooglePlayConnection.CheckState();
        }

        public static void ShowAchievements()
        {
            if (!GameServiceStatus())
            {
                return;
            }
            Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
        }

        public static void SetAchievementToComplete(string achievementID)
        {
            if (!GameServiceStatus())
            {
                return;
            }
            Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achievementID);
        }

        public static void SetAchievementProgress(string achievementID, float value)
        {
            if (!GameServiceStatus())
            {
                return;
            }
            // The cast truncates toward zero, so 2.9 adds 2 steps and anything between -1 and 1
            // adds none; AddAchievementProgress makes the same call.
            Singleton<GooglePlayManager>.Instance.IncrementAchievementById(achievementID, (int)value);
        }

        public static void AddAchievementProgress(string achievementID, float value)
        {
            if (!GameServiceStatus())
            {
                return;
            }
            Singleton<GooglePlayManager>.Instance.IncrementAchievementById(achievementID, (int)value);
        }

        public static void RateGame(bool force = false, string title = "", string message = "", string url = "")
        {
            // An empty or null title, message or url shows nothing and leaves the asked flag
            // untouched.
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(message) || string.IsNullOrEmpty(url))
            {
                return;
            }
            // The key includes the app version, so each new version asks once more; a missing key
            // reads as 0, meaning not yet asked.
            if (PlayerPrefs.GetInt("GameRateAskedAlready" + Application.version) == 0 || force)
            {
                AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create(title, message, url);
                popup.ActionComplete += OnRatePopUpClose;
                // Written as soon as the popup is created, so closing it without rating still
                // counts as asked.
                PlayerPrefs.SetInt("GameRateAskedAlready" + Application.version, 1);
            }
        }

        private static void OnRatePopUpClose(AndroidDialogResult result)
        {
        }

        public static void ViewAppStorePage(string url = "")
        {
            AndroidNativeUtility.OpenAppRatingPage(url);
        }
    }
}
