/*
 * Runs AdMob ads from one persistent object. The first instance survives scene loads and requests
 * an interstitial at once, and later copies destroy themselves. Each scene load shows a bottom
 * banner on the scene named Main and hides it on any other scene. Interstitial state lives in
 * static flags: the loaded handler sets ready, the failed handler sets fail and schedules a retry,
 * and a closed ad triggers a fresh request. WaitForAd is a coroutine that polls these flags and
 * then either shows the ad or requests a new one.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;

public class GoogleAd : MonoBehaviour 
{
    public static BannerView bannerView;
	public static InterstitialAd interstitial;
	/// <summary>
	/// Set when loading fails or the player presses Jump during WaitForAd; cleared by
	/// refreshInterstitial.
	/// </summary>
	private static bool fail;
	/// <summary>
	/// Set by the loaded handler and cleared on each refresh; WaitForAd shows the ad only when it
	/// is true.
	/// </summary>
	private static bool ready;
	private static bool bannerReady;

	/// <summary>
	/// The surviving GameObject; RefreshLater coroutines run on its GoogleAd component, so it must
	/// exist before any load can fail.
	/// </summary>
	private static GameObject instance;

	/// <summary>
	/// The address WaitForAd pings to tell whether the network answers.
	/// </summary>
	public static string pingAddress = "74.125.224.72";

	void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        // A copy that arrives with a later scene is destroyed, so only one object requests ads.
        if (instance != null)
        {
            DestroyImmediate(gameObject);
        }

        else
        {
            instance = gameObject;
            refreshInterstitial();
            Debug.Log("requesting");
        }

    }

    void OnLevelWasLoaded()
    {
        // Outside Main the banner is hidden, not destroyed, so on returning to Main, RequestBanner
        // only shows it again.
        if (Application.loadedLevelName == "Main")
        {
            RequestBanner(AdPosition.Bottom);
            Debug.Log("showing banner");
        } 
        else
        {
            if(bannerView != null)
            {
                bannerView.Hide();
            }

        }
    }

    public static void ShowBan()
    {
        bannerView.Show();
    }

    void Start()
    {
        // Applies the banner rule to the scene the object starts in.
        OnLevelWasLoaded();
    }

    /// <summary>
    /// Waits up to 5 s for a ping reply or a ready ad. If the ping answered, it then polls until
    /// the ad is ready, loading fails, Jump is pressed, or 15 s have passed since the start.
    /// Example: the ping answers at 1 s and the ad loads at 4 s, so the ad shows at about 4 s. If
    /// ready became true before the ping finished, ping.time is -1, polling is skipped, and the ad
    /// still shows.
    /// </summary>
    public static IEnumerator WaitForAd()
	{
		float startTime = Time.time;
		Ping ping = new Ping(pingAddress);

		while(!ping.isDone && Time.time < (startTime + 5f) && !ready)
		{
			yield return null;
		}

		Debug.Log("ping: " + ping.time);

		if(ping.time != -1)
		{
			while(!ready && !fail && Time.time < (startTime + 15f))
			{
				// Yields one frame per pass so the handlers can change the flags between checks.
				yield return new WaitForSeconds(0f);

                if (Input.GetButtonDown("Jump"))
                {
                    fail = true;
                }
				Debug.Log("checking");
			}
		}

		if(ready)
		{
			ShowInterstitial();
			Debug.Log("showing ad");
		}

		else
		{
			// Not ready by the deadline, so the pending ad is dropped and a fresh one is
			// requested.
			refreshInterstitial();
		}
	}

	public enum states{StartAd, GameOverAd};

	/// <summary>
	/// Clears both flags before the new request, so a ready or fail left from the previous ad
	/// cannot reach WaitForAd.
	/// </summary>
	public static void refreshInterstitial()
	{
		fail = false;
		ready = false;
		RequestInterstitial();
	}

		/// <summary>
		/// Reuses the single static banner: once it exists it is only shown, so the ad unit and
		/// position from the first call stay fixed.
		/// </summary>
		private void RequestBanner(AdPosition adPos)
		{
		string adUnitId = GameController.instance.adUnitIDBanner;
		if(bannerView != null)
			{
				bannerView.Show();
				return;
			}

			bannerView = new BannerView(adUnitId, AdSize.SmartBanner, adPos);

			// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}

	/// <summary>
	/// Reads the ad unit id through GameController.instance, so that object must exist before the
	/// first request.
	/// </summary>
	public static void RequestInterstitial()
	{
		string adUnitId = GameController.instance.adUnitIDInterstitial;
		// Each refresh destroys the old interstitial, builds a new one and subscribes the handlers to it.
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}


		

		/// <summary>
		/// Builds a new request on every call; both banner and interstitial loads use it.
		/// </summary>
		private static AdRequest createAdRequest()
	{
		return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("YOUR_TEST_DEVICE_ID")
				.AddKeyword ("game")
				.SetBirthday (new System.DateTime (1995, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		}

		/// <summary>
		/// When the ad has not loaded, this only logs a message.
		/// </summary>
		public static void ShowInterstitial()
		{
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}

			else
			{
				print("interstitial not ready yet");
			}
		}
		
		public static void HandleInterstitialLoaded(object sender, EventArgs args)
		{
			print("HandleInterstitialLoaded event received.");
			ready = true;
		}

		public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			print("HandleInterstitialFailedToLoad event received with message: "
							+ args.Message);
			// fail stays set until the retry, so a polling WaitForAd sees it; the retry waits 30 s so an
			// offline device does not ask again at once.
			fail = true;

			instance.GetComponent<GoogleAd>().StartCoroutine(RefreshLater(interstitial));
		}

		/// <summary>
		/// Requests again unless another request has replaced the failed interstitial meanwhile.
		/// </summary>
		static IEnumerator RefreshLater(InterstitialAd failed)
		{
			yield return new WaitForSeconds(30f);
			// Compares references. Example: a load fails at 0 s and WaitForAd refreshes at 15 s,
			// so at 30 s the interstitial is a different object and no second request goes out.
			if (interstitial == failed)
			{
				refreshInterstitial();
			}
		}

		public static void HandleInterstitialOpened(object sender, EventArgs args)
		{
			print("HandleInterstitialOpened event received");
		}

		private static void HandleInterstitialClosing(object sender, EventArgs args)
		{
			print("HandleInterstitialClosing event received");
		}

		public static void HandleInterstitialClosed(object sender, EventArgs args)
		{
			print("HandleInterstitialClosed event received");
			// Clears ready and starts loading the next ad as soon as this one closes.
			refreshInterstitial();
		}

		public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
			print("HandleInterstitialLeftApplication event received");
		}



}
