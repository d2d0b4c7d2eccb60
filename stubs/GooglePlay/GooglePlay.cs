// Stand-in for Android Native's Google Play services (SA.Common, GooglePlay*, AndroidRateUsPopUp, AndroidNativeUtility): a local sign-in and achievement record that prints; no network.
using System;
using System.Collections.Generic;

namespace SA.Common.Models
{
	public class Result
	{
		public readonly bool IsSucceeded;
		public Result(bool succeeded) { IsSucceeded = succeeded; }
	}
}

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

public enum GP_ConnectionResultCode
{
	SUCCESS, SERVICE_MISSING, SERVICE_VERSION_UPDATE_REQUIRED, SERVICE_DISABLED, SIGN_IN_REQUIRED, INVALID_ACCOUNT,
	RESOLUTION_REQUIRED, NETWORK_ERROR, INTERNAL_ERROR, SERVICE_INVALID, DEVELOPER_ERROR, LICENSE_CHECK_FAILED,
	CANCELED, TIMEOUT, INTERRUPTED, DATE_INVALID, DRIVE_EXTERNAL_STORAGE_REQUIRED
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	static bool connected;

	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect()
	{
		connected = true;
		Console.WriteLine("Google Play: signed in");
		// In this stub sign-in always reports SUCCESS at once, from inside Connect, with no
		// account or network, whereas the real sign-in answers later and can fail.
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
	}

	public void Disconnect()
	{
		connected = false;
		Console.WriteLine("Google Play: signed out");
	}

	public static bool CheckState() { return connected; }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public List<string> achievements = new List<string>();

	public void UnlockAchievementById(string id)
	{
		achievements.Add(id);
		Console.WriteLine("Google Play: achievement unlocked " + id);
	}

	public void IncrementAchievementById(string id, int steps)
	{
		// Any increment lists the id as unlocked, whatever steps is; Google Play unlocks an
		// incremental achievement only once its total steps are reached.
		achievements.Add(id);
		Console.WriteLine("Google Play: achievement " + id + " +" + steps);
	}

	public void ShowAchievementsUI()
	{
		Console.WriteLine("Google Play achievements: " + string.Join(", ", achievements));
	}
}

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
	// No one answers the printed pop-up, so it never completes.
	public event Action<AndroidDialogResult> ActionComplete { add { } remove { } }

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Console.WriteLine("Rate us: " + title + " - " + message + " (" + url + ")");
		return new AndroidRateUsPopUp();
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Console.WriteLine("Open rating page: " + url);
	}
}
