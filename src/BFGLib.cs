/*
 * Bridges game code to a native Android library by making static calls on a Java adapter class
 * through AndroidJavaClass. On other platforms most members only log or return fixed defaults.
 * Results from the native side come back through public instance methods on this component, which
 * raise the static events. Start must run first to register this GameObject's name with the
 * adapter. The class-wide state is the cached rating flag and the ad-visibility flag.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class BFGLib : MonoBehaviour
{	
	/// <summary>
	/// Fully qualified Java class name used by nearly every native call here. It is resolved only
	/// when a call actually runs, so it must match the adapter class in the Android build.
	/// </summary>
	public const string kJavaClass = "com.torreno.primate.BFGLibAdapter";
	/// <summary>
	/// Separate Java class, queried only by GetString, that looks up resource strings by key.
	/// </summary>
	public const string kStaticResourcesClass = "com.torreno.primate.StaticResources";
		
	protected const string TELL_A_FRIEND_URL = "tellAFriend/tell_a_friend_url_template";
	protected const string TELL_A_FRIEND_SUBJECT = "tellAFriend/tell_a_friend_subject";
	protected const string TELL_A_FRIEND_BODY = "tellAFriend/tell_a_friend_body";
	
	/// <summary>
	/// Plain keys that SendFriendTell passes to GetString, which resolves them through the static
	/// resources class on Android.
	/// </summary>
	protected const string TELL_A_FRIEND_URL_ANDROID = "tell_a_friend_url_template";
	protected const string TELL_A_FRIEND_SUBJECT_ANDROID = "tell_a_friend_subject";
	protected const string TELL_A_FRIEND_BODY_ANDROID = "tell_a_friend_body";
	
	/// <summary>
	/// Resource key for the app name, which is substituted for the APP_NAME placeholder in both the
	/// subject and the body.
	/// </summary>
	protected const string TELL_A_FRIEND_APP_NAME = "tell_a_friend_app_name";
		
	// Strings normally defined in the BFG iPhone Library
	protected const string kbfgRatingDeclinedToRate = "kbfgRatingDeclinedToRate";
	/// <summary>
	/// Both keys are read through GetBool when AlreadyRated is first queried. Only this key is
	/// written, and only by the AlreadyRated setter.
	/// </summary>
	protected const string kbfgRatingRatedCurrentVersion = "kbfgRatingRatedCurrentVersion";
	
	protected const string kPrivacyUrl = "http://www.dalrivel.com/company/privacy.html";
	protected const string kTermsUrl = "http://www.dalrivel.com/company/terms.html";
	
	/// <summary>
	/// Nullable cache for the rating state. Null means it has not been loaded yet; after the first
	/// AlreadyRated read, GetBool is never consulted again.
	/// </summary>
	protected static bool? m_alreadyRated;

	/// <summary>
	/// Raised only by the instance Send...Notification methods below. Each listener receives the
	/// product ID string that was passed in.
	/// </summary>
	public static event Action<string> GotProductInformationNotification;
	public static event Action<string> PurchaseSucceededNotification;
	public static event Action<string> PurchaseFailedNotification;
	public static event Action RestoreSucceededNotification;
	public static event Action RestoreFailedNotification;

	/// <summary>
	/// Records whether ads are currently shown. Repeated ShowAds or HideAds calls therefore reach
	/// the native side only once per change.
	/// </summary>
	protected static bool m_showingAds = false;

	// IMPLEMENTED in BFGLib_iPhone.m & BFGLibAdapter.java:
	
	// Newsletter
	public static bool NewsletterSent
	{
		get
		{
			// Every read creates a fresh Java class handle and asks the adapter again, so nothing
			// is cached. Non-Android platforms always report false.
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
				{
					return activityClass.CallStatic<bool>("getNewsletterSent");
				}
			}
			return false;
		}
	}
	
	// bfgRating
	public static bool AlreadyRated
	{
		get
		{
			// Lazy load: the state is true if either the declined key or the rated-current-version
			// key is set. GetBool returns false here, so the cache starts false and becomes true
			// only through the setter.
			if (m_alreadyRated == null)
			{
				m_alreadyRated = (BFGLib.GetBool(BFGLib.kbfgRatingDeclinedToRate) || BFGLib.GetBool(BFGLib.kbfgRatingRatedCurrentVersion));
			}
			return m_alreadyRated.Value;
		}
		set
		{
			// Assigning false is ignored. Both the cache and the stored key can only move from not
			// rated to rated.
			if (value)
			{
				m_alreadyRated = true;
				BFGLib.SetBool(BFGLib.kbfgRatingRatedCurrentVersion, true);
			}
		}
	}
	
	// SendEmailIfPossible
	protected static void SendEmailIfPossible(string to, string subject, string body)
	{
		// Sends email to a particular recipient.  Fails silently if there is no available client.
		if (Application.platform == RuntimePlatform.Android)
		{
			// Only Android has a composer path; on every other platform this method does nothing.
			EtceteraAndroid.showEmailComposer(to, subject, body, true);
		}
	}
	
	// Send Newsletter request
	public static void SendNewsletterRequest()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("displayNewsletter");
			}
		}
	}
	
	// Tell a friend
	public static void SendFriendTell()
	{
		// Builds the share email from four resource strings. For example, a subject of "Play
		// APP_NAME" with app name "Foo" becomes "Play Foo". Off Android every string is empty, and
		// the send step does nothing.
		string appName = BFGLib.GetString(TELL_A_FRIEND_APP_NAME);
		string subject = BFGLib.GetString(TELL_A_FRIEND_SUBJECT_ANDROID);
		string body =  BFGLib.GetString(TELL_A_FRIEND_BODY_ANDROID);
		string urlString = BFGLib.GetString(TELL_A_FRIEND_URL_ANDROID);
		UnityEngine.Debug.Log(appName +  "\n" + subject + "\n" + body + "\n" + urlString);
		// Replace is case-sensitive and replaces every occurrence. APP_NAME is substituted before
		// the URL is inserted, so any APP_NAME text inside the URL is left unchanged.
		subject = subject.Replace("APP_NAME", appName);
		body = body.Replace("APP_NAME", appName);
		body = body.Replace("TELL_A_FRIEND_URL", urlString);
		// Passes an empty recipient address, so only the subject and body are filled in.
		BFGLib.SendEmailIfPossible("", subject, body);
	}
	
	// bfgMoreGames
	public static void ShowMoreGames()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Each native call opens the Java class inside a using block, so the reference is
			// disposed right after the single static call.
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("showMoreGames");
			}
		}
	}
	
	// bfgSupport
	public static void ShowSupport()
	{
		UnityEngine.Debug.Log("[Mobile Only] Showing support page");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("showSupport");
			}
		}
	}
	
	// BFGLib_RatingOpportunity
	public static void RatingOpportunity()
	{
		UnityEngine.Debug.Log("[Mobile Only] Sending significant event to bfgRating...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("ratingOpportunity");
			}
		}
	}
	
	// BFGLib_RateGameImmediately
	public static void RateGameImmediately()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("rateGameImmediately");
			}
		}
	}
	
	// IMPLEMENTED ONLY ON IPHONE in BFGLib_iPhone.m:
	public static bool CanShowMainMenuRateButton
	{
		get
		{
			// Fixed at false, so callers never get a main-menu rate button from this code.
			return false;
		}
	}
	
	public static void MainMenuRating()
	{
		// Only logs; no platform receives this event.
		UnityEngine.Debug.Log("[iPhone Only] Sending Main Menu rating to bfgRating...");
	}

	// Ad hooks:

	public static void ShowAds()
	{
		// Returns early if ads are already showing or the settings disable ads.
		if (m_showingAds || BFGLibSettings.DisableAds)
		{
			return;
		}
		UnityEngine.Debug.Log("Showing ads...");
		// The flag is set before the platform check. Off Android the state still changes, so a
		// later HideAds will log and clear it.
		m_showingAds = true;

		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("showAds");
			}
		}
	}

	public static void HideAds()
	{
		// Acts only after ShowAds has set the flag, and it does not check DisableAds.
		if (!m_showingAds)
		{
			return;
		}
		UnityEngine.Debug.Log("Hiding ads...");
		m_showingAds = false;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("hideAds");
			}
		}
	}
	
	// BFGLib_GetString
	public static string GetString(string key)
	{
		UnityEngine.Debug.Log("Mobile only: Getting string from BFGlib...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kStaticResourcesClass))
			{
				// The key is forwarded as a Java string argument. Off Android the method returns
				// string.Empty rather than null.
				return activityClass.CallStatic<string>("getString", key);
			}
		}
		
		return string.Empty;
	}

	// BFGLib_GetBool
	public static bool GetBool(string key)
	{	
		UnityEngine.Debug.Log("iPhone-only: Getting bool...");
		// Always false, and SetBool stores nothing. Rating state therefore lasts only for the
		// current session, in m_alreadyRated.
		return false;
	}
	
	// BFGLib_SetBool
	public static void SetBool(string key, bool value)
	{
		UnityEngine.Debug.Log("iPhone-only: Setting bool...");
	}
	
	// BFGLib_GetCurrentLanguage
	public static string GetCurrentLanguage()
	{
		UnityEngine.Debug.Log("iPhone-only: Getting current language...");
		// Always returns an empty string.
		return string.Empty;
	}
	
	// Show Privacy Policy
	public static void ShowPrivacyPolicy()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				// The adapter decides what to open for the privacy and terms screens. The URL
				// constants above are not passed to it.
				activityClass.CallStatic("showPrivacy");
			}
		}
	}
	
	// Show TOU
	public static void ShowTermsOfUse()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("showTerms");
			}
		}
	}
	
	#region logging
	
	// BFGLib_LogMainMenuShown
	public static void LogMainMenuShown()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Main Menu Shown event...");
		// Despite the log text, on Android this forwards the event to the adapter.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logMainMenuShown");
			}
		}
	}
	
	// BFGLib_LogRateMainMenuCanceled
	public static void LogRateMainMenuCanceled()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Rate Main Menu Canceled event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logRateMainMenuCanceled");
			}
		}
	}
	
	// BFGLib_LogRateButtonMainMenuTapped
	public static void LogRateButtonMainMenuTapped()
	{
		// Only logs on every platform; LogGameCompleted behaves the same way.
		UnityEngine.Debug.Log("iPhone-only: Logging Rate Button Main Menu Tapped event...");
	}
	
	// BFGLib_LogOptionsShown
	public static void LogOptionsShown()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Options Shown event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logOptionsShown");
			}
		}
	}
	
	// BFGLib_LogPurchaseMainMenuShown
	public static void LogPurchaseMainMenuShown()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Purchase Main Menu Shown event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logPurchaseMainMenuShown");
			}
		}
	}
	
	// BFGLib_LogPurchasePayWallShown
	public static void LogPurchasePayWallShown(String paywallID)
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Purchase Pay Wall Shown event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				// The paywall ID is forwarded unchanged as the single argument.
				activityClass.CallStatic("logPurchasePayWallShown", paywallID);
			}
		}
	}
	
	// BFGLib_LogTellAFriendTapped
	public static void LogTellAFriendTapped()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Tell a Friend Tapped event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logTellAFriendTapped");
			}
		}
	}
	
	// BFGLib_LogIAPBuyButtonTapped
	public static void LogIAPBuyButtonTapped()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging IAP Buy Button event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logIAPBuyButtonTapped");
			}
		}
	}
	
	// BFGLib_LogIAPRestoreButtonTapped
	public static void LogIAPRestoreButtonTapped()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging IAP Restore Button event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logIAPRestoreButtonTapped");
			}
		}
	}
	
	// BFGLib_LogIAPCloseButtonTapped
	public static void LogIAPCloseButtonTapped()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging IAP Close Button event...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logIAPCloseButtonTapped");
			}
		}
	}
	
	// BFGLib_LogGameCompleted
	public static void LogGameCompleted()
	{
		UnityEngine.Debug.Log("iPhone-only: Logging Game Completed event...");
	}
	
	// ReportRevenue (set to 0.0m for no revenue, and use at least 2 digits of precision)
	public static void ReportRevenue(double revenueUsd)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				// AndroidJavaClass matches the Java method using the argument's runtime type, so
				// the adapter's reportRevenue must accept a double.
				activityClass.CallStatic("reportRevenue", revenueUsd);
			}
		}
	}
	#endregion
	
	#region purchase
	/// <summary>
	/// The purchase members are fixed stubs: StartPurchaseService and AcquireProductInformation
	/// return false, CanMakePayments returns true, and the rest only log.
	/// </summary>
	public static bool StartPurchaseService()
	{
		UnityEngine.Debug.Log("iPhone-only: Sending start purchase request...");
		return false;
	}
	
	public static bool AcquireProductInformation(string productID)
	{
		UnityEngine.Debug.Log("iPhone-only: Sending product data request...");
		return false;
	}
	
	public static void StartPurchase(string productID)
	{
		UnityEngine.Debug.Log("iPhone-only: Sending start purchase request...");;
	}
	
	public static void FinishPurchase(string productID)
	{
		UnityEngine.Debug.Log("iPhone-only: Sending finish purchase request...");
	}
	
	public static void RestorePurchases()
	{
		UnityEngine.Debug.Log("iPhone-only: Sending purchase restore request...");
	}
	
	public static bool CanMakePayments()
	{
		UnityEngine.Debug.Log("iPhone-only: Checking if the user can make store payments...");
		return true;
	}
	
	// Android Only, needs a different method on iOS
	public static void AndroidLogPurchaseSuccessful(string productID)
	{
		// The only purchase member that reaches native code, and only on Android.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("logPurchaseSuccessful", productID);
			}
		}	
	}
	#endregion
	
	#region notifications
	/// <summary>
	/// The null check matters, because invoking an event with no subscribers throws
	/// NullReferenceException. These are public instance methods on the object whose name Start
	/// registers.
	/// </summary>
	public void SendGotProductInformationNotification(string productID)
	{
		if (GotProductInformationNotification != null)
		{
			GotProductInformationNotification(productID);
		}
	}
	
	public void SendPurchaseSucceededNotification(string productID)
	{
		if (PurchaseSucceededNotification != null)
		{
			PurchaseSucceededNotification(productID);
		}
	}

	public void SendPurchaseFailedNotification(string productID)
	{
		if (PurchaseFailedNotification != null)
		{
			PurchaseFailedNotification(productID);
		}
	}

	/// <summary>
	/// Restore results carry no product ID; listeners learn only success or failure.
	/// </summary>
	public void SendRestoreSucceededNotification()
	{
		if (RestoreSucceededNotification != null)
		{
			RestoreSucceededNotification();
		}
	}

	public void SendRestoreFailedNotification()
	{
		if (RestoreFailedNotification != null)
		{
			RestoreFailedNotification();
		}
	}
	#endregion

	// Called to exit back to the title node from the options screen.
	public void ExitToTitleIfPossible(string ignoredParam)
	{
		// Nothing happens while SkippableLockout is active. It also does nothing when the GUI mode
		// is neither null nor "ingame".
		if (!SkippableLockout.Active)
		{
			if ((SystemGUI.GetCurrentMode() == null) || (SystemGUI.GetCurrentMode() == "ingame"))
			{
				// Runs in a fixed order: close the walkthrough, let SystemGUI handle the exit,
				// then load the title scene by the name SystemGUI supplies.
				Walkthrough.Close();
				SystemGUI.OnExitToTitle();
				Node.LoadNode(SystemGUI.GetTitleSceneName());
			}
		}
	}
	
	protected void Start()
	{
		// Guarded only by the settings flag, not by platform. It hands the Java adapter this
		// GameObject's name, so renaming the object after Start leaves the adapter holding the old
		// name.
		if (BFGLibSettings.EnableBFGLib)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass(BFGLib.kJavaClass))
			{
				activityClass.CallStatic("setCallbackName", gameObject.name);
			}
		}
	}
}
