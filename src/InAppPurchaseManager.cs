/*
 * Runs the game's coin economy on top of the Soomla store. Start initializes the store, hooks
 * market purchases and registers for notifications, grants a first-launch or daily coin bonus, and
 * sets up a once-a-day Vungle video. Day tracking uses integer day numbers saved in PlayerPrefs,
 * with one key for the daily bonus and one for the video. Coins change through store calls or
 * through the named notifications BuyChangeBackground, BuyThrowStuff and addCoinsPubli, and each
 * change is followed by updateCoinsTexts. While a dialog or video is up, input is switched off and
 * back on through TurnOnOffInput notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla;
using Soomla.Store;
using UnityEngine.UI;

public class InAppPurchaseManager : MonoBehaviour
{
	
	
	public UnityEngine.UI.Image customDialog;

	public UnityEngine.UI.Image freeCoinsPanel;
	public UnityEngine.UI.Text freeCoinsText;
	public UnityEngine.UI.Text currentCoins;
	public UnityEngine.UI.Text storeCoinsText;

	public UnityEngine.UI.Text storePackBigSmall;
	public UnityEngine.UI.Text storePackSmall;
	public UnityEngine.UI.Text storePackMedium;
	public UnityEngine.UI.Text storePackBig;

	public UnityEngine.UI.Text galleryCoinsText;

	public GameObject GUI;

	public GameObject AdMobBanner;

	//Vungle
	public Button btnVungle;
	public UnityEngine.UI.Image panelStore;

	// Use this for initialization
	void Start ()
	{
		// The store is initialized before anything below reads or changes the coin balance, and
		// the purchase handler is attached right away so market purchases reach onMarketPurchase.
		SoomlaStore.Initialize (new WeCanAssets ());
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		
		// Each registered name has a handler method of the same name below that takes a
		// Notification.
		NotificationCenter.DefaultCenter ().AddObserver (this, "BuyChangeBackground");
		NotificationCenter.DefaultCenter ().AddObserver (this, "BuyThrowStuff");

		//Vungle
		NotificationCenter.DefaultCenter ().AddObserver (this, "addCoinsPubli");
		
		// The first launch gives 1000 coins and saves firstTime and today's number, so later
		// launches take the daily-bonus branch, which pays from the next day on.
		if (!PlayerPrefs.HasKey ("firstTime")) {
			StoreInventory.GiveItem ("coins", 1000);
			freeCoinsText.text = "1000";
			freeCoinsPanel.GetComponent<Animator> ().SetTrigger ("Down");
			setLastdayPlayed (getTodayNumber ());
			PlayerPrefs.SetInt ("firstTime", 1);
			PlayerPrefs.Save ();
		} else if (hasPassedADay ()) {
			// hasPassedADay also saves today's number, so a later launch on the same day takes
			// neither branch and pays nothing.
			StoreInventory.GiveItem ("coins", 500);
			freeCoinsText.text = "500";
			freeCoinsPanel.GetComponent<Animator> ().SetTrigger ("Down");
		}
		// Hides the banner at startup for players whose no_ads key is already set.
		checkAdsVisibility ();
		
		updateCoinsTexts ();
		
		
		// Assigned with = rather than +=, so this handler replaces any other on the event. It is
		// set before StartIabServiceInBg below and fills the four price labels with the market's
		// price-and-currency strings.
		StoreEvents.OnMarketItemsRefreshFinished = (List<MarketItem> x) => {
			
			
			
			// Each lookup casts the purchase type to PurchaseWithMarket. The four product IDs
			// fill, in order, the big-small, small, medium and big pack labels.
			PurchaseWithMarket pwMarket = StoreInfo.GetPurchasableItemWithProductId ("com.fentaria.wecan.big_small_pack").PurchaseType as PurchaseWithMarket;
			storePackBigSmall.text = pwMarket.MarketItem.MarketPriceAndCurrency;
			
			pwMarket = StoreInfo.GetPurchasableItemWithProductId ("com.fentaria.wecan.small_pack").PurchaseType as PurchaseWithMarket;
			storePackSmall.text = pwMarket.MarketItem.MarketPriceAndCurrency;
			
			pwMarket = StoreInfo.GetPurchasableItemWithProductId ("com.fentaria.wecan.medium_pack").PurchaseType as PurchaseWithMarket;
			storePackMedium.text = pwMarket.MarketItem.MarketPriceAndCurrency;
			
			pwMarket = StoreInfo.GetPurchasableItemWithProductId ("com.fentaria.wecan.big_pack").PurchaseType as PurchaseWithMarket;
			storePackBig.text = pwMarket.MarketItem.MarketPriceAndCurrency;
		};

		SoomlaStore.StartIabServiceInBg ();
		
		
		// The video button starts disabled and invisible, with alpha 0 on the first CanvasRenderer
		// found on the button or its children. Only the cached-ad handler below shows it again.
		btnVungle.enabled = false;
		btnVungle.GetComponentInChildren<CanvasRenderer> ().SetAlpha (0);
		
		// hasPassedADayPubli returns true only when a video was already watched today, so Vungle
		// is set up only when none has been watched yet today.
		if (!hasPassedADayPubli ()) {
			Vungle.init ("VUNGLE_ANDROID_APP_ID", "VUNGLE_IOS_APP_ID");
			//Scripts para cargar la publi de vungle si es que hay
			Vungle.onCachedAdAvailableEvent += () => {
				// Checked again because an ad can be cached after a video was watched. The enabled
				// test stops repeated cache events from redoing the work.
				if (!hasPassedADayPubli () && btnVungle.enabled == false) {
					btnVungle.enabled = true;
					btnVungle.GetComponentInChildren<CanvasRenderer> ().SetAlpha (1);	
				}
			};

			//Al empezar un video
			Vungle.onAdStartedEvent += () => {
				//actualizamos las monedas conseguidas
				updateCoinsTexts ();
				//desactivamos el input
				NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", false));
			};
			
			//Al finalizar un video
			Vungle.onAdEndedEvent += () => {
				
				//actualizamos las monedas conseguidas
				updateCoinsTexts ();
				//una vez vista ya no podremos volver a ver la publi hasta el siguiente día
				btnVungle.enabled = false;
				btnVungle.GetComponentInChildren<CanvasRenderer> ().SetAlpha (0);
				
				// Saving today's number makes hasPassedADayPubli true until the date changes, so
				// the cached-ad handler will not re-enable the button that day.
				setLastdayPlayedPubli (getTodayNumber ());
				//activamos el input
				NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", true));
			};
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	//Check if ads have been removed in order to remove AdMob banner
	private void checkAdsVisibility ()
	{
		// Only the key's presence matters. Any stored value hides the banner.
		if (PlayerPrefs.HasKey ("no_ads")) {
			AdMobBanner.gameObject.SetActive (false);
		}
	}
	
	//Update text with current coins
	public void updateCoinsTexts ()
	{
		// Reads the balance from the store for each of the three labels. Appending an empty string
		// turns the number into text.
		storeCoinsText.text = ((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance () + "";
		
		currentCoins.text = ((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance () + "";
		galleryCoinsText.text = ((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance () + "";
	}
	
	/// <summary>
	/// Runs for every market purchase, whatever item was bought. It sets no_ads, hides the banner,
	/// refreshes the coin labels, sends the store panel up and turns input back on.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		PlayerPrefs.SetInt ("no_ads", 1);
		checkAdsVisibility ();				
		updateCoinsTexts ();
		
		panelStore.GetComponent<Animator> ().SetTrigger ("Up");
		//Activamos el input
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", true));
	}

	void BuyChangeBackground (Notification notification)
	{
		// Takes a fixed 1500 coins when the BuyChangeBackground notification arrives.
		StoreInventory.TakeItem ("coins", 1500);
		updateCoinsTexts ();
	}
	
	void BuyThrowStuff (Notification notification)
	{
		// Same pattern for BuyThrowStuff, at 400 coins.
		StoreInventory.TakeItem ("coins", 400);
		updateCoinsTexts ();
	}

	//Scripts para recibir monedas por vungle
	void addCoinsPubli (Notification notification)
	{
		// Gives 500 coins directly. This handler is reached through the addCoinsPubli notification
		// that OnAcceptPlayVungle posts.
		StoreInventory.GiveItem ("coins", 500);
		
		//añadimos cuantas monedas quieras obtener por ver el video
		Reward rewardPortrait = new VirtualItemReward ("small_pack", "Un pequeño pack de monedas.", "coins", 500);
		rewardPortrait.Schedule = Soomla.Schedule.AnyTimeUnLimited ();
		
		updateCoinsTexts ();
	}

	/// <summary>
	/// Each pack button logs a Flurry event named after itself and then buys the next pack up:
	/// small buys big_small_pack, medium buys small_pack, big buys medium_pack and giant buys
	/// big_pack.
	/// </summary>
	public void OnClickSmallCoinsPack ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnClickSmallCoinsPack"));
		StoreInventory.BuyItem ("big_small_pack");
	}

	public void OnClickMediumCoinsPack ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnClickMediumCoinsPack"));
		StoreInventory.BuyItem ("small_pack");
	}

	public void OnClickBigCoinsPack ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnClickBigCoinsPack"));
		StoreInventory.BuyItem ("medium_pack");
	}

	public void OnClickGiantCoinsPack ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnClickGiantCoinsPack"));
		StoreInventory.BuyItem ("big_pack");
	}

	/// <summary>
	/// Only opens the confirm dialog and disables input. OnAcceptPlayVungle plays the video, and
	/// OnCancelPlayVungle turns input back on.
	/// </summary>
	public void OnClickPlayVungle ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnClickPlayVungle"));
		customDialog.gameObject.SetActive (true);
		//desactivamos el input
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", false));
	}

	public void OnAcceptPlayVungle ()
	{
		// The reward is posted before playAd, so the 500 coins are given when the player accepts,
		// not when the video ends.
		NotificationCenter.DefaultCenter ().PostNotification (this, "addCoinsPubli");
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "flurryEvent", "OnAcceptPlayVungle"));
		customDialog.gameObject.SetActive (false);
		Vungle.playAd (false, string.Empty, 6);
        
	}

	public void onVungleAdViewed (bool completed, double timeWatched)
	{
		if (completed) {
			
		}
	}

	public void OnCancelPlayVungle ()
	{
		NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", true));
		customDialog.gameObject.SetActive (false);
	}

	//Número del día de hoy, creciente de un día a otro
	private int getTodayNumber ()
	{
		// Year*1000 + DayOfYear keeps days in order across years. Day 365 of year Y gives
		// Y*1000+365, and day 1 of Y+1 gives Y*1000+1001, which is larger. Uses local time.
		return DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
	}
	
	//Para darnos monedillas gratis una vez al día
	private void setLastdayPlayed (int lastDayPlayed)
	{
		// Saved as a float. For any year below 16,777 the value stays under 16,777,216, the range
		// where a float holds every integer exactly, so comparisons stay exact.
		PlayerPrefs.SetFloat ("lastDayPlayed", lastDayPlayed);
		PlayerPrefs.Save ();
	}

	public bool hasPassedADay ()
	{
        
		// With no saved key, the default of -1 is below any day number, so the first check returns
		// true. A true result also saves today, so a second call on the same day returns false.
		if (getTodayNumber () > this.getLastDayPlayed ()) {
			setLastdayPlayed (getTodayNumber ());
			return true;
		}
        
		return false;
	}

	private float getLastDayPlayed ()
	{
		return PlayerPrefs.GetFloat ("lastDayPlayed", -1);
	}
    
	//Para dar una vez al día la publi de vungle
	private void setLastdayPlayedPubli (int lastDayPlayedPubli)
	{
		PlayerPrefs.SetFloat ("lastDayPlayedPubli", lastDayPlayedPubli);
		PlayerPrefs.Save ();
	}

	public bool hasPassedADayPubli ()
	{
        
		// No saved key means no video has been watched yet, so this returns false.
		if (!PlayerPrefs.HasKey ("lastDayPlayedPubli"))
			return false;
		
		if (getTodayNumber () > this.getLastDayPlayedPubli ()) {
			return false;
		}
        
		return true;
	}

	private float getLastDayPlayedPubli ()
	{
		return PlayerPrefs.GetFloat ("lastDayPlayedPubli", -1);
	}
}
