/*
 * Starts a Flurry session and requests a banner ad two seconds after the component starts, and
 * again two seconds after each resume from pause. The static instance, set in Awake, is what the
 * delayed coroutine calls through. Flurry's Android manager events are subscribed while the
 * component is enabled and removed when it is disabled. Most handlers only log, but receiving an
 * ad for the space triggers displayAd, which completes the fetch-then-display sequence.
 */
using UnityEngine;
using System.Collections;

public class AdsModel : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the most recently awakened component, and ShowAdsSoon calls through it, so
	/// with two AdsModel objects the later one makes every banner request.
	/// </summary>
	public static AdsModel instance;
	private FlurryAdPlacement flurryAdPlacement;
	/// <summary>
	/// The same space name is used for the fetch request and for the display call made when the ad
	/// arrives.
	/// </summary>
	private string FLURRY_BANNER = "banner";

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{	
		InitFlurry();	
	}

	// Update is called once per frame
	void Update () 
	{

	}

	void OnEnable()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
	}

	/// <summary>
	/// Unity passes false when the app resumes, and only then is a new banner requested, after the
	/// same two-second delay.
	/// </summary>
	void OnApplicationPause( bool iPause )
	{
		if ( !iPause )
		{
			StartCoroutine(ShowAdsSoon());			
		}
	}

	/// <summary>
	/// WaitForSeconds counts scaled game time, so a timeScale of zero holds the fetch back
	/// indefinitely.
	/// </summary>
	IEnumerator ShowAdsSoon()
	{
		yield return new WaitForSeconds(2f);
		instance.ShowFlurryBannerAds();	
		
	}

	/// <summary>
	/// Mirrors OnEnable one for one, so the static Flurry events stop calling this component once
	/// it is disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
	}

	/// <summary>
	/// Opens the session before scheduling the first fetch, so a fetch started from here always
	/// follows session start.
	/// </summary>
	void InitFlurry()
	{
		FlurryAndroid.onStartSession(GetFlurryKey(), true, false);
		StartCoroutine(ShowAdsSoon());
	}

	public void ShowFlurryBannerAds() {
		Debug.Log("Showing flurry ads");
		FlurryAndroid.fetchAdsForSpace(FLURRY_BANNER, flurryAdPlacement);
	}

	string GetFlurryKey()
	{
		return "YOUR_FLURRY_API_KEY";
	}
		
	/// <summary>
	/// Every handler from here on only logs the ad space it receives, except
	/// spaceDidReceiveAdEvent, which also displays the ad.
	/// </summary>
	void adAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: adAvailableForSpaceEvent: " + adSpace );
	}

	void adNotAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: adNotAvailableForSpaceEvent: " + adSpace );
	}

	void onAdClosedEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onAdClosedEvent: " + adSpace );
	}

	void onApplicationExitEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onApplicationExitEvent: " + adSpace );
	}
	
	void onRenderFailedEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onRenderFailedEvent: " + adSpace );
	}
	
	void spaceDidFailToReceiveAdEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: spaceDidFailToReceiveAdEvent: " + adSpace );
	}
	
	void spaceDidReceiveAdEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: spaceDidReceiveAdEvent: " + adSpace );

		// You must call displayAd() after spaceDidReceiveAdEvent() has been called.
		// Keep in mind that ad will popup after calling displayAd() with a delay, which is 100% controllable by the second parameter.
		// Use this delay to show Flurry ad at "right" moment.
		FlurryAndroid.displayAd(FLURRY_BANNER,flurryAdPlacement, 1000);
	}
	
	void onAdClickedEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onAdClickedEvent: " + adSpace );
	}
	
	void onAdOpenedEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onAdOpenedEvent: " + adSpace );
	}
	
	void onVideoCompletedEvent( string adSpace )
	{
		Debug.Log( "CALVIRA: Flurry: onVideoCompletedEvent: " + adSpace );
	}


};
