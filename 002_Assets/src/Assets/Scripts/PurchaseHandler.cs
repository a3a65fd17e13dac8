/*
 * A persistent singleton that applies in-app purchases to the saved game data, shows or hides the
 * ads, and fetches a one-time cross-promotion notice at start. Awake sets the ad state from saved
 * data and starts a coroutine that swaps the two promo banners every 25 seconds. HideAdsManually
 * and RefreshAdPurchase stop and restart that coroutine by its name. RegisterPurchase turns a
 * store product id into an unlock or a coin grant, then saves.
 */
using UnityEngine;
using System.Collections;

public class PurchaseHandler : MonoBehaviour 
{
	
	
	[HideInInspector] public int showAdCounter = 0;
	
	public static PurchaseHandler _instance = null;
	/// <summary>
	/// When none exists yet, creates a new object with this component. AddComponent runs Awake at
	/// once, and Awake then registers the instance and finds the banners.
	/// </summary>
	public static PurchaseHandler instance
	{
		get
		{
			if (_instance == null) {
				_instance = new GameObject("PurchaseHandler").AddComponent<PurchaseHandler>();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Coins granted by the basic, standard, deluxe and super packs, in that index order.
	/// </summary>
	public static int[] CoinPackValues = {2500,6000,14000,31000};
	public static void HideAdsManuallyHelper(bool val) {
		// Reads the field directly, not the property, so an instance must already exist.
		_instance.HideAdsManually(val);
	}
	
	public static string GetCoinValueString(int index){
		// Formats with a group separator: 2500 becomes "2,500" and 31000 becomes "31,000", with
		// the separator following the current culture. An index outside 0 to 3 throws.
		return CoinPackValues[index].ToString("##,###");
	}
	
	private GameObject adBannerBHBGO, adBannerBHAEGO;
	/// <summary>
	/// 0 means the first promo banner is showing, 1 the second. UpdateAdBanner flips it.
	/// </summary>
	private int adIndex = 0;
	
	/// <summary>
	/// False once ad removal has been bought. While false, no banner is shown or rotated.
	/// </summary>
	private bool _showAd = true;
	
	public void Awake() {
		if (_instance == null) {
			_instance = this;
		}

		// Keeps this object alive across scene loads, so purchases and the banner timer survive
		// scene changes.
		DontDestroyOnLoad(this);
		
		adBannerBHBGO = GameObject.Find("AdBannerBHB");
		adBannerBHAEGO = GameObject.Find("AdBannerBHAE");
		// The second banner starts hidden. The first shows only when ads are allowed and unlockAll
		// is off.
		adBannerBHAEGO.SetActiveRecursively(false);
		
		_showAd = !SaveLoadManager.instance.gameData.removeAds;

		BannerView.HideAds(!_showAd || SaveLoadManager.unlockAll);

		adBannerBHBGO.SetActiveRecursively(_showAd && !SaveLoadManager.unlockAll);
		
		// Started by name so that StopCoroutine with the same string can stop it later.
		StartCoroutine("UpdateAdBanner");
	}
	
	public void Start()
	{
		StartCoroutine("GetNotification");
		
		// The ad library is only started on Android and iPhone.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			HeyzapLib.load();
			HeyzapLib.enableAds();
		}
		
		GameCenter.StartGameCenter();
	}
	
	public void RegisterPurchase(string productId)
	{		
		
		SaveLoadManager bShareManager = SaveLoadManager.instance;
		
		// An unrecognized product changes nothing but still triggers a save.
		switch (StoreKit.GetStoreEnumFromStringId(productId)) {
			case StoreKit.STORE_ITEM.N00B_PACK :
				bShareManager.gameData.UpgradePackHelper();
				// The beginner pack also turns the ads off.
				RefreshAdPurchase(true);
				break;
			case StoreKit.STORE_ITEM.MEGA_POINTS :
				bShareManager.gameData.CoinMultiplierHelper();
				break;
			case StoreKit.STORE_ITEM.AUTO_RELOAD :
				bShareManager.gameData.AutoReloadHelper();
				break;
			case StoreKit.STORE_ITEM.MAX_JOHNNY :
				bShareManager.gameData.MaximumJohnnyHelper();
				break;
			case StoreKit.STORE_ITEM.MAX_SUPER :
				bShareManager.gameData.MaximumSupersHelper();
				break;
			case StoreKit.STORE_ITEM.KING_OF_THE_SEVEN_SEAS :
				bShareManager.gameData.KingOfSevenSeasHelper();
				break;
			case StoreKit.STORE_ITEM.COIN_PACK_BASIC :
				bShareManager.gameData.coins += CoinPackValues[0];
				break;
			case StoreKit.STORE_ITEM.COIN_PACK_STANDARD :
				bShareManager.gameData.coins += CoinPackValues[1];
				break;
			case StoreKit.STORE_ITEM.COIN_PACK_DELUXE :
				bShareManager.gameData.coins += CoinPackValues[2];
				break;
			case StoreKit.STORE_ITEM.COIN_PACK_SUPER :
				bShareManager.gameData.coins += CoinPackValues[3];
				break;
		}
		
		bShareManager.SaveData("");
	}

	// Refresh purchase on startup
	public bool RefreshPurchases() {
		
		// Only with a network: clears managed purchases before asking the Android side to refresh.
		// Returns whether the request was sent.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			SaveLoadManager.instance.gameData.ResetManagedPurchases();
			
			AndroidNativeHelper.AndroidCall("RefreshPurchases");
			return true;
		}
		return false;
	}
	
	public void HideAdsManually(bool val) 
	{
		BannerView.HideAds(val);
		// Hiding stops the rotation and both banners. Showing restores the banner adIndex points
		// to, if ads are allowed, and restarts the rotation, whose next swap then comes about 25.1
		// seconds later.
		if (val) {
			StopCoroutine("UpdateAdBanner");
			adBannerBHBGO.SetActiveRecursively(false);
			adBannerBHAEGO.SetActiveRecursively(false);
		}else{
			if (adIndex == 0) {
				adBannerBHBGO.SetActiveRecursively(!val && _showAd);
				adBannerBHAEGO.SetActiveRecursively(false);
			}else{
				adBannerBHAEGO.SetActiveRecursively(!val && _showAd);
				adBannerBHBGO.SetActiveRecursively(false);
			}
			StartCoroutine("UpdateAdBanner");	
		}
	}

	private void RefreshAdPurchase(bool purchased) 
	{
		// Stops the rotation before changing the ad state, then restarts it under the new state.
		StopCoroutine("UpdateAdBanner");
		
		_showAd = !purchased;
		//Hides the ad banner if its supposed to not show or all is unlocked
		BannerView.HideAds(!_showAd || SaveLoadManager.unlockAll);

		adBannerBHBGO.SetActiveRecursively(_showAd && !SaveLoadManager.unlockAll);
		StartCoroutine("UpdateAdBanner");
	}

	public void OnApplicationPause(bool pause)
	{
	}
	
	public void OnApplicationQuit()
	{
		Destroy(gameObject);
	}
	
	public void AdBannerBHBPressed() 
	{
		
		string fbURL = "https://promo.example/bhb";
		
		// Android gets a store link in place of the default link. Analytics are logged before the
		// link opens.
		if (Application.platform == RuntimePlatform.Android) {
			fbURL = "https://store.example/apps/details?id=com.example.bhb&referrer=utm_source%3Dexamplestudio%26utm_medium%3Dbanner%26utm_content%3DSuperWavesSurvivor";
		}
		
		Analytics.TrackEvent("Cross-Promotion", "Banner Click", "AdBannerBHBPressed");
		Analytics.TrackView("Purchase Handler");
		
		Application.OpenURL(fbURL);
	}
	
	public void AdBannerBHAEPressed() 
	{
		string fbURL = "https://promo.example/bhae";
		
		if (Application.platform == RuntimePlatform.Android) {
			fbURL = "https://store.example/apps/details?id=com.example.bhae&referrer=utm_source%3Dexamplestudio%26utm_medium%3Dbanner%26utm_content%3DSuperWavesSurvivor";
		}
		
		Analytics.TrackEvent("Cross-Promotion", "Banner Click", "AdBannerBHAEPressed");
		Analytics.TrackView("Purchase Handler");
		
		Application.OpenURL(fbURL);
	}
	
	private IEnumerator GetNotification() {
		
		string notificationSource;
		
		if (Application.platform == RuntimePlatform.Android) {
			notificationSource = "http://promo.example/crosspromote/android/superwavessurvivor/notify.txt";
		}
		else {
			notificationSource = "http://promo.example/crosspromote/ios/superwavessurvivor/notify.txt";
		}
		
		WWW www = new WWW(notificationSource);
		
		yield return www;
		
		if (www.error == null) {
			string[] assetsData = www.text.Split('\n');
			int notifyMessage = int.Parse(assetsData[0]);
			if (PlayerPrefs.GetInt("CrossPromote") < notifyMessage) {
				CustomDialog.ShowLinkNotification(SaveLoadManager.Decrypt(assetsData[1]), SaveLoadManager.Decrypt(assetsData[2]), SaveLoadManager.Decrypt(assetsData[3]), SaveLoadManager.Decrypt(assetsData[4]), SaveLoadManager.Decrypt(assetsData[5]));
				PlayerPrefs.SetInt("CrossPromote", notifyMessage);
			}
		}
		
	}
	
	/// <summary>
	/// After a short start delay, loops forever, swapping the visible banner every 25 seconds while
	/// ads are allowed. While ads are off it keeps waiting but changes nothing.
	/// </summary>
	private IEnumerator UpdateAdBanner() {
		
		yield return new WaitForSeconds(0.1f);
		
		while (true) {
			
			yield return new WaitForSeconds(25.0f);
			
			if (_showAd && !SaveLoadManager.unlockAll) {
				if (adIndex == 0) {
					adBannerBHAEGO.SetActiveRecursively(true);
					adBannerBHBGO.SetActiveRecursively(false);
					adIndex = 1;
				}else{
					adBannerBHAEGO.SetActiveRecursively(false);
					adBannerBHBGO.SetActiveRecursively(true);
					adIndex = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Holds separate achievement ids for Android and iOS.
	/// </summary>
	public HeyzapHelper.HeyzapAchievement achCompletedTutorials;

	public void SeeIfAllTutorialsAreDone() {
		// Unlocks only once all tutorials are complete and the game is not in the death state.
		// Other platforms get nothing.
		if (SaveLoadManager.instance.gameData.tutorialsComplete && GameStateManager.instance.currentGameState != GameStateManager.GAME_STATE.DEATH) {
			
			if (Application.platform == RuntimePlatform.Android) {
				HeyzapLib.unlockAchievement(achCompletedTutorials.achievementID);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				HeyzapLib.unlockAchievement(achCompletedTutorials.achievementIDIos);
			}
		}
	}
}
