/*
 * Holds the app-wide singletons. Awake publishes Instance, and Start creates the User, hooks the
 * PlayHaven and AdColony events and configures AdColony and Google Analytics before InitGame.
 * InitGame instantiates every theme prefab parked off screen plus a disabled frog, then opens the
 * main menu. StartGameMode later destroys any previous GameMode and creates a fresh one that
 * reuses these themes and this frog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayHaven;

public class Gamelogic : MonoBehaviour
{
	public static Gamelogic Instance;
	public static User Me;
	public static GameMode GameMode;

	public GameMode gameModePrefab;
	public List<IngameTheme> themePrefabs;
	public Frog frogPrefab;

	public int MoreGamesCounter;

	private AudioSource BGmusic;

	[NonSerialized]
	public Frog Froggy;
	[NonSerialized]
	public List<IngameTheme> themes = new List<IngameTheme>();

	//Swarm ID & Auth
	public static int SWARMID = 0;
	public static string SWARMAUTH = "YOUR_SWARM_AUTH_KEY";

	//AdColony ID & ZoneID
	public static string ADCOLONY_APPID = "YOUR_ADCOLONY_APP_ID";
	public static string ADCOLONY_ZONEID1 = "YOUR_ADCOLONY_ZONE_ID";

	//Google Analytics account & domain
	public static string GA_ACCOUNTID = "UA-00000000-0";
	public static string GA_DOMAIN = "example.com";

	public static readonly float Gravity = -25;

	// PH AdvertCounter
	private static int MAX_PH_ADVERT_COUNTER = 10;

	/// <summary>
	/// Stored in PlayerPrefs, so the count persists between launches.
	/// </summary>
	private int PHAdvertCounter {
		get { return PlayerPrefs.GetInt("FS_PHAdvertCounter", 0); }
		set { PlayerPrefs.SetInt("FS_PHAdvertCounter", value); }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Me = new User();
		BGmusic = GameObject.Find("BGMusic").audio;
		PlayHavenManager.instance.OnBadgeUpdate += OnBadgeUpdate;
		AdColony.OnV4VCResult += IAPPackage.OnV4VCResult;

		AdColony.Configure("1.0.1", ADCOLONY_APPID, new string[] {ADCOLONY_ZONEID1});
		GoogleAnalyticsHelper.Instance.Settings(GA_ACCOUNTID, GA_DOMAIN);

		InitGame();

		SwarmLoginManager.addLoginListener(OnSwarmLogin);


		if (PlayerPrefs.GetInt("Swarm", 0) == 1)
			Swarm.init(SWARMID, SWARMAUTH);
	}
	
	void Update() {
		if (Input.GetKey(KeyCode.Escape)) {
			// The exit popup opens only when no GameMode with a HUD exists.
			if (GameMode == null || GameMode.hud == null) {
				StartCoroutine(GUIPopUpLayer.Instance.ShowExitPopup());
			}
		}
	}

	private void OnSwarmLogin(int login)
	{
		// The stored flag decides whether Start calls Swarm.init on the next launch.
		if (login == 3)
			PlayerPrefs.SetInt("Swarm", 1);
		else if (login == 4)
			PlayerPrefs.SetInt("Swarm", 0);
	}

	IEnumerator CheckIpodMusic() {
		yield return 1;
	}

	public void InitGame()
	{
		BGmusic.mute = !Me.saveData.IsMusicEnabled;
		InitThemes();
		InitFrog();
		StartCoroutine(GUIBarLayer.Instance.ShowMainMenu());
	}

	public void InitStoreKit()
	{
	}

	public System.Collections.IEnumerator StartGameMode()
	{
		// Runs before instantiation so only one GameMode exists. DestroyImmediate lets its
		// OnDestroy release the themes and frog before the new Init reuses them.
		DestroyGameMode();

		GameMode = GameObject.Instantiate(gameModePrefab) as GameMode;
		GameMode.transform.parent = transform;
		GameMode.Init();
		
		yield return true;
	}

	public void DestroyGameMode()
	{
		if (GameMode != null)
		{
			GameObject.DestroyImmediate(GameMode.gameObject);
			GameMode = null;
		}
	}

    /// <summary>
    /// Shows an interstitial once the persisted counter reaches MAX_PH_ADVERT_COUNTER, then resets
    /// it. Starting from 0, the 11th call shows the ad.
    /// </summary>
    public void sendPlayHavenAdvertRequest()
    {
        if (PHAdvertCounter >= MAX_PH_ADVERT_COUNTER)
        {
            HeyzapLib.showInterstitialAd();
            PHAdvertCounter = 0;
        }
        else
        {
            ++PHAdvertCounter;
        }
    }

	public IEnumerator sendPlayHavenMoreGamesReqest()
	{
		PlayHavenBinding.SendRequest(PlayHavenBinding.RequestType.MORE_GAMES, "more_games");
		yield return 1;
	}

	/// <summary>
	/// The sign of acceleration.x picks the direction, and the tilt magnitude maps linearly onto 0
	/// to 90 degrees, negated for positive tilt. Example: a tilt of 0.5 gives -45. Lerp clamps, so
	/// magnitudes above 1 give 90.
	/// </summary>
	public float GetTiltAngle()
	{
		float dir = Input.acceleration.x > 0 ? 1f : -1f;
		float tilt = dir * Input.acceleration.y;

		if (tilt > 0f) return -Mathf.Lerp(0f, 90f, Mathf.Abs(tilt));
		else if (tilt < 0f) return Mathf.Lerp(0f, 90f, Mathf.Abs(tilt));

		return 0f;
	}

	/// <summary>
	/// Each instance is parked at x = -100000 and disabled, along with its water, until GameMode
	/// enables it.
	/// </summary>
	void InitThemes()
	{
		IngameTheme theme;
		for (int i = 0; i < Instance.themePrefabs.Count; ++i) {
			theme = GameObject.Instantiate(Instance.themePrefabs[i]) as IngameTheme;
			theme.transform.parent = transform;
			theme.transform.position = new Vector3(-100000f, theme.transform.position.y, theme.transform.position.z);
			theme.GetComponent<IngameTheme>().enabled = false;
			theme.transform.FindChild("Foreground").FindChild("dynamic_water").GetComponent<Water>().enabled = false;

			themes.Add(theme);
		}
	}

	void InitFrog()
	{
		Froggy = GameObject.Instantiate(frogPrefab) as Frog;
		Froggy.transform.parent = transform;
		Froggy.GetComponent<Frog>().enabled = false;
	}

	void OnApplicationPause(bool pause) {
		if (!pause) {
			// Check for not consumed pending purchases and give it to the user
			IAPPackage.CheckInventory(1);
		}
	}

	void OnBadgeUpdate(int requestId, string badge)
	{
		Debug.Log("________________badge = "+badge+", request = "+requestId);
		int value = 0;
		// Non-numeric badges are ignored and leave MoreGamesCounter unchanged.
		if (int.TryParse(badge, out value)) {
			MoreGamesCounter = value;
			//refresh
			GUIBarLayer.Instance.SetMoreGamesNotification();
		}
	}
}
