using UnityEngine;

/// <summary>
/// The upsell scene's screen: it offers the upgrade. Buy starts the purchase through the store and
/// waits for it; only a purchase-succeeded notification for its product unlocks the option, at the
/// Global layer, and goes on to the purchased scene. Back goes to the declined scene, waiting or not.
/// </summary>
public class UpsellScreen : MonoBehaviour
{
	[Localizable]
	public const string kUpsellKey = "Upgrade to the Collector's Edition to unlock the exclusive bonus content!";
	[Localizable]
	public const string kBuyKey = "Buy";
	[Localizable]
	public const string kBackKey = "Back";
	[Localizable]
	public const string kWaitingKey = "Contacting the store...";
	
	[SerializeField] protected float m_width = 400;
	[SerializeField] protected string m_productID;
	
	private static string s_purchasedScene;
	private static string s_declinedScene;
	private static OptionBool s_unlockOption;
	
	private bool m_purchasing;
	
	public static string SceneName
	{
		get { return "Upsell"; }
	}
	
	/// <summary>
	/// Tells the upsell scene where to go after a purchase or a refusal, and which option a purchase
	/// unlocks.
	/// </summary>
	public static void Configure(string purchasedScene, string declinedScene, OptionBool unlockOption)
	{
		s_purchasedScene = purchasedScene;
		s_declinedScene = declinedScene;
		s_unlockOption = unlockOption;
	}
	
	protected void OnEnable()
	{
		BFGLib.PurchaseSucceededNotification += OnPurchaseSucceeded;
		BFGLib.PurchaseFailedNotification += OnPurchaseFailed;
	}
	
	protected void OnDisable()
	{
		BFGLib.PurchaseSucceededNotification -= OnPurchaseSucceeded;
		BFGLib.PurchaseFailedNotification -= OnPurchaseFailed;
	}
	
	protected void OnGUI()
	{
		SystemGUI.StartFlexibleCenteredBox(m_width);
		GUILayout.Label(LocalText.Get(kUpsellKey), SystemGUI.LocalLabelStyle);
		if (m_purchasing)
		{
			GUILayout.Label(LocalText.Get(kWaitingKey), SystemGUI.LocalLabelStyle);
		}
		else if (GUILayout.Button(LocalText.Get(kBuyKey), SystemGUI.LocalButtonStyle))
		{
			m_purchasing = true;
			BFGLib.LogIAPBuyButtonTapped();
			BFGLib.StartPurchase(m_productID);
		}
		// The store may never answer, so Back stays while a purchase is under way.
		if (GUILayout.Button(LocalText.Get(kBackKey), SystemGUI.LocalButtonStyle))
		{
			BFGLib.LogIAPCloseButtonTapped();
			SceneLoader.LoadSceneThroughWhite(s_declinedScene);
		}
		SystemGUI.EndFlexibleCenteredBox();
	}
	
	/// <summary>
	/// Only a purchase of this screen's own product unlocks; any other is ignored.
	/// </summary>
	protected void OnPurchaseSucceeded(string productID)
	{
		if (productID != m_productID)
		{
			return;
		}
		m_purchasing = false;
		OptionManager.Set(s_unlockOption, true, OptionLayer.Global);
		SceneLoader.LoadSceneThroughWhite(s_purchasedScene);
	}
	
	protected void OnPurchaseFailed(string productID)
	{
		m_purchasing = false;
	}
}
