/*
 * Runs the main room scene. Awake loads the save, resets or rebuilds it when needed, loads the
 * master tables and starts an info download that decides whether ads show. Start builds the ghost
 * slots and catches up on arrivals missed while the app was closed. After that, Update runs on
 * timers. Once a second it handles ghost arrivals and the banner. Every ten seconds it handles
 * charm goods ("mayoke") and room phenomena. It also expires the active ofuda and applies the
 * player's life loss and regeneration. Static fields share state with other scripts: the inner
 * scene, life, ofuda and flags. Three coroutines switch between the room, dictionary and exchange
 * views behind a closing and reopening curtain.
 */
using Soomla.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Values for innerScene. The transition methods set it, and Update runs room logic only while
	/// it equals SCENE_MAIN.
	/// </summary>
	public const int SCENE_MAIN = 0;
	public const int SCENE_DICTIONARY = 1;
	public const int SCENE_EXCHANGE = 2;
	public int DebugGhostId;
	public bool DebugStart;
	public static InfoData AppInfo;
	public static bool bunnerAdsVisibleFlg;
	public GameObject BunnerObj;
	public IMobileBunner Bunner;
	private GameObject characterObj;
	private CharacterController con;
	public Camera mainCamera;
	public Camera itemCamera;
	public Camera dictCamera;
	public Camera exchangeCamera;
	public Camera uiCamera;
	public GameObject CMButton;
	public GameObject BaseIF;
	public UILabel lvLabel;
	public UILabel pointLabel;
	public GameObject LevelMeter;
	public GameObject ButtonBuyItem;
	/// <summary>
	/// Value shown in pointLabel. Update moves it toward the saved fire count each frame so that
	/// gains count up on screen.
	/// </summary>
	public static int firePoint = 0;
	public UILabel nextPointLabel;
	public UILabel maxLvLabel;
	public GameObject nextLvObj;
	public GameObject UIRoot;
	public GameObject UIRootBuy;
	public GameObject mainLight;
	private Vector3 lastSakuraPos = Vector3.zero;
	/// <summary>
	/// Set at the start of each transition rather than at its end, so room logic in Update stops
	/// while the curtain animates.
	/// </summary>
	public static int innerScene = Main.SCENE_MAIN;
	/// <summary>
	/// Seconds added to nextGhostCommingTime per arrival. Update puts it back to 60 when a timed
	/// ofuda expires.
	/// </summary>
	public static int ghostCommingInterval = 60;
	private static bool nendShowFlg;
	public static float phenomenonTime;
	public static float nextPhenomenonTime;
	public static int phenomenonId;
	public static int fireNumFactor = 1;
	private float intervalTime;
	private float intervalTimeMayoke;
	private float intervalTimePhenomenon;
	public GameObject top_box;
	public GameObject bottom_box;
	private int transitionStep;
	private float cameraChangeTime;
	/// <summary>
	/// While false, Update hides the banner, skips arrivals, goods, phenomena and damage, and holds
	/// life at 3. loadAndInRoomGhost and onBuyButtonClick clear it; onPurchaseClose sets it again.
	/// </summary>
	public static bool roomActionFlg = true;
	private Camera toCamera;
	private List<InRoomGhost> inRoomGhostList;
	private UserData userData;
	public static SoundManager sm;
	public static int mayokeCount;
	public static bool inRoomNewest;
	private bool resumeFlg = false;
	/// <summary>
	/// Zero means no ofuda is active. Update clears it once TickSec passes ofudaEndTime, and
	/// mayokeGoods clears ids 3 and 7 after one spawn batch.
	/// </summary>
	public static int ofudaId;
	public static long ofudaEndTime;
	public static bool OfudaEndFlag;
	public static bool AdsFlg;
	public static bool hamayaUse;
	/// <summary>
	/// Player life, from 0 to 3. sakuraDamage lowers it, Update restores one point per 6 seconds
	/// without damage, and sakuraLifeToEffect shows it through the main light.
	/// </summary>
	public static int sakuraLife = 3;
	/// <summary>
	/// A nonzero id asks for one damage effect. Update starts sakuraDamage with it and sets it back
	/// to 0, so each request is handled once.
	/// </summary>
	public static int sakuraDamageId = 0;
	public static long lastDamageTime;
	public static bool sakuraMoveFlg;
	private float sakuraSpeed;
	public GameObject damageRedImage;
	public static bool purchaseWindowMode = false;

	private void Awake()
	{
		Debug.Log("********** Main.Awake ***********");
    
    this.userData = UserData.instance;
    
    try
    {
      // If loading throws, progress is forced to 0 so the block below writes a fresh save.
      UserData.Load();
    }
    catch (Exception)
    {
      Debug.Log("********** userData.Load Failed ***********");
      userData.data.tutoProgress = 0;
    }
    
    Debug.Log("********** 111 tutoProgress :" + userData.data.tutoProgress);
    
    // A save without the ghostCount array is also reset to progress 0.
    if (this.userData.data.ghostCount == null)
    {
      this.userData.data.tutoProgress = 0;
    }
    
    Debug.Log("********** 222 tutoProgress :" + userData.data.tutoProgress);
    // Any progress below 220 restarts at zero, so only saves at 220 or later keep their state.
    // Start and Update treat 999 as full room mode.
    if (this.userData.data.tutoProgress < 220)
    {
      this.userData.data.tutoProgress = 0;
    }
    Debug.Log("********** 333 tutoProgress :" + userData.data.tutoProgress);
    Main.sakuraLife = 3;

		Main.AppInfo = new InfoData();
		// The coroutine runs only up to its first yield here, so this.Bunner is assigned at the
		// end of Awake before the coroutine can call startBunner.
		base.StartCoroutine(this.downloadInfoData());
    
    // Fresh save. ghostCount gets 35 entries, matching ghost ids 1 to 35 in loadAndInRoomGhost,
    // and progress moves to 1 so this block runs once.
    if (this.userData.data.tutoProgress == 0)
    {
      this.userData.data.level = 0;
      this.userData.data.fire = 0;
      this.userData.data.debutGhostFlg = true;
      this.userData.data.tutoProgress = 1;
			this.userData.data.debutGhostIds = new List<int>();
      this.userData.data.ghostCount = new int[35];
      this.userData.data.lastInRoomTime = 0L;
      this.userData.data.nextGhostCommingTime = 0L;
      this.userData.data.purchaseFire1 = 0;
      this.userData.data.purchaseFire2 = 0;
      this.userData.data.purchaseFire3 = 0;
      this.userData.data.doubleOfuda = false;
      this.userData.data.BGMOn = true;
      this.userData.data.SEOn = true;
      this.userData.data.VIBEOn = true;
      UserData.Save();
    }
    Debug.Log("progress" + userData.data.tutoProgress);
    Debug.Log("level" + userData.data.level);
    
    // Debug start: empties the room and schedules the first arrival 5 seconds from now.
    if (DebugStart)
    {
      this.userData.data.inRoomGhostCount = 0;
      this.userData.data.nextGhostCommingTime = TimeHelper.TickSec() + 5L;
    }
    
    GhostData.LoadMasters();
    GhostAppearData.LoadMasters();
    GhostActionData.LoadMasters();
  
		MessageData.LoadMasters();
    Main.innerScene = Main.SCENE_MAIN;
    this.pointLabel.text = this.userData.data.fire.ToString();
    this.lvLabel.text = (this.userData.data.level + 1).ToString();
    Main.firePoint = this.userData.data.fire;
    updateSOfudaCount();

		this.SoundInitialize();
  
    this.characterObj = GameObject.Find("Player");
    this.con = this.characterObj.GetComponent<CharacterController>();
    
    Debug.Log("********** 444 tutoProgress :" + userData.data.tutoProgress);
		// Copies ownership of the Soomla non-consumable into the save once. After that the saved
		// flag short-circuits the store query.
		if (!this.userData.data.doubleOfuda && StoreInventory.NonConsumableItemExists("zenrotro_exorcism_twicefire"))
		{
			this.userData.data.doubleOfuda = true;
			UserData.Save();
			Debug.Log("************* twice ofuda found!!!!!!!!!!!!!!!!!!!!!!!");
		}
    
    Debug.Log("********** 555 tutoProgress :" + userData.data.tutoProgress);
    
    this.resumeFlg = true;
    //広告を読み込むゲームオブジェクト
     this.Bunner = this.BunnerObj.GetComponent<IMobileBunner>();
  }
  
  /// <summary>
  /// Refills the daily item counts when the local date string differs from the one saved at the
  /// last launch. A save with no stored date also gets the refill. Only owners of hamaya02 or
  /// fuda02 are refilled, to 5 and 3.
  /// </summary>
  private void updateSOfudaCount()
  {
    string today = System.DateTime.Now.ToString("yyyy/MM/dd");
    
    string lastDate = this.userData.data.lastStartupDate;
    if(today != lastDate)
    {
      if(userData.data.hamaya02)
      {
        userData.data.hamayaSCount = 5;
      }
      if(userData.data.fuda02)
      {
        userData.data.fudaSCount = 3;
      }
    }
    // Stored on every launch so the refill happens at most once per calendar day.
    this.userData.data.lastStartupDate = today;
    UserData.Save();
  }

	/// <summary>
	/// Fetches a JSON array of InfoData and keeps the entry whose os and appver match this build.
	/// If none matches, AppInfo stays the empty instance made in Awake.
	/// </summary>
	private IEnumerator downloadInfoData()
	{
		WWW www = new WWW("http://app.exorcism.example/res/exorcism/infodata.txt");
		yield return www;
		if (www.error == null)
		{
			Debug.Log(www.text);
			InfoData[] infoDataList = LitJson.JsonMapper.ToObject<InfoData[]>(www.text);
			string os = "editor";
			string versionName = "1.0.0";
			// The os key ends up as "android" whatever the earlier assignment. The version name
			// comes from the Android package.
			os = "android";
			AndroidVersionCheck andVerCheck = new AndroidVersionCheck();
			versionName = andVerCheck.GetAppVersionName_Android();
			
			foreach (InfoData info in infoDataList)
			{
				if (info.os == os && info.appver == versionName)
				{
					Main.AppInfo = info;
					break;
				}
			}
			Debug.Log("VersionName:" + versionName);
			// The banner is started only after a download without error. On failure nothing here
			// starts it.
			this.Bunner.startBunner();
		}
		yield break;
	}

	/// <summary>
	/// Reuses a sound manager tagged in the scene, or creates one from the Resources prefab, so
	/// Main.sm always points to one.
	/// </summary>
	private void Start()
	{
    GameObject soundManagerObj = GameObject.FindGameObjectWithTag("sound_manager");
    if (soundManagerObj == null)
    {
      GameObject prefab = (GameObject)Resources.Load("SoundManager");
      soundManagerObj = (GameObject)UnityEngine.Object.Instantiate(prefab);
    }
    Main.sm = soundManagerObj.GetComponent<SoundManager>();
    
    InRoomGhost.inRoomGhostList = new List<InRoomGhost>();
  		// One slot per allowed ghost. nextInRoomTime starts at now.
  		for (int i = 0; i < this.userData.getMaxGhost(); i++)
  		{
      InRoomGhost irg = new InRoomGhost();
      irg.nextInRoomTime = TimeHelper.TickSec();
      InRoomGhost.inRoomGhostList.Add(irg);
  		}
    // 幽霊図鑑ではカメラを起動しない
    this.uiCamera.GetComponent<UIMain>().enabled = true;
    this.dictCamera.enabled = false;
    this.exchangeCamera.enabled = false;
    this.uiCamera.GetComponent<UIDict>().enabled = false;
    
    setMayokeCount();
    //幽霊配置
    int ghostCount = 0;
    // Restoring and catching up happen only in full room mode. Earlier progress leaves the room
    // empty.
    if (this.userData.data.tutoProgress == 999)
    {
      Debug.Log("$$$$$$$ inRoomGhostCount:" + userData.data.inRoomGhostCount);
      // Clamps the saved count in case the allowed maximum has become smaller.
      if(this.userData.data.inRoomGhostCount > this.userData.getMaxGhost())
      {
        this.userData.data.inRoomGhostCount = this.userData.getMaxGhost();
      }
      int i = 0;
      while (i < this.userData.data.inRoomGhostCount)
      {
        this.loadAndInRoomGhost();
        ghostCount++;
        i++;
        
      }
      // Adds one ghost for each missed interval until the room is full. Example: with a maximum of
      // 5, 2 saved, interval 60 and next arrival due 150 s ago, the times -150, -90 and -30 each
      // add a ghost, giving 5.
      while (this.userData.data.nextGhostCommingTime < TimeHelper.TickSec())
      {
        if (ghostCount >= this.userData.getMaxGhost())
        {
          break;
        }
        Debug.Log("*********** START GHOST ****************");
        this.loadAndInRoomGhost();
        this.userData.data.nextGhostCommingTime += Main.ghostCommingInterval;
        ghostCount++;
      }
      // Saves the real count, including ghosts added during catch-up.
      this.userData.data.inRoomGhostCount = ghostCount;
      UserData.Save();
    }
    reviewedOfuda();
	}

	/// <summary>
	/// On resume only: shows an interstitial ad when AppInfo enables ads, nothing was ever
	/// purchased and the purchase window is closed. Then it checks for the review reward.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			if (Main.AppInfo.dispad == 1 && !UserData.purchaseHistory() && !Main.purchaseWindowMode)
			{
				GoodAdHelper.LoadShowGoodAd();
			}
			reviewedOfuda();
		}
	}

	/// <summary>
	/// Grants the review reward once. appReviewOfuda is saved so later calls from Start and resume
	/// skip it.
	/// </summary>
	private void reviewedOfuda()
	{
		if (this.userData.data.appReview && !this.userData.data.appReviewOfuda)
		{
			Debug.Log("*************** reviewed Ofuda00000000");
			GameObject prefab = (GameObject)Resources.Load("Window/ItemUseConfirm");
			GameObject window = (GameObject)UnityEngine.Object.Instantiate(prefab);
			ItemUseConfirmWindow windowScript = window.GetComponent<ItemUseConfirmWindow>();
			windowScript.reviewed = true;
			windowScript.reviewedOfuda();
			this.userData.data.appReviewOfuda = true;
			UserData.Save();
		}
	}

	/// <summary>
	/// Owes one charm good per 10 seconds spent away from the room. Example: 95 s since
	/// lastInRoomTime gives 9. A save with a time of 0 owes nothing.
	/// </summary>
	private void setMayokeCount()
	{
		if (this.userData.data.lastInRoomTime != 0L)
		{
			Main.mayokeCount = (int)((TimeHelper.TickSec() - this.userData.data.lastInRoomTime) / 10L);
		}
	}

	private void Update()
	{
		if (this.userData != null)
		{
			// Counts up by 10 per frame. If that overshoots, the next frame falls into the else
			// branch and snaps back. Example: fire 25 shows 10, 20, 30, then 25.
			if (this.userData.data.fire > Main.firePoint)
			{
				Main.firePoint += 10;
				this.pointLabel.text = Main.firePoint.ToString();
			}
			else if (this.userData.data.fire <= Main.firePoint)
			{
				Main.firePoint = this.userData.data.fire;
				this.pointLabel.text = Main.firePoint.ToString();
			}
			this.lvLabel.text = (this.userData.data.level + 1).ToString();
      
			if (Main.innerScene == Main.SCENE_MAIN)
			{
				// Level 35 is the top, so no next threshold is read from levelTable[level + 1]
				// there.
				if (this.userData.data.level == 35)
				{
					this.maxLvLabel.gameObject.SetActive(true);
					this.nextLvObj.SetActive(false);
				}
				else
				{
					this.maxLvLabel.gameObject.SetActive(false);
					this.nextLvObj.SetActive(true);
					this.nextPointLabel.text = this.userData.levelTable[this.userData.data.level + 1].ToString();
				}
			}
			else
			{
				this.maxLvLabel.gameObject.SetActive(false);
				this.nextLvObj.SetActive(false);
			}
		}
		if (Main.innerScene != Main.SCENE_MAIN)
		{
			return;
		}
		// Once-a-second tick in active room mode: banner, slot padding, arrivals, the newest-ghost
		// flag and the CM button.
		if (this.userData.data.tutoProgress >= 999 && Main.roomActionFlg)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0)
			{
				this.intervalTime = 0f;
				Bunner.bunnerShow();
				// Adds slots when the allowed maximum has grown since Start.
				if (InRoomGhost.inRoomGhostList.Count < this.userData.getMaxGhost())
				{
					int j = 0;
					int missing = this.userData.getMaxGhost() - InRoomGhost.inRoomGhostList.Count;
					while (j < missing)
					{
						InRoomGhost irg = new InRoomGhost();
						InRoomGhost.inRoomGhostList.Add(irg);
						j++;
					}
				}
				// At most one arrival per tick, and only while the room has space.
				// nextGhostCommingTime moves forward by one interval each time, so a backlog
				// arrives one ghost per second.
				if (this.userData.data.nextGhostCommingTime < TimeHelper.TickSec() && this.userData.data.inRoomGhostCount < this.userData.getMaxGhost())
				{
					this.loadAndInRoomGhost();
					this.userData.data.nextGhostCommingTime += Main.ghostCommingInterval;
					this.userData.data.inRoomGhostCount++;
					UserData.Save();
				}
				bool newGhostFlg = false;
				foreach (InRoomGhost irg in InRoomGhost.inRoomGhostList)
				{
					if (irg.ghostObj != null && irg.ghostObj.GetComponent<Ghost>().newGhost)
					{
						newGhostFlg = true;
						break;
					}
				}
				Main.inRoomNewest = newGhostFlg;
				// AppInfo is checked for null because this can run before the download finishes.
				if (Main.AppInfo != null && Main.AppInfo.dispad == 1 && !UserData.purchaseHistory())
				{
					this.CMButton.SetActive(true);
				}
			}
		}
		else if (this.userData.data.tutoProgress < 999 || !Main.roomActionFlg)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0)
			{
				this.intervalTime = 0f;
				Bunner.bunnerHide();
			}
      if(Main.sakuraLife < 3)
      {
        Main.sakuraLife = 3;
      	sakuraLifeToEffect();
      }
      return;
		}
		// While in the room, lastInRoomTime is refreshed every 10 seconds. setMayokeCount measures
		// time away from that value at the next launch.
		this.intervalTimeMayoke += Time.deltaTime;
		if (this.intervalTimeMayoke >= 10.0)
		{
			this.intervalTimeMayoke = 0f;
			if (Main.innerScene == Main.SCENE_MAIN)
			{
				this.userData.data.lastInRoomTime = TimeHelper.TickSec();
			}
		}
		// Goods are spawned in the same frame in which a count becomes owed.
		if (Main.mayokeCount > 0)
		{
			this.mayokeGoods();
		}
		// phenomenonTime accumulates only in active room mode. phenomenon compares it with the
		// random delay.
		Main.phenomenonTime += Time.deltaTime;
		this.intervalTimePhenomenon += Time.deltaTime;
		if (this.intervalTimePhenomenon >= 10.0)
		{
			this.intervalTimePhenomenon = 0f;
			this.phenomenon();
		}
		// Expiry of a timed ofuda puts the arrival interval and fire factor back to their base
		// values and sets OfudaEndFlag.
		if (Main.ofudaId > 0 && TimeHelper.TickSec() > Main.ofudaEndTime)
		{
			Main.ofudaId = 0;
			Main.OfudaEndFlag = true;
			Main.ghostCommingInterval = 60;
			Main.fireNumFactor = 1;
		}
    // A new hit also restarts the 6-second regeneration timer.
    if (Main.sakuraDamageId > 0)
    {
      Main.lastDamageTime = TimeHelper.TickSec();
      base.StartCoroutine(this.sakuraDamage(Main.sakuraDamageId));
      Main.sakuraDamageId = 0;
    }
    // Regenerates one point per 6 seconds without damage. Example: hit at t=100 with life 2 gives
    // 3 at t=106.
    if(TimeHelper.TickSec() >= Main.lastDamageTime + 6L && Main.sakuraLife < 3)
    {
      Main.sakuraLife++;
      this.sakuraLifeToEffect();
      Main.lastDamageTime = TimeHelper.TickSec();
    }
	}

  /// <summary>
  /// Takes one life point, but below level 18 life never drops below 1. From level 18, life can
  /// reach 0, which turns off the main light.
  /// </summary>
  private IEnumerator sakuraDamage(int sakuraDamageId)
  {
    int minSakuraLife = 0;
    if(this.userData.data.level < 18)
    {
      minSakuraLife = 1;
    }
    if(Main.sakuraLife > minSakuraLife)
    {
      Main.sakuraLife--;
    }
    Debug.Log("sakura damage!!!!!!!!!!!!!!!!!life=" + Main.sakuraLife);
    this.damageRedImage.SetActive(true);
    // Without an "Effects" object the coroutine ends after showing the red image, before the
    // effect, voice and light update.
    if(GameObject.Find("Effects") == null)
    {
      yield break;
    }
    base.StartCoroutine(this.surpriseDamageEffect(sakuraDamageId));
    Main.sm.playSakuraVoice(this.con.transform.position);
    // The red image stays up for half a second. Then the light is updated to the new life.
    yield return new WaitForSeconds(0.5f);
    this.damageRedImage.SetActive(false);
    this.sakuraLifeToEffect();
    yield return null;
  }
  
  /// <summary>
  /// Plays extra effects for the ghost id. The shake always plays for its two ids. The other
  /// effects continue only when Random.Range(0, 5) returns 0, one time in five.
  /// </summary>
  private IEnumerator surpriseDamageEffect(int sakuraDamageId)
  {
    Debug.Log("!!!!!!!Damage:" + sakuraDamageId);
    if(sakuraDamageId == (int)Ghost.GHOST_ID.YURI || sakuraDamageId == (int)Ghost.GHOST_ID.AKA_TSUKI)
    {
      iTween.ShakeRotation(this.con.gameObject, iTween.Hash(new object[] {
        "y",
        5.0,
        "x",
        5.0,
        "time",
        0.7
      }));
    }
    if(UnityEngine.Random.Range(0, 5) != 0)
    {
      yield break;
    }
    else
    {
      //Ghost damage effect(Random)
      if(sakuraDamageId == (int)Ghost.GHOST_ID.KANATSUKI || sakuraDamageId == (int)Ghost.GHOST_ID.TOI || sakuraDamageId == (int)Ghost.GHOST_ID.FUKUMI)
      {
        GameObject surprisePrefab = (GameObject)Resources.Load("Ghost/surpriseTex/surpriseHand");
        if (sakuraDamageId == (int)Ghost.GHOST_ID.KANATSUKI || sakuraDamageId == (int)Ghost.GHOST_ID.FUKUMI)
        {
          surprisePrefab = (GameObject)Resources.Load("Ghost/surpriseTex/surpriseHand");
        }
        else if (sakuraDamageId == (int)Ghost.GHOST_ID.TOI)
        {
          surprisePrefab = (GameObject)Resources.Load("Ghost/surpriseTex/surpriseGel");
        }
        // The image is parented to UICamera at a random offset within ±500 by ±250 local units.
        GameObject surpriseImageObj = (GameObject)UnityEngine.Object.Instantiate(surprisePrefab);

        surpriseImageObj.transform.parent = GameObject.Find("UICamera").transform;
        surpriseImageObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-500f, 500f), UnityEngine.Random.Range(-250f, 250f));
        surpriseImageObj.transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.8f);
        // Hand images fade by 0.1 alpha every 0.1 s, ten steps in all. The gel image is destroyed
        // right after the 0.8 s wait.
        if (sakuraDamageId == (int)Ghost.GHOST_ID.KANATSUKI || sakuraDamageId == (int)Ghost.GHOST_ID.FUKUMI)
        {
          int i = 0;
          while (i < 10)
          {
            yield return new WaitForSeconds(0.1f);
            surpriseImageObj.GetComponent<UITexture>().alpha -= 0.1f;
            i++;
          }
        }
        UnityEngine.Object.Destroy(surpriseImageObj);
      }
      
      //Vibration
      if(sakuraDamageId == 4 || sakuraDamageId == (int)Ghost.GHOST_ID.AKA_TSUKI || sakuraDamageId == 30)
      {
        Handheld.Vibrate();
      }
      // 佐倉が転げる
      if ((sakuraDamageId == 9) || (sakuraDamageId == (int)Ghost.GHOST_ID.AKA_TSUKI) || (sakuraDamageId == 30))
      {
        // 揺れ対策
        Handheld.Vibrate();
        // A second one-in-five roll, so the fall happens in 1 of 25 hits from these ids. The
        // vibration above fires whether or not the fall happens.
        if (UnityEngine.Random.Range(0, 5) != 0)
        {
          yield break;
        }
        // All 50 moves run in the same frame, so the push back totals 100 times that frame's
        // deltaTime.
        for (int i = 0; i < 50; i++)
        {
          con.Move(((-con.transform.forward) * 2 * Time.deltaTime));
        }

        // Tips the player to -90 degrees on x. Half a second later a second tween turns it back to
        // 0.
        iTween.RotateTo(con.gameObject, iTween.Hash(new object[] {
        "time",2.5f,
        "x",-90,
      }));
        yield return new WaitForSeconds(0.5f);

        iTween.RotateTo(con.gameObject, iTween.Hash(new object[] {
        "time",2.5f,
      "x",0,
    }));
      }
      yield return null;
    }
  }
  
  /// <summary>
  /// Chooses the light cookie by life: 3 uses cubemap3, 2 uses cubemap4, 1 uses cubemap5. At 0 the
  /// default name is kept, but intensity and range drop to zero so the room goes dark.
  /// </summary>
  public void sakuraLifeToEffect()
  {
    string texName = "cubemap3";
    
    if(Main.sakuraLife == 3)
    {
      texName="cubemap3";
    }else if(Main.sakuraLife == 2)
    {
      texName="cubemap4";
    }else if(Main.sakuraLife == 1)
    {
      texName="cubemap5";
    }
    Cubemap cmap = (Cubemap)Resources.Load("lightmap/" + texName);
    this.mainLight.light.cookie = cmap;
    if(Main.sakuraLife > 0)
    {
      this.mainLight.light.intensity = 1.39f;
      this.mainLight.light.range = 15f;
    }else{
      this.mainLight.light.intensity = 0;
      this.mainLight.light.range = 0;
    }
  }

	/// <summary>
	/// Chooses one ghost id and loads it into the first empty slot. If no slot is empty, nothing is
	/// loaded.
	/// </summary>
	private void loadAndInRoomGhost()
	{
		Debug.Log("******************Ghost Comming1****************");
		string idstr = string.Empty;

		foreach (int debutGhostId in this.userData.data.debutGhostIds)
		{
			idstr = idstr + debutGhostId + ",";
		}
		Debug.Log("debutGhostIds:" + idstr);
		List<int> availableGhostIds = new List<int>();
		// A ghost becomes available once its sorted value is at most the displayed level, level +
		// 1.
		for (int i = 0; i < 35; i++)
		{
			if (GhostData.MasterByID(i + 1).sorted <= this.userData.data.level + 1)
			{
				availableGhostIds.Add(i + 1);
			}
		}
		List<int> waitList = new List<int>();
		bool newGhostFlg = false;
		foreach (InRoomGhost irg in InRoomGhost.inRoomGhostList)
		{
			if (irg.ghostObj != null)
			{
				Ghost ghost = irg.ghostObj.GetComponent<Ghost>();
				if (ghost.newGhost)
				{
					newGhostFlg = true;
					break;
				}
			}
		}
    bool surpriseFlg = false;
    bool nextSurpriseFlg = false;
    // A new ghost may surprise only if no ghost in the room currently has surpriseFlg set, and
    // then with a one-in-three chance.
    foreach (InRoomGhost irg in InRoomGhost.inRoomGhostList)
    {
      if (irg.ghostObj != null)
      {
        Ghost ghost = irg.ghostObj.GetComponent<Ghost>();
        if(ghost.surpriseFlg)
        {
          surpriseFlg = true;
          break;
        }
      }
    }
    if (!surpriseFlg && UnityEngine.Random.Range(0, 3) == 0)
    {
      nextSurpriseFlg = true;
    }

		// New ghosts are offered only while none waits in the room and fewer ghosts have debuted
		// than the displayed level. Otherwise, or when every available ghost has already debuted,
		// the pick comes from debutGhostIds.
		if (!newGhostFlg && this.userData.data.level + 1 > this.userData.data.debutGhostIds.Count)
		{
			foreach (int ghostId in availableGhostIds)
			{
				if (!this.userData.data.debutGhostIds.Contains(ghostId))
				{
					waitList.Add(ghostId);
				}
			}
		}
		if (waitList.Count == 0)
		{
			this.userData.data.debutGhostIds.ForEach(delegate(int debutGhostId)
			{
				waitList.Add(debutGhostId);
			});
		}
		// Range(int, int) excludes its upper bound, so pick runs 1 to waitList.Count and indexes
		// the whole list.
		int pick = UnityEngine.Random.Range(1, waitList.Count + 1);
		int arrivingGhostId = waitList[pick - 1];
    // A nonzero DebugGhostId replaces the random pick.
    if (this.DebugGhostId > 0)
		{
			arrivingGhostId = this.DebugGhostId;
		}
    
    // An id of 36 is loaded as ghost 1.
    if(arrivingGhostId == 36)
    {
      arrivingGhostId = 1;
    }
    
		foreach (InRoomGhost irg in InRoomGhost.inRoomGhostList)
		{
			if (irg.ghostObj == null)
			{
				bool newGhost = !this.userData.data.debutGhostIds.Contains(arrivingGhostId);
				
        if (newGhost && Main.roomActionFlg)
        {
          Debug.Log("newGnewGnewGnewGnewGnewGnewGnewGnewGnewGnewGnewGnewGnewGnewG");
          // For first appearances of ids 3 and above, a FirstGhostAction prefab is created and
          // room actions are paused through roomActionFlg.
          if(arrivingGhostId >= 3)
          {
            GameObject prefab = (GameObject)Resources.Load("FirstGhostAction/FirstGhostAction" + arrivingGhostId);
            GameObject actionObj = (GameObject)UnityEngine.Object.Instantiate(prefab);
            if(actionObj != null)
            {
              Main.roomActionFlg = false;
            }
          }
        }
				// Newness is checked against debutGhostIds again, so the ghost knows whether this
				// is its debut.
				irg.loadGhost(GhostData.MasterByID(arrivingGhostId), GhostActionData.MasterByID(arrivingGhostId), !this.userData.data.debutGhostIds.Contains(arrivingGhostId), nextSurpriseFlg);
				break;
			}
		}
	}

	/// <summary>
	/// Treats the player as moving if the current or the previous fixed step had speed. A stop is
	/// therefore reported one step late.
	/// </summary>
	private void FixedUpdate()
	{
    float oldSakuraSpeed = this.sakuraSpeed;
    this.sakuraSpeed = (con.transform.position - lastSakuraPos).magnitude / Time.deltaTime;
    this.lastSakuraPos = con.transform.position;
    if(this.sakuraSpeed + oldSakuraSpeed > 0)
    {
      Main.sakuraMoveFlg = true;
    }else{
      Main.sakuraMoveFlg = false;
    }
	}

	/// <summary>
	/// Spawns the owed charm goods at random floor positions. Below level 3 with no ofuda active,
	/// the debt is dropped instead.
	/// </summary>
	public void mayokeGoods()
	{
		if (this.userData.data.level < 3 && Main.ofudaId == 0)
		{
			Main.mayokeCount = 0;
		}
		GameObject[] mayokeGoodsObjs = GameObject.FindGameObjectsWithTag("mayoke");
		for (int i = 0; i < Main.mayokeCount; i++)
		{
			// Without an ofuda, goods in the room are capped at level + 6. Example: at level 4
			// with 7 existing and 5 owed, i=0 spawns (7<10), i=1 and i=2 spawn, and i=3 stops
			// (10>=10), so 3 are added.
			if (i + mayokeGoodsObjs.Length >= this.userData.data.level + 6 && Main.ofudaId == 0)
			{
				break;
			}
			GameObject prefab = (GameObject)Resources.Load("MayokeGoods");
			GameObject mayokeObj = (GameObject)UnityEngine.Object.Instantiate(prefab);
			mayokeObj.transform.position = new Vector3(UnityEngine.Random.Range(1.1f, 10f), -3.8f, UnityEngine.Random.Range(6.4f, 13f));
			// Range with int bounds excludes its upper bound, so the level's mayokeGoodsLevel
			// entry is the number of goods names to choose from.
			int goodsId = UnityEngine.Random.Range(0, this.userData.mayokeGoodsLevel[this.userData.data.level]);
			GameObject goodsprefab = (GameObject)Resources.Load(Mayoke.goodsNames[goodsId]);
			GameObject goodsObj = (GameObject)UnityEngine.Object.Instantiate(goodsprefab);
			goodsObj.transform.parent = mayokeObj.transform;
			goodsObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			Mayoke mayoke = mayokeObj.GetComponent<Mayoke>();
			// Taps on the good go through onMayokeTrigger to UIMain.
			mayoke.onTrigger += this.onMayokeTrigger;
			mayoke.goodsId = goodsId;
		}
		// An ofuda with no end time (3 and 7 only owe charm items) is used up by one spawn batch; a
		// timed one runs until its expiry in Update. The owed count is always cleared.
		if (Main.ofudaId == 3 || Main.ofudaId == 7)
		{
			Main.ofudaId = 0;
		}
		Main.mayokeCount = 0;
	}

	public void onMayokeTrigger(GameObject tappedObj)
	{
		Debug.Log("Main Mayoke ayokeMayokeMayoke");
		UIMain ui = GameObject.Find("UICamera").GetComponent<UIMain>();
		ui.onMayokeTrigger(tappedObj);
	}

	/// <summary>
	/// Called every 10 s in active room mode. Below level 2 there are no phenomena.
	/// </summary>
	private void phenomenon()
	{
		Debug.Log("*************************Phenomenon");
		if (this.userData.data.level < 2)
		{
			return;
		}
    // Higher levels unlock more effects: ids 0-2 below level 8, 0-3 below 13, 0-4 below 16, and
    // 0-5 after that. The id is rolled on every call, even when the delay below blocks the effect.
    if(this.userData.data.level < 8)
    {
      Main.phenomenonId = UnityEngine.Random.Range(0,3);
    }else if(this.userData.data.level < 13)
    {
      Main.phenomenonId = UnityEngine.Random.Range(0,4);
    }else if(this.userData.data.level < 16)
    {
      Main.phenomenonId = UnityEngine.Random.Range(0,5);
    }else{
      Main.phenomenonId = UnityEngine.Random.Range(0,6);
    }
    
		// Effects fire only after the random delay has passed since the last one.
		if (Main.phenomenonTime < Main.nextPhenomenonTime)
		{
			return;
		}
		Debug.Log("*************************Phenomenon START");
		if (UserData.instance.data.VIBEOn)
		{
			Handheld.Vibrate();
		}
		// Both checks read the same flag, since this.userData is UserData.instance.
		if (this.userData.data.SEOn && UserData.instance.data.SEOn)
		{
			GameObject.Find("SePhenomenon").audio.Play();
		}
		Main.phenomenonTime = 0f;
  	// Cases 3 and 5 destroy the created wall effect after 10 s. Case 1 leaves the blood hand
  	// object to its own script.
  	switch (Main.phenomenonId)
    {
    	case 0:
				this.mainLight.light.GetComponent<LightEffect>().startPowerDown();
    	  break;
    	case 1:
    		GameObject prefab = (GameObject)Resources.Load("effect/Wall_BloodHand");
    		GameObject bloodHand = (GameObject)UnityEngine.Object.Instantiate(prefab);
    		bloodHand.GetComponent<AppearBloodHand>().startHand();
    	  break;
    	case 2:
    		GameObject.Find("animate_sofa").gameObject.GetComponent<PolternController>().animStart = true;
    		GameObject.Find("animate_chair1").gameObject.GetComponent<PolternController>().animStart = true;
    		GameObject.Find("animate_chair2").gameObject.GetComponent<PolternController>().animStart = true;
    		GameObject.Find("animate_chair3").gameObject.GetComponent<PolternController>().animStart = true;
    		GameObject.Find("animate_bed").gameObject.GetComponent<PolternController>().animStart = true;
    		if (this.userData.data.SEOn)
    		{
    			GameObject.Find("SePolter").audio.Play();
    		}
    	  break;
    	case 3:
    		GameObject horrorWallPrefab = (GameObject)Resources.Load("effect/horror_wall_02");
    		GameObject horrorWall = (GameObject)UnityEngine.Object.Instantiate(horrorWallPrefab);
    		if (this.userData.data.SEOn)
    		{
    			GameObject.Find("SeBloodSplash").audio.Play();
    		}
    		UnityEngine.Object.Destroy(horrorWall, 10f);
    	  break;
    	case 4:
    		GameObject[] doors = GameObject.FindGameObjectsWithTag("door");
    		for (int i = 0; i < doors.Length; i++)
    		{
    			GameObject door = doors[i];
    			DoorController controller = door.GetComponent<DoorController>();
    			controller.openSpeed = 150f;
    			controller.closeTime = 0f;
    			controller.loopNum = 5f;
    			controller.startDeley = UnityEngine.Random.Range(0f, 2f);
    			controller.openAndClose();
    		}
    	  break;
    	case 5:
    		GameObject bloodSplashPrefab = (GameObject)Resources.Load("effect/Wall_BloodSplash");
    		GameObject bloodSplash = (GameObject)UnityEngine.Object.Instantiate(bloodSplashPrefab);
    		if (this.userData.data.SEOn)
    		{
    			GameObject.Find("SeBloodSplash").audio.Play();
    		}
    		UnityEngine.Object.Destroy(bloodSplash, 10f);
    		break;
    	default:
    	  break;
    }
		this.setNextPhenomenonTime();
	}

	private void setNextPhenomenonTime()
	{
		// Range with int bounds, so the delay is 30 to 179 seconds.
		Main.nextPhenomenonTime = UnityEngine.Random.Range(30, 180);
	}

	private void onClick()
	{
		Debug.Log("OnClick***************");
	}

	/// <summary>
	/// Ignores repeated calls while already in the dictionary, so two transitions never run at
	/// once.
	/// </summary>
	public void toDictionary()
	{
		if (Main.innerScene == Main.SCENE_DICTIONARY)
		{
			return;
		}
    Main.innerScene = Main.SCENE_DICTIONARY;
    this.StartCoroutine(this.toDictCoroutine());
	}

	/// <summary>
	/// The curtain closes by moving top_box down and bottom_box up 20 units per frame until y
	/// reaches 240, 18 frames from 600. The views switch while it is closed. After 1 s it reopens
	/// to 600.
	/// </summary>
	private IEnumerator toDictCoroutine()
	{
    GameObject dictButton = GameObject.Find("ButtonDictionary");
    GameObject newGhostBadge = GameObjectUtil.getGameObject(dictButton, "newGhostBadge");
    iTween.ScaleTo(newGhostBadge, iTween.Hash(new object[]{
      "x", 0, "y", 0, "z", 0, "time", 0.5, "islocal", true
    }));

		this.LevelMeter.SetActive(false);
		this.ButtonBuyItem.SetActive(false);
    if (this.userData.data.SEOn)
    {
      GameObject.Find("SeButton").audio.Play();
    }
    this.itemCamera.enabled = false;
    this.BaseIF.SetActive(false);
    while (this.top_box.transform.localPosition.y > 240)
    {
      this.top_box.transform.localPosition = new Vector3(
        0,
        this.top_box.transform.localPosition.y - 20,
        0
      );
      this.bottom_box.transform.localPosition = new Vector3(
        0,
        this.bottom_box.transform.localPosition.y + 20,
        0
       );
      yield return null;
    }
		this.dictCamera.enabled = true;
		GameObject.Find("DictionaryBgm").audio.Play();
		this.exchangeCamera.enabled = false;
		GameObject.Find("ExchangeBgm").audio.Stop();
		this.mainCamera.enabled = false;
		this.mainCamera.gameObject.audio.Stop();
		this.uiCamera.GetComponent<UIMain>().enabled = false;
		this.uiCamera.GetComponent<UIDict>().enabled = true;
		this.uiCamera.GetComponent<UIDict>().baseIFSetting();
		this.uiCamera.GetComponent<UIDict>().setGhostMode();
		this.uiCamera.GetComponent<UIDict>().ghostDictReload();
		this.uiCamera.GetComponent<UIExchange>().enabled = false;
    
    // Objects tagged fire are removed when leaving the room view.
    GameObject[] fires = GameObject.FindGameObjectsWithTag("fire");
    foreach (GameObject fire in fires)
    {
      		UnityEngine.Object.Destroy(fire);
    }

    //横に伸びて消えるやつ
		yield return new WaitForSeconds(1f);
		while (this.top_box.transform.localPosition.y < 600)
		{
			this.top_box.transform.localPosition = new Vector3(0, this.top_box.transform.localPosition.y + 20, 0);
			this.bottom_box.transform.localPosition = new Vector3(0, this.bottom_box.transform.localPosition.y - 20, 0);
			yield return null;
		}
		this.BaseIF.SetActive(true);
		
		// The banner stays hidden outside the room.
		this.Bunner.bunnerHide();
		
		yield return null;
	}

	/// <summary>
	/// Same guard as toDictionary, for the exchange view.
	/// </summary>
	public void toExhacge()
	{
		if (Main.innerScene == Main.SCENE_EXCHANGE)
		{
			return;
		}
    Main.innerScene = Main.SCENE_EXCHANGE;
    base.StartCoroutine(this.toExchangeCoroutine());
	}

	private IEnumerator toExchangeCoroutine()
	{
    if (this.userData.data.SEOn)
    {
      GameObject.Find("SeButton").audio.Play();
    }
    this.itemCamera.enabled = false;
		this.BaseIF.SetActive(false);
		Debug.Log("positionY:" + this.top_box.transform.position.y);
    while (this.top_box.transform.localPosition.y > 240)
    {
      this.top_box.transform.localPosition = new Vector3(
        0,
        this.top_box.transform.localPosition.y - 20,
        0
        );
      this.bottom_box.transform.localPosition = new Vector3(
        0,
        this.bottom_box.transform.localPosition.y + 20,
        0
        );
      yield return null;
    }
    this.dictCamera.enabled = false;
    GameObject.Find("DictionaryBgm").audio.Stop();
    this.exchangeCamera.enabled = true;
    GameObject.Find("ExchangeBgm").audio.Play();
    this.mainCamera.enabled = false;
    this.mainCamera.gameObject.audio.Stop();
    this.uiCamera.GetComponent<UIMain>().enabled = false;
    this.uiCamera.GetComponent<UIDict>().enabled = false;
    this.uiCamera.GetComponent<UIExchange>().enabled = true;
    this.uiCamera.GetComponent<UIExchange>().baseIFSetting();
    this.uiCamera.GetComponent<UIExchange>().setHamayaMode();
    
    // Moves the level meter and buy button to the exchange layout. toRoomCoroutine restores the
    // room values.
    UIWidget meterWidget = this.LevelMeter.GetComponent<UIWidget>();
    UIWidget buyButtonWidget = this.ButtonBuyItem.GetComponent<UIWidget>();
    meterWidget.leftAnchor.absolute = 1200;
    meterWidget.topAnchor.absolute = -280;
    buyButtonWidget.leftAnchor.absolute = 600;
    buyButtonWidget.rightAnchor.absolute = 640;
    buyButtonWidget.topAnchor.absolute = -40;
    buyButtonWidget.bottomAnchor.absolute = -85;
    
    GameObject[] fires = GameObject.FindGameObjectsWithTag("fire");
    foreach (GameObject fire in fires)
    {
      		UnityEngine.Object.Destroy(fire);
    }
    
    //横に伸びて消えるやつ
    yield return new WaitForSeconds(1f);
    while (this.top_box.transform.localPosition.y < 600)
    {
      this.top_box.transform.localPosition = new Vector3(
        0,
        this.top_box.transform.localPosition.y + 20,
        0
      );
      this.bottom_box.transform.localPosition = new Vector3(
        0,
        this.bottom_box.transform.localPosition.y - 20,
        0
      );
      yield return null;
    }
    // The exchange message starts only after the curtain is fully open.
    this.uiCamera.GetComponent<UIExchange>().startMessage();
    this.BaseIF.SetActive(true);
    this.LevelMeter.SetActive(true);
    this.ButtonBuyItem.SetActive(true);
    this.Bunner.bunnerHide();
    
    yield return null;
  }

  /// <summary>
  /// Same guard, for returning to the room.
  /// </summary>
  public void toRoom()
  {
    if (innerScene == Main.SCENE_MAIN)
    {
      return;
    }
    innerScene = Main.SCENE_MAIN;
    StartCoroutine(this.toRoomCoroutine());
  }

  private IEnumerator toRoomCoroutine()
  {
    if (this.userData.data.SEOn)
    {
      GameObject.Find("SeButton").audio.Play();
    }
    this.BaseIF.SetActive(false);
    while (this.top_box.transform.localPosition.y > 240)
    {
      this.top_box.transform.localPosition = new Vector3(
        0,
        this.top_box.transform.localPosition.y - 20,
        0
      );
      this.bottom_box.transform.localPosition = new Vector3(
        0,
        this.bottom_box.transform.localPosition.y + 20,
        0
      );
      yield return null;
    }
    this.mainCamera.enabled = true;
    this.dictCamera.enabled = false;
    this.mainCamera.gameObject.audio.Play();
    GameObject.Find("DictionaryBgm").audio.Stop();
    this.exchangeCamera.enabled = false;
    GameObject.Find("ExchangeBgm").audio.Stop();
    this.uiCamera.GetComponent<UIMain>().enabled = true;
    this.uiCamera.GetComponent<UIMain>().baseIFSetting();
    this.uiCamera.GetComponent<UIDict>().enabled = false;
    this.uiCamera.GetComponent<UIExchange>().enabled = false;
    // ToRoom(SmallAnchor)
    UIWidget meterWidget = this.LevelMeter.GetComponent<UIWidget>();
    UIWidget buyButtonWidget = this.ButtonBuyItem.GetComponent<UIWidget>();
    // Room layout values, the counterpart of those set in toExchangeCoroutine.
    meterWidget.leftAnchor.absolute = 490;
    meterWidget.topAnchor.absolute = -238;
    buyButtonWidget.leftAnchor.absolute = 245;
    buyButtonWidget.rightAnchor.absolute = 285;
    buyButtonWidget.bottomAnchor.absolute = -63;
    buyButtonWidget.topAnchor.absolute = -22;
    yield return new WaitForSeconds(1f);
    while (this.top_box.transform.localPosition.y < 600)
    {
      this.top_box.transform.localPosition = new Vector3(
        0,
        this.top_box.transform.localPosition.y + 20,
        0
      );
      this.bottom_box.transform.localPosition = new Vector3(
        0,
        this.bottom_box.transform.localPosition.y - 20,
        0
      );
      yield return null;
    }
    this.BaseIF.SetActive(true);
    // The item camera and the meter come back only after the curtain reopens. The banner is shown
    // again.
    this.itemCamera.enabled = true;
    this.LevelMeter.SetActive(true);
    this.ButtonBuyItem.SetActive(true);
		
    this.Bunner.bunnerShow();
		
    yield return null;
  }

  /// <summary>
  /// Hides the main UI, pauses room actions and opens the purchase UI. The object is renamed
  /// because onPurchaseClose finds it by the name "UIRoot_Buy".
  /// </summary>
  public void onBuyButtonClick()
  {
    this.UIRoot.SetActive(false);
    if (this.userData.data.SEOn)
    {
      GameObject.Find("SeButton").audio.Play();
    }
    Main.roomActionFlg = false;
    this.Bunner.bunnerHide();
    GameObject prefab = (GameObject)Resources.Load("Window/UIRoot_Buy");
    GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
    obj.name = "UIRoot_Buy";
    // While set, OnApplicationPause shows no ad on resume.
    Main.purchaseWindowMode = true;
  }

  /// <summary>
  /// Reverses onBuyButtonClick. The banner comes back only in the room view, and the double-ofuda
  /// mark appears once that item is owned.
  /// </summary>
  public void onPurchaseClose()
  {
    Debug.Log("Main.AppInfo.dispad:" + Main.AppInfo.dispad);
    Debug.Log("purchaseHistory:" + UserData.purchaseHistory());
    
    Main.roomActionFlg = true;
    if (Main.innerScene == Main.SCENE_MAIN)
    {
      this.Bunner.bunnerShow();
    }
    else
    {
      this.Bunner.bunnerHide();
    }
    if(this.userData.data.doubleOfuda)
    {
      GameObjectUtil.setActive(this.BaseIF, "doubleOfuda", true);
    }
    this.UIRoot.SetActive(true);
    UnityEngine.Object.Destroy(GameObject.Find("UIRoot_Buy").gameObject);
    Main.purchaseWindowMode = false;
  }

	/// <summary>
	/// Applies the saved mute settings. BGM-tagged objects and the main camera follow BGMOn.
	/// Sound-effect and door objects follow SEOn.
	/// </summary>
	public void SoundInitialize()
	{
		GameObject[] bgms = GameObject.FindGameObjectsWithTag("BGM");
		GameObject[] sounds = GameObject.FindGameObjectsWithTag("SoundEffect");
		sounds = sounds.Concat(GameObject.FindGameObjectsWithTag("door")).ToArray();
		for (int i = 0; i < bgms.Length; i++)
		{
			GameObject bgm = bgms[i];
			bgm.audio.mute = !this.userData.data.BGMOn;
		}
		this.mainCamera.gameObject.audio.mute = !this.userData.data.BGMOn;
		for (int i = 0; i < sounds.Length; i++)
		{
			GameObject sound = sounds[i];
			sound.audio.mute = !this.userData.data.SEOn;
		}
	}
}
