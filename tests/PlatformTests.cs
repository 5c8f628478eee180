/*
 * Tests the BFGLib bridge against a fake Java layer that logs every call as text, counted by Logs
 * and found by Logged. Application.platform is settable here, so each test runs first on the
 * default platform and then on Android, expecting adapter calls only on Android. Java answers are
 * scripted with Player.AnswerJava, and Java-to-Unity callbacks are simulated by sending messages
 * to a named object.
 */
using System;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	/// <summary>
	/// Log prefix for a static call on the adapter Java class; a method text such as showAds()
	/// follows the dot.
	/// </summary>
	const string kAdapter = "AndroidJavaClass " + BFGLib.kJavaClass + ".";

	[Fact]
	public void AdsShowAndHideOnceEachUnlessDisabled()
	{
		Application.platform = RuntimePlatform.Android;
		// Trace: the first Hide sends nothing because no ads are shown, Show sends once, a
		// repeated Show nothing, Hide once, a repeated Hide nothing, which totals one showAds and
		// one hideAds.
		BFGLib.HideAds();
		BFGLib.ShowAds();
		BFGLib.ShowAds();
		BFGLib.HideAds();
		BFGLib.HideAds();
		Assert.Equal(1, Logs(kAdapter + "showAds()"));
		Assert.Equal(1, Logs(kAdapter + "hideAds()"));

		// With ads disabled, Show sends nothing even though ads are hidden, so the count stays 1.
		// The static flag is cleared again straight after.
		BFGLibSettings.DisableAds = true;
		BFGLib.ShowAds();
		BFGLibSettings.DisableAds = false;
		Assert.Equal(1, Logs(kAdapter + "showAds()"));
	}

	[Fact]
	public void TellAFriendFillsThePlaceholdersInOrderOnAndroidOnly()
	{
		// Scripted resource lookup keyed by the first argument. Any other key, including the URL
		// key, yields a URL that itself contains APP_NAME.
		Player.AnswerJava(BFGLib.kStaticResourcesClass, "getString", new Func<object[], object>(args => (string)args[0] switch
		{
			"tell_a_friend_app_name" => "Quest",
			"tell_a_friend_subject" => "Try APP_NAME",
			"tell_a_friend_body" => "Play APP_NAME at TELL_A_FRIEND_URL",
			_ => "http://example.invalid/APP_NAME",
		}));
		BFGLib.SendFriendTell();
		Assert.False(Logged("EtceteraAndroid"));

		Application.platform = RuntimePlatform.Android;
		BFGLib.SendFriendTell();
		// APP_NAME is replaced in subject and body, but the URL keeps its literal APP_NAME, so the
		// name is substituted before the URL is filled in. The recipient is empty and HTML is on.
		Assert.True(Logged("EtceteraAndroid email to '' subject 'Try Quest' body 'Play Quest at http://example.invalid/APP_NAME' html True"));
	}

	[Fact]
	public void PlatformCallsReachTheAdapterWithTheirArgumentsOnAndroidOnly()
	{
		// Parallel to the expected array: each action maps to the Java method text at the same
		// index, with any argument written inside the parentheses.
		Action[] calls =
		{
			BFGLib.SendNewsletterRequest, BFGLib.ShowMoreGames, BFGLib.ShowSupport, BFGLib.RatingOpportunity,
			BFGLib.RateGameImmediately, BFGLib.ShowPrivacyPolicy, BFGLib.ShowTermsOfUse, BFGLib.LogMainMenuShown,
			BFGLib.LogRateMainMenuCanceled, BFGLib.LogOptionsShown, BFGLib.LogPurchaseMainMenuShown,
			BFGLib.LogTellAFriendTapped, BFGLib.LogIAPBuyButtonTapped, BFGLib.LogIAPRestoreButtonTapped,
			BFGLib.LogIAPCloseButtonTapped, () => BFGLib.LogPurchasePayWallShown("Main Menu"),
			() => BFGLib.ReportRevenue(0.99), () => BFGLib.AndroidLogPurchaseSuccessful("ce"),
		};
		string[] expected =
		{
			"displayNewsletter()", "showMoreGames()", "showSupport()", "ratingOpportunity()", "rateGameImmediately()",
			"showPrivacy()", "showTerms()", "logMainMenuShown()", "logRateMainMenuCanceled()", "logOptionsShown()",
			"logPurchaseMainMenuShown()", "logTellAFriendTapped()", "logIAPBuyButtonTapped()",
			"logIAPRestoreButtonTapped()", "logIAPCloseButtonTapped()", "logPurchasePayWallShown(Main Menu)",
			"reportRevenue(0.99)", "logPurchaseSuccessful(ce)",
		};
		// The fake answers true, but off Android NewsletterSent stays false and no adapter call is
		// logged.
		Player.AnswerJava(BFGLib.kJavaClass, "getNewsletterSent", true);
		Array.ForEach(calls, call => call());
		Assert.False(BFGLib.NewsletterSent);
		Assert.False(Logged("AndroidJavaClass"));
		// Off Android, ShowSupport logs a placeholder line instead of calling Java.
		Assert.True(Logged("[Mobile Only] Showing support page"));

		Application.platform = RuntimePlatform.Android;
		Array.ForEach(calls, call => call());
		Assert.True(BFGLib.NewsletterSent);
		Assert.All(expected, call => Assert.Equal(1, Logs(kAdapter + call)));
	}

	[Fact]
	public void StoreMessagesSentByNameRaiseTheirEvents()
	{
		Application.platform = RuntimePlatform.Android;
		// During its first frame the BFGLib object passes its own name, Store, to the adapter as
		// the callback target.
		new GameObject("Store", typeof(BFGLib));
		Player.Frame();
		Assert.True(Logged(kAdapter + "setCallbackName(Store)"));

		string purchased = null;
		bool restored = false;
		Action<string> onPurchase = id => purchased = id;
		Action onRestore = () => restored = true;
		BFGLib.PurchaseSucceededNotification += onPurchase;
		BFGLib.RestoreSucceededNotification += onRestore;
		// Delivery is by object and method name, as Java callbacks would arrive. The static events
		// are unsubscribed straight afterwards so these handlers do not outlive the test.
		Player.SendMessage("Store", "SendPurchaseSucceededNotification", "ce");
		Player.SendMessage("Store", "SendRestoreSucceededNotification", string.Empty);
		BFGLib.PurchaseSucceededNotification -= onPurchase;
		BFGLib.RestoreSucceededNotification -= onRestore;
		Assert.Equal("ce", purchased);
		Assert.True(restored);
	}
}
