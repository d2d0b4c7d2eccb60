/*
 * Static entry points the game calls to sign in to the online services and to unlock or show
 * achievements, forwarding to OnlineManager.
 */
using Ash.Online;
using UnityEngine;
using UnityEngine.Events;
using SA.Common.Models;

public class _OnlineHandler : MonoBehaviour
{
    public static string[] iosachs = new string[] { "com.selvevik.gst3_1", "com.selvevik.gst3_2", "com.selvevik.gst3_3", "com.selvevik.gst3_4", "com.selvevik.gst3_5" };
    public static string[] android1achs = new string[] { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4", " YOUR_ACHIEVEMENT_ID_5" };
    public static bool disab = false;
    public static string[] mainachs;
    
    public static bool IsInitialized = false;

    public static void enableOnline()
    {
        // The empty handler ignores the connection result, and without playerForced only the first
        // call in a session tries to connect.
        OnlineManager.InitGameServices(resultHandleAction: c => { }
            );
    }

    static string[] iosAch = new string[]{ "com.selvevik.GST3_1", "com.selvevik.GST3_2", "com.selvevik.GST3_3" , "com.selvevik.GST3_4", "com.selvevik.GST3_5" };
    static string[] androidAch = new string[]{ "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4", "YOUR_ACHIEVEMENT_ID_5" };
    public static void logAchievement(int num)
    {
        string achievementid;
        // The next assignment replaces this one, so the ID passed on is always androidAch[num];
        // num must be 0 to 4.
        achievementid = iosAch[num];
        achievementid = androidAch[num];
        OnlineManager.SetAchievementToComplete(achievementid);
    }
    public static void showAchievements()
    {
        OnlineManager.ShowAchievements();
    }
}
