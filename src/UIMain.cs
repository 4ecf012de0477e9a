/*
 * Runs the main room screen. NGUI touch events store the touch state that mainController reads
 * each frame to move the player, and taps are handled by the tag or name of the object hit.
 * Exorcisms and mayoke taps spawn Fire objects, and pressing them raises userData.data.fire, which
 * checkLevelUp compares with the next level's cost. While userData.data.tutoProgress is below 999,
 * Update runs the numbered script in tutorialProcess instead of normal play; onReaded advances it,
 * and the static tutoFlg lets each step run once. Start must run first, since it fetches userData,
 * mc and con, which later methods use.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Uses the Camera on its own GameObject in mainController to place the lock icon, so that object
/// needs a Camera. Most scene objects used here are found by name with GameObject.Find, which
/// returns only active objects, so renaming or deactivating them breaks the steps that look them
/// up.
/// </summary>
public class UIMain : MonoBehaviour {

    /// <summary>
    /// Its CharacterController is cached as con in Start. mainController, effect placement in
    /// OnClick, the tutorial teleports and the position presets all move or read con's transform,
    /// not characterObj directly.
    /// </summary>
    public GameObject characterObj;

    public AudioClip audioClip;

    /// <summary>
    /// ghostDisplayProcess writes count/maximum here while ghosts are in the room, or the time left
    /// on the TickSec clock before the next ghost when the room is empty.
    /// </summary>
    public UILabel ghostCountLabel;

    /// <summary>
    /// Guide placed at the start point of each press. OnPress hides it, and mainController shows it
    /// again on the first frame of a press and once the finger moves more than 3 px in forward-back
    /// mode.
    /// </summary>
    public GameObject movePlus;

    /// <summary>
    /// Shown instead of movePlus after mainController switches a press to up-down mode; step 101
    /// also hides it.
    /// </summary>
    public GameObject moveArrow;

    /// <summary>
    /// Shown by checkLevelUp when the fire total covers the next level's cost, and hidden by
    /// ShowlevelUpWindow before it pays that cost.
    /// </summary>
    public GameObject LevelUpSign;

    /// <summary>
    /// Follows Main.inRoomNewest every frame of normal play. exorcismAction clears that flag when
    /// the exorcised ghost is new.
    /// </summary>
    public GameObject newGhostObject;

    /// <summary>
    /// Turned every frame of normal play to face hamayaTarget. Its children are the hamaya effects,
    /// which exorcismAction destroys when that target ghost is exorcised.
    /// </summary>
    public GameObject hamayaObject;

    /// <summary>
    /// Shown and hidden by the script steps around each dialogue block.
    /// </summary>
    public GameObject KasumiObj;
    /// <summary>
    /// Its material's mainTextureOffset is set by many steps to one of (0,0), (0.5,0), (0,0.5) or
    /// (0.5,0.5), and each such step sets both axes.
    /// </summary>
    public GameObject KasumiFace;


    /// <summary>
    /// Reference point for the 8-unit reach test in OnClick; also passed to movePlayerToPreset.
    /// </summary>
    public GameObject maincamera;
    /// <summary>
    /// Played at step 6 and stopped at steps 146, 501 and 601.
    /// </summary>
    public AudioSource excbgm;
    /// <summary>
    /// Hidden while a story sequence runs and switched back on by the closing step of each
    /// sequence.
    /// </summary>
    public GameObject BaseIF;

    /// <summary>
    /// Holds the MessageController cached as mc. Steps deactivate this object between dialogue
    /// blocks and reactivate it before the next message.
    /// </summary>
    public GameObject messageArea;

    /// <summary>
    /// Hidden by step 1. It comes back at steps 105 and 836.
    /// </summary>
    public GameObject LevelMeter;
    /// <summary>
    /// Hidden by step 1 and shown again at steps 217 and 836.
    /// </summary>
    public GameObject BuyButton;

    /// <summary>
    /// Full-screen panel. It is faded to full alpha at steps 1 and 569 and to transparent at step
    /// 501.
    /// </summary>
    public GameObject BkPanel;

    /// <summary>
    /// Moved by mainController to follow the locked ghost on screen; holdCamera shows it and unHold
    /// hides it.
    /// </summary>
    public GameObject lockIcon;
    /// <summary>
    /// Set active on every frame while a ghost is locked; only unHold switches it off.
    /// </summary>
    public GameObject lockOff;

    public GameObject newGhostBadge;

    /// <summary>
    /// ghostDisplayProcess shows RightBGRed while ghosts are in the room and RightBG when it is
    /// empty. Both branches set both objects, so after each normal frame exactly one of the pair is
    /// active.
    /// </summary>
    public GameObject RightBG, RightBGRed;

    /// <summary>
    /// Static flags shared with other components; they keep their values across scene loads.
    /// </summary>
    public static bool BlackBgPanelOff;
    public static bool BlackBgPanelOnce;

    /// <summary>
    /// Ad object. ghostDisplayProcess hides it while ghosts are present. In an empty room it shows
    /// it only while the countdown is positive, Main.AdsFlg is set and Main.AppInfo.dispad is 1.
    /// </summary>
    public GameObject AdsInter;

    /// <summary>
    /// Pointer hints. Finger1 is shown at step 213 and swapped for Finger2 at 214, which is hidden
    /// at 216; Finger_swipe is shown from step 118 until step 121.
    /// </summary>
    public GameObject Finger1,
                        Finger2,
                        Finger_swipe;

    /// <summary>
    /// Props for the level stories, each shown during its story and hidden at or before its closing
    /// step. Lv8_35 is used by both the level 7 story (675 to 679) and the level 34 story (831 to
    /// 836), and Lv19 is switched on and off twice within steps 731 to 745.
    /// </summary>
    public GameObject Lv5,
    Lv8_35,
    Lv11,
    Lv13,
    Lv15,
    Lv17,
    Lv19,
    Lv21,
    Lv23,
    Lv25,
    Lv27,
    Lv30,
    Lv32;

    /// <summary>
    /// Movement modes of mainController; -1 is used for no movement.
    /// </summary>
    const int MOVE_MODE_FORWARD_BACK = 0;
    const int MOVE_MODE_UPDOWN = 1;
    const int MOVE_MODE_HOLD = 2;

    /// <summary>
    /// Mode of the current press. It is set to forward-back on the first frame of each press (or -1
    /// in step 51), may switch to up-down while held, and goes back to -1 on release.
    /// </summary>
    int moveMode = 0;

    /// <summary>
    /// Reference height for the camera pitch in ghostDisplayProcess.
    /// </summary>
    float floorY = -3.6f;
    float holdAngle = 0;

    /// <summary>
    /// Set by OnPress and read by mainController; steps 217 and 316 also force it to false.
    /// </summary>
    bool touching = false;
    /// <summary>
    /// False until mainController has handled the first frame of the current press. Release clears
    /// it, so the next press records a new start point.
    /// </summary>
    bool startTouch = false;
    /// <summary>
    /// Screen position where the current press began. The difference nowPos - startPos drives all
    /// movement.
    /// </summary>
    Vector2 startPos;
    Vector2 nowPos;
    /// <summary>
    /// Latest touch position in screen pixels, written by OnPress and OnDrag and read by
    /// mainController.
    /// </summary>
    Vector2 currentTouchPos;

    /// <summary>
    /// Seconds the current press has been held. It is reset at press start and on release, and used
    /// for the 0.2 s switch to up-down mode.
    /// </summary>
    float pressingTime = 0;

    UILabel debugLabel;
    UILabel unHoldButton;

    /// <summary>
    /// Ghost the player is locked onto. holdCamera sets it on every ghost tap and unHold clears it;
    /// while it is set, mainController turns the player toward it and adds strafing.
    /// </summary>
    GameObject holdObj;
    /// <summary>
    /// Assigned in Start from UserData.instance; Update does nothing while it is null.
    /// </summary>
    UserData userData;
    /// <summary>
    /// Found by name in Start. Steps 6 and 201 call powerSave and powerOn on its LightEffect.
    /// </summary>
    Light mainLight;

    /// <summary>
    /// Fires still expected in tutorial step 119: plus ten per exorcism, minus one per press.
    /// </summary>
    int fireGetCount = 0;

    /// <summary>
    /// CharacterController of characterObj. Its transform is the player position used for movement,
    /// for placing effects and for playing the exorcism voice.
    /// </summary>
    CharacterController con;


    /// <summary>
    /// When set, hamayaObject faces it in normal play, and exorcising this same ghost destroys
    /// hamayaObject's children.
    /// </summary>
    public GameObject hamayaTarget;

    /// <summary>
    /// MessageController on messageArea. Each dialogue step passes a MessageData text and speaker
    /// to show, and its onReaded event is hooked in Start.
    /// </summary>
    MessageController mc;
    /// <summary>
    /// Gate for tutorialProcess: true means run the current step once.
    /// </summary>
    public static bool tutoFlg = false;
    /// <summary>
    /// Per-step timer in seconds. Steps 50, 104, 118, 202 and 203 reset it, and steps 51, 105, 119
    /// and 203 add to it.
    /// </summary>
    float tutoControlTime;


    /// <summary>
    /// Index of the preset applied by playerPosPreset. It starts at 0, and only playerPosChange
    /// moves it, wrapping after 4.
    /// </summary>
    int playerPresetNum = 0;

    /// <summary>
    /// Five player start presets, paired by index with playerInitRot.
    /// </summary>
    Vector3[] playerInitPos ={ new Vector3(12.46f, -2.222f, 6.022f),                   
                           new Vector3(-2.51f, -0.851f, 14.986f),                   
                           new Vector3(9.92f, -1.27f, 15.21f),
                          new Vector3(6.7f, -0.994f, 11),  
				            new Vector3(6.5f, -2.313f, 9.11f)};

    /// <summary>
    /// Euler angles in degrees for each start preset. Only the yaw is non-zero, so the player
    /// always starts upright.
    /// </summary>
    Vector3[] playerInitRot ={ new Vector3(0f, -60f, 0f),        
                          new Vector3(0f, 110f, 0f),                   
                          new Vector3(0f, -140.8f, 0f),
                        new Vector3(0, 88.202f, 0),
				        new Vector3(0, -175f, 0)
                          };


    /// <summary>
    /// Exorcism voice per ghost, indexed by ghostId - 1 for IDs 1 to 35.
    /// </summary>
    string[][] exorcismGhostVoice ={ new string[] { "gyaaaa_d" },
                                     new string[] { "2oide" },
                                     new string[] { "5ha" },
                                     new string[] { "chandler1" },
                                     new string[] { "moujya2"},
                                     new string[] { "gyaaaa_d" },
                                     new string[] { "gyaaaa_d" },
                                     new string[] { "reikan" },
                                     new string[] { "scream1" },
                                     new string[] { "warai_kodomo" },
                                     new string[] { "gyaaaa_d" },
                                     new string[] { "5ihihi" },
                                     new string[] { "are" },
                                     new string[] { "aaaa" },
                                     new string[] { "himei" },
                                     new string[] { "gyaaaa_d" },
                                     new string[] { "himei2" },
                                     new string[] { "aaaa" },
                                     new string[] { "se_maoudamashii_voice_monster03" },
                                     new string[] { "moujya2" },
                                     new string[] { "se_maoudamashii_voice_monster03" },
                                     new string[] { "se_maoudamashii_voice_monster03" },
                                     new string[] { "scream_of_a_monster1" },
                                     new string[] { "scream_of_a_monster1" },
                                     new string[] { "are" },
                                     new string[] { "d_uguho" },
                                     new string[] { "mamono" },
                                     new string[] { "se_maoudamashii_voice_monster03" },
                                     new string[] { "devil_groaning3" },
                                     new string[] { "bull_monster" },
                                     new string[] { "daremoasondekurenai" },
                                     new string[] { "kioku" },
                                     new string[] { "samurai_shouting2" },
                                     new string[] { "3_zon_kizuku" },
                                     new string[] { "devil_groaning3" }

                                    };


    /// <summary>
    /// Set elsewhere when the LevelUp window closes; Update and tutorialProcess consume it.
    /// </summary>
    static public bool LevelUpWindowClose = false;

    // Use this for initialization
    void Start () {
        // 30 fps cap; movement and tutorial timers scale by Time.deltaTime.
        Application.targetFrameRate = 30;
        // Every movement path goes through con, so characterObj must carry a CharacterController.
        con = characterObj.GetComponent<CharacterController>();
        userData = UserData.instance;
        // messageArea must carry a MessageController, because every dialogue step goes through mc.
        mc = messageArea.GetComponent<MessageController> ();
        // MessageController calls onReaded when the player finishes a message. This advances most
        // tutorial steps.
        mc.onReaded += onReaded;
        // Progress below 999 resumes the scripted sequence on the first frame; 999 means normal
        // play.
        if(userData.data.tutoProgress<999){
            tutoFlg = true;
        }
        // GameObject.Find returns null when no active object named mainLight exists. The .light
        // access would then throw and stop Start before the HUD and start position are set.
        mainLight = GameObject.Find ("mainLight").light;

        // Sets the sign state, then the HUD (which checks the sign again), then the starting
        // position from preset 0.
        checkLevelUp();
        baseIFSetting();
        playerPosPreset();
    }
    /// <summary>
    /// While this component is enabled, touches that hit no NGUI widget are sent to the object
    /// named Controller; OnDisable undoes this.
    /// </summary>
    void OnEnable() {
        Debug.Log("############ OnEnable #############");
        UICamera.fallThrough = GameObject.Find("Controller");
    }

    /// <summary>
    /// Clears the NGUI fall-through target, so touches that hit no widget are no longer routed to
    /// it while this object is disabled.
    /// </summary>
    void OnDisable() {
        UICamera.fallThrough = null;
    }

    /// <summary>
    /// Restores the main HUD buttons and hides the dictionary and exchange sub-panels. The
    /// doubleOfuda badge is only switched on here, never off.
    /// </summary>
    public void baseIFSetting() {
        // Gets the BaseIF, DictUI and ExchangeUI objects through GameObjectUtil, with this object
        // as the root, and switches their named children on or off. The names must match the scene
        // hierarchy.
        GameObject baseIf = GameObjectUtil.getGameObject(gameObject, "BaseIF");
        GameObjectUtil.setActive(baseIf, "ButtonDictionary",true);
        GameObjectUtil.setActive(baseIf, "ButtonExchange", true);
        GameObjectUtil.setActive(baseIf, "ButtonRoom", true);
        GameObjectUtil.setActive(baseIf, "ButtonHelp", true);
        GameObjectUtil.setActive(baseIf, "ButtonSetting", true);
        GameObjectUtil.setActive(baseIf, "ButtonReturn", true);
        GameObjectUtil.setActive(baseIf, "ButtonCapture", true);
        GameObjectUtil.setActive(baseIf, "InRoomGhost", true);
        GameObjectUtil.setActive(baseIf, "NewGhostCount", true);
        GameObjectUtil.setActive(baseIf, "ButtonItemUse", true);
        GameObjectUtil.setActive(baseIf, "interAds", true);
        GameObjectUtil.setActive(baseIf, "GhostLock", true);
        if(userData.data.doubleOfuda){
             GameObjectUtil.setActive(baseIf, "doubleOfuda", true);
        }

        GameObject dictionary = GameObjectUtil.getGameObject(gameObject, "DictUI");
        GameObjectUtil.setActive(dictionary, "rightGhostTab", false);
        GameObjectUtil.setActive(dictionary, "rightMayokeTab", false);
        GameObjectUtil.setActive(dictionary, "dictTitle", false);
        GameObjectUtil.setActive(dictionary, "DictDetailUI", false);
        GameObjectUtil.setActive(dictionary, "comp", false);
        GameObjectUtil.setActive(dictionary, "DictionaryArrow", false);
        GameObjectUtil.setActive(dictionary, "GoodsArrow", false);

        GameObject exchange = GameObjectUtil.getGameObject(gameObject, "ExchangeUI");
        GameObjectUtil.setActive(exchange, "changeTitle", false);
        GameObjectUtil.setActive(exchange, "ExchangeItem", false);
        GameObjectUtil.setActive(exchange, "rightHamayaTab", false);
        GameObjectUtil.setActive(exchange, "rightOfudaTab", false);
        GameObjectUtil.setActive(exchange, "MessageExchange", false);


        GameObjectUtil.setActive(dictionary, "comp", false);

        // Called again at the end, so LevelUpSign matches the current fire total each time the HUD
        // is restored.
        checkLevelUp();

    }





    /// <summary>
    /// NGUI press event for touches that reach this object. Both movement guides are hidden on
    /// press and on release; mainController shows them again while the finger is down.
    /// </summary>
    void OnPress(bool pressed)
    {
        // Returning here leaves touching as it was. A press that started before the component was
        // disabled still counts as held.
        if (!enabled) return;
        // On release touching becomes false, and the next mainController call resets the mode, the
        // hold timer and startTouch.
        this.touching = pressed;

        movePlus.gameObject.SetActive(false);
        moveArrow.gameObject.SetActive(false);

        // Stored for mainController, which reads it every frame instead of handling the event.
        currentTouchPos = UICamera.currentTouch.pos;
        if ( !pressed && UICamera.currentTouch.current != null)
        {
                 
        }
    }

    /// <summary>
    /// Tap handling in the 3D room. Raycasts from the main camera at the mouse position and
    /// dispatches by the tag or name of the first collider hit.
    /// </summary>
    void OnClick()
    {

        if (!enabled)
            return;

 

        // Builds the ray from Input.mousePosition, not from the NGUI touch position stored in
        // currentTouchPos.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
        // Physics.Raycast reports only the nearest collider on the ray, so a closer object blocks
        // a target behind it. A tap that hits nothing does nothing.
        if (Physics.Raycast(ray, out hit))
        {

            GameObject hitObj = hit.collider.gameObject;
            Debug.Log("hit:" + hitObj.name);
            
			// Ignores objects 8 units or more from the camera, except during tutorial step 104,
			// where the first ghost must be tappable at any distance.
			if (Vector3.Distance(hitObj.transform.position, maincamera.transform.position) >= 8.0f && userData.data.tutoProgress != 104)
			{
				return;
			}            

            // Each tap locks on, plays smoke and the sprayer sound, and takes one life. Exorcism
            // runs when life reaches exactly 0; further taps take life below 0 without running it
            // again.
            if (hitObj.tag == "ghost")
            {
                // Each ghost tap moves the lock to this ghost, even when another ghost was locked.
                holdCamera(hitObj);
                // The smoke prefab is loaded from Resources on every ghost tap.
                GameObject prefab = (GameObject)Resources.Load("exo_smoke");
                // The smoke starts 30% of the way from the player to the ghost and faces a point
                // 0.5 above the ghost's pivot.
                GameObject effect = (GameObject)Instantiate(prefab, Vector3.Lerp(con.transform.position,hitObj.transform.position,0.3f), Quaternion.identity);
                // The sprayer sound plays at the player's position on every ghost tap, including
                // taps after life has gone below 0.
                Main.sm.playSprayer1(con.transform.position);                

                effect.transform.LookAt(new Vector3(hitObj.transform.position.x, hitObj.transform.position.y + 0.5f, hitObj.transform.position.z));
                // Objects tagged ghost must carry a Ghost component. For example, a ghost with
                // life 3 takes three taps; the third brings it to 0 and calls exorcismAction.
                Ghost ghost = hitObj.GetComponent<Ghost>();
                ghost.life--;
                ghost.tapAction();
                if (ghost.life == 0)
                {
                    exorcismAction(hitObj);
                }
            }
            else if (hitObj.tag == "door")
            {
                // Overrides the door settings for one open-and-close cycle that closes after 3.
                DoorController doorCon = hitObj.GetComponent<DoorController>();
                // These values replace whatever the DoorController had before openAndClose runs,
                // and they stay set afterwards.
                doorCon.openSpeed = 30f;
                doorCon.loopNum = 1;
                doorCon.closeTime = 3f;
                doorCon.openAndClose();

            }
            else if (hitObj.tag == "mayoke")
            {
                // Mayoke items and the namakubi effect both give fires through onMayokeTrigger.
                onMayokeTrigger(hitObj);
            }
            else if (hitObj.name == "trashbag")
            {
                // The trashbag and the two sound props below are matched by object name, not tag,
                // so a renamed instance stops responding.
                hitObj.GetComponent<trashbag>().startAnim();
            }
            else if (hitObj.tag == "photo_frame")
            {
                // Objects tagged photo_frame must carry a PhotoFrame component.
                PhotoFrame PF = hitObj.GetComponent<PhotoFrame>();
                PF.change();
            }
            else if (hitObj.tag == "namakubi_effect")
            {
                onMayokeTrigger(hitObj);
            }
            else if (hitObj.name == "radio")
            {
                // The radio and doorFrame_1 both need a PlaySoundOnClick component and call play
                // with the same argument.
                hitObj.GetComponent<PlaySoundOnClick>().play(5);
            }
            else if (hitObj.name == "doorFrame_1")
            {
                Debug.Log("DOOR FRAME");
                hitObj.GetComponent<PlaySoundOnClick>().play(5);
            }
			else if (hitObj.tag == "openurl")
			{
				Debug.Log("openurl");
				Application.OpenURL("http://store.example/res/ourkillgame/store");
			}

        }
    }



    void OnDrag(Vector2 delta)
    {
        if (!enabled)
            return;
        // Keeps currentTouchPos current while dragging, so mainController sees the latest point.
        if (UICamera.currentTouch.current)
        {
            currentTouchPos = UICamera.currentTouch.pos;
        }
    }

    void OnDrop(GameObject go)
    {
    }


	// Update is called once per frame
	void Update () {

		// Nothing runs until user data exists.
		if (userData == null)
		{
			// Start assigns userData, so this guard only matters when UserData.instance was null
			// at that point.
			return;
		}

        // While a sequence is active, the normal HUD and movement are skipped. Steps that need
        // movement call mainController themselves.
        if (userData.data.tutoProgress < 999)
        {
            // tutorialProcess returns at once unless tutoFlg is set, so on most frames of a
            // message step nothing happens here.
            tutorialProcess();
           
        }
        else
        {
            // Order within a frame: the HUD first, then movement, then the hamaya aim.
            ghostDisplayProcess();
            mainController();
            if (hamayaTarget != null)
            {
                // Turns the whole hamayaObject so that its forward axis points at the target's
                // pivot.
                hamayaObject.transform.LookAt(hamayaTarget.transform);
            }
        }


        // Set when the LevelUp window closes. Forcing tutoFlg lets tutorialProcess map the new
        // level to its story step in this same frame, even from normal play.
        if(LevelUpWindowClose)
        {
            tutoFlg = true;
            // During a sequence tutorialProcess may already have run above in this frame. This
            // second call still runs, because tutoFlg was just forced true.
            tutorialProcess();
        }

        // The ofuda end flag is consumed once and starts the short sequence at step 851.
        if (Main.OfudaEndFlag)
        {
            Main.OfudaEndFlag = false;
            tutoFlg = true;
            // Any running step is abandoned. Next frame Update sees 851, which is below 999, and
            // runs step 851.
            userData.data.tutoProgress = 851;
            MonoBehaviour.print("tuto" + userData.data.tutoProgress);
        }

        // Called every frame so LevelUpSign follows the fire total.
        checkLevelUp();



        if (Main.OfudaEndFlag)
        {
            Main.OfudaEndFlag = false;
            tutoFlg = true;
            userData.data.tutoProgress = 851;
            MonoBehaviour.print("tuto" + userData.data.tutoProgress);
        }


    }

    /// <summary>
    /// Scripted sequence runner. tutoProgress is the current step, and each call runs one step only
    /// when tutoFlg is set. Steps that show a message advance by one through onReaded when the
    /// message is read. Steps with WaitTime advance after the delay. Steps that set tutoFlg
    /// themselves run again next frame, which is how 51, 52, 104, 105, 119, 203 and 316 poll.
    /// Setting 999 ends a sequence and returns Update to normal play.
    /// </summary>
    void tutorialProcess()
    {

        if (!tutoFlg)
        {
            return;
        }
        // Cleared before the step runs, so a step runs once unless it sets the flag again.
        tutoFlg = false;

        // Maps the level just reached to the first step of its story, but only right after the
        // LevelUp window closed. The step switch below then runs that first step in the same call.
        // Level 1 starts at 301, level 3 at 401, level 4 at 651, and so on.
        switch (userData.data.level)
        {
            // The cases are not in level order; level 2 maps to 661, after level 4's 651.
            case 1:
                if(LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    // Level 1's story runs from 301 and ends at 316 by setting 999.
                    userData.data.tutoProgress = 301;
                }
            break;
            case 3:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    // Level 3's story runs from 401 and ends at 409, which grants mayoke.
                    userData.data.tutoProgress = 401;
                }
            break;
            case 4:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 651;
                }
            break;
            case 2:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    // Level 2's story is the short block from 661 to 663.
                    userData.data.tutoProgress = 661;
                }
            break;
            case 7:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 671;
                }
            break;
            case 10:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 681;
                }
            break;
            case 12:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 691;
                }
            break;
            case 14:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 701;
                }
            break;
            case 16:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 721;
                }
            break;
            case 18:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 731;
                }
            break;
            case 20:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 751;
                }
            break;
            case 22:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 761;
                }
            break;
            case 24:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 771;
                }
            break;
            case 26:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 781;
                }
            break;
            case 29:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 801;
                }
            break;
            case 31:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 811;
                }
            break;
            case 34:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    BlackBgPanelOff = true;
                    userData.data.tutoProgress = 831;
                }
            break;
            // Level 35 starts the ending at 501 after moving the player to preset 0. Unlike the
            // other levels it does not set BlackBgPanelOff.
            case 35:
                if (LevelUpWindowClose)
                {
                    LevelUpWindowClose = false;
                    movePlayerToPreset(maincamera, 0);
                    userData.data.tutoProgress = 501;
                }
            break;
            // Levels without a story clear the flag and allow room actions. This branch also runs
            // on calls where the window did not just close, so Main.roomActionFlg is set on each
            // such call.
            default:
                LevelUpWindowClose = false;
                Main.roomActionFlg = true;
            break;
        }

        // Step numbers are not message IDs; each case names its own MessageData ID. Where a case
        // calls onReaded directly, that message ID is skipped.
        switch(userData.data.tutoProgress)
        {
            // Opening step: hides the HUD, fades in BkPanel, moves the player to preset 0 and
            // shows the first message.
            case 1:
                // Step 1 shows KasumiObj before any message appears.
                KasumiObj.SetActive(true);

                if (UserData.instance.data.SEOn)
                {
                    // Sound effects in this method are found by object name and played only when
                    // SEOn is true. Music sources such as Main Camera, excbgm and EdBgm1/EdBgm2
                    // are started or stopped whatever SEOn is.
                    GameObject.Find("SeHamayaUsed").audio.Play();
                }
                GameObject.Find("Main Camera").audio.Stop();
                BaseIF.SetActive(false);
                LevelMeter.SetActive(false);
                BuyButton.SetActive(false);
                BkPanel.SetActive(true);
                // Fades BkPanel to full alpha in 0.1 s while the opening dialogue runs.
                TweenAlpha.Begin(BkPanel, 0.1f, 1.0f);
                movePlayerToPreset(maincamera, 0);
                MessageData d = MessageData.MasterByID(1);
                // Throughout this method cannottext is set true at the start of dialogue blocks
                // and false before timed or free-play steps.
                mc.cannottext = true;
                mc.show(d.text, d.speeker);
                break;
            // A plain dialogue step: it only shows a message, and MessageController's onReaded
            // callback moves the script to the next number.
            case 2:
                d = MessageData.MasterByID(2);
                mc.show(d.text, d.speeker);
                break;
            case 3:
                d = MessageData.MasterByID(3);
                mc.show(d.text, d.speeker);

                break;
            case 4:
                d = MessageData.MasterByID(4);
                mc.show(d.text, d.speeker);
                break;
            case 5:
                d = MessageData.MasterByID(5);
                mc.show(d.text, d.speeker);
                break;
            case 6:
                // Calls powerSave on the main light's LightEffect; step 201 later calls powerOn.
                mainLight.GetComponent<LightEffect>().powerSave();
                mc.cannottext = false;
                excbgm.Play();
                // Fades the panel named BlackBGPanel to transparent over 2 s.
                TweenAlpha.Begin(GameObject.Find("BlackBGPanel"), 2.0f, 0.0f);
                // An offset of 0 or 0.5 on each axis selects a different region of the face
                // texture.
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                // Timed steps advance through WaitTime after the delay instead of on a message
                // read.
                StartCoroutine(WaitTime(3f));
                break;

            case 7:
                mc.cannottext = true;
                // From here the message IDs run one behind the step numbers: step 7 shows message
                // 6.
                d = MessageData.MasterByID(6);
                mc.show(d.text, d.speeker);
                break;
            case 8:
                d = MessageData.MasterByID(7);
                mc.show(d.text, d.speeker);
                break;
            case 9:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(8);
                mc.show(d.text, d.speeker);
                break;
            case 10:
                d = MessageData.MasterByID(9);
                mc.show(d.text, d.speeker);

                break;
            case 11:
                d = MessageData.MasterByID(10);
                mc.show(d.text, d.speeker);
                break;

            case 12:
                mc.cannottext = false;
                // Fades AppearancePanel in over 1 s; step 19 fades it out again.
                TweenAlpha.Begin(GameObject.Find("AppearancePanel"), 1.0f, 1.0f);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                StartCoroutine(WaitTime(2f));
                break;

            case 13:
                mc.cannottext = true;
                d = MessageData.MasterByID(11);
                mc.show(d.text, d.speeker);
                break;
            case 14:
                d = MessageData.MasterByID(12);
                mc.show(d.text, d.speeker);
                break;
            case 15:
                // A step that calls onReaded moves straight on; tutoFlg makes the next step run on
                // the following frame.
                onReaded();
                break;
            case 16:
                d = MessageData.MasterByID(14);
                mc.show(d.text, d.speeker);
                break;
            case 17:
                d = MessageData.MasterByID(15);
                mc.show(d.text, d.speeker);
                break;
            case 18:
                d = MessageData.MasterByID(16);
                mc.show(d.text, d.speeker);
                break;
            case 19:
                mc.cannottext = false;
                TweenAlpha.Begin(GameObject.Find("AppearancePanel"), 1.0f, 0.0f);
                StartCoroutine(WaitTime(2f));
                break;
            case 20:
                mc.cannottext = true;
                d = MessageData.MasterByID(17);
                mc.show(d.text, d.speeker);
                break;
            case 21:

                d = MessageData.MasterByID(18);
                mc.show(d.text, d.speeker);
                break;
            case 22:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(19);
                mc.show(d.text, d.speeker);
                break;
            case 23:
                onReaded();
                break;
            case 24:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(21);
                mc.show(d.text, d.speeker);
                break;
            case 25:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(22);
                mc.show(d.text, d.speeker);
                break;
            case 26:
                mc.cannottext = false;
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("Sefabjorei").audio.Play();
                }
                // Switches on exo_comp under ItemCamera and Fabjorei under Item2D. Step 40
                // switches Fabjorei off again.
                GameObject.Find("ItemCamera").transform.Find("exo_comp").gameObject.SetActive(true);
                GameObject.Find("Item2D").transform.Find("Fabjorei").gameObject.SetActive(true);
                StartCoroutine(WaitTime(3f));
                break;

            case 27:
                mc.cannottext = true;
                d = MessageData.MasterByID(23);
                mc.show(d.text, d.speeker);
                break;
            case 28:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(24);
                mc.show(d.text, d.speeker);
                break;
            case 29:
                d = MessageData.MasterByID(25);
                mc.show(d.text, d.speeker);
                break;
            case 30:
                d = MessageData.MasterByID(26);
                mc.show(d.text, d.speeker);
                break;
            case 31:
                onReaded();
                break;
            case 32:
                d = MessageData.MasterByID(28);
                mc.show(d.text, d.speeker);
                break;
            case 33:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(29);
                mc.show(d.text, d.speeker);
                break;
            case 34:
                onReaded();
                break;
            case 35:
                mc.cannottext = false;
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeBedGhost").audio.Play();
                }
                d = MessageData.MasterByID(31);
                mc.show(d.text, d.speeker);
                // This step shows message 31 and also starts a 2 s timer; the WaitTime call
                // advances the step when it fires.
                StartCoroutine(WaitTime(2f));
                break;
            case 36:
                mc.cannottext = true;
                d = MessageData.MasterByID(32);
                mc.show(d.text, d.speeker);
                break;
            case 37:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(33);
                mc.show(d.text, d.speeker);
                break;
            case 38:
                d = MessageData.MasterByID(34);
                mc.show(d.text, d.speeker);
                break;
            case 39:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(35);
                mc.show(d.text, d.speeker);
                break;
            case 40:
                d = MessageData.MasterByID(36);
                mc.show(d.text, d.speeker);
                GameObject.Find("Item2D").transform.Find("Fabjorei").gameObject.SetActive(false);
                break;
            case 41:
                mc.cannottext = false;
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                // Jumps from the end of the intro dialogue to the movement guide at 50. tutoFlg
                // makes that step run next frame.
                userData.data.tutoProgress = 50;
                tutoFlg = true;
                break;
            case 50:
                // Loaded from Resources and instantiated at the scene root. The name is fixed so
                // that step 51 can find and destroy it.
                GameObject tutoGuidePrefab = (GameObject)Resources.Load("Window/TutoGuide");
                GameObject TutoGuide = (GameObject)Instantiate(tutoGuidePrefab);
                TutoGuide.name = "TutoGuide";
                userData.data.tutoProgress = 51;
                tutoControlTime = 0f;
                tutoFlg = true;
                break;
            case 51:
                tutoControlTime += Time.deltaTime;
                tutoFlg = true;
                mainController();
                // Advances when the player walks past x 3 or after 7 seconds, whichever comes
                // first. mainController is called above so the player can move during this step.
                if (con.transform.position.x < 3 || tutoControlTime > 7f)
                {
                    // Find must succeed here, so the guide created in step 50 must still exist
                    // when the step ends.
                    Destroy(GameObject.Find("TutoGuide").gameObject);
                    GameObject firstGhostActionPrefab = (GameObject)Resources.Load("FirstGhostAction/FirstGhostAction1");
                    GameObject firstGhostAction = (GameObject)Instantiate(firstGhostActionPrefab);
                    // Step 52 looks this object up by this exact name, so both strings must match.
                    firstGhostAction.name = "FirseGhostAction1";
                    userData.data.tutoProgress = 52;
                }
                break;
            case 52:
                tutoFlg = true;
                // Waits until no object with that name can be found, then starts the first ghost
                // encounter.
                if (GameObject.Find("FirseGhostAction1") == null)
                {
                    messageArea.SetActive(true);
                    userData.data.tutoProgress = 101;
                }
                break;
            case 101:
                // Set directly on the transform, with a yaw of -90 degrees, for the first ghost
                // encounter.
                con.transform.position = new Vector3(1.7659f, -.5f, 12.8f);
                con.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
                InRoomGhost ghost = new InRoomGhost();
                GhostActionData ghostAction = GhostActionData.MasterByID(1);
                // The first ghost is loaded with its move and in-camera-approach flags set to 0.
                ghostAction.moveFlg = 0;
                ghostAction.inCameraComeFlg = 0;

                ghost.loadGhost(GhostData.MasterByID(1), ghostAction, true, false);
                // Clears any up-down guide left over from movement in step 51.
                moveArrow.SetActive(false);
                mc.cannottext = true;
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(38);
                mc.show(d.text, d.speeker);
                break;
            case 102:
                d = MessageData.MasterByID(39);
                mc.show(d.text, d.speeker);
                break;
            case 103:
                mc.cannottext = false;
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                // Step 103 hides the dialogue and sets tutoFlg, so step 104 starts polling on the
                // next frame.
                tutoFlg = true;
                userData.data.tutoProgress = 104;
                break;
            case 104:
                tutoFlg = true;
                // Polls the first object tagged ghost, so this step needs one in the scene.
                // OnClick lifts its 8-unit distance limit during this step.
                GameObject firstGhost = GameObject.FindGameObjectWithTag("ghost");
                // life reaches 0 on the tap that brings OnClick's decrement to exactly zero, and
                // OnClick calls exorcismAction in that same tap.
                Ghost gh = firstGhost.GetComponent<Ghost>();
                if (gh.life == 0)
                {
                    userData.data.tutoProgress = 105;
                    messageArea.SetActive(true);
                    tutoControlTime = 0f;
                }

                break;
            case 105:
                tutoFlg = true;

                // LevelMeter is set active on every frame of this step.
                LevelMeter.SetActive(true);
                tutoControlTime += Time.deltaTime;
                // Half a second after the exorcism the message area is hidden. The step then waits
                // until the window named newGhostInfo, opened by exorcismAction, is gone.
                if (tutoControlTime > 0.5f)
                {
                    messageArea.SetActive(false);
                    mc.cannottext = false;
                    if (GameObject.Find("newGhostInfo") == null)
                    {
                        userData.data.tutoProgress = 111;
                        messageArea.SetActive(true);
                    }
                }
                break;

            case 111:
                mc.cannottext = true;
                messageArea.SetActive(true);
                KasumiObj.SetActive(true);
                d = MessageData.MasterByID(41);
                mc.show(d.text, d.speeker);
                break;
            case 112:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(42);
                mc.show(d.text, d.speeker);
                break;

            case 113:
                d = MessageData.MasterByID(43);
                mc.show(d.text, d.speeker);
                break;
            case 114:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(44);
                mc.show(d.text, d.speeker);
                break;

            case 115:
                d = MessageData.MasterByID(45);
                mc.show(d.text, d.speeker);
                break;
            case 116:

                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(46);
                mc.show(d.text, d.speeker);
                break;
            case 117:

                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(47);
                mc.show(d.text, d.speeker);
                break;

            case 118:
                // The message area stays hidden through the swipe part until step 121.
                messageArea.SetActive(false);
                // The 0.1 s WaitTime moves the sequence to 119.
                StartCoroutine(WaitTime(.1f));
                tutoControlTime = 0f;
                // Finger_swipe and SwipeTutoGuide stay until step 121 removes them.
                Finger_swipe.SetActive(true);

                GameObject swipePrefab = (GameObject)Resources.Load("Window/SwipeTutoGuide");
                GameObject swipeTutoGuide = (GameObject)Instantiate(swipePrefab);
                swipeTutoGuide.name = "SwipeTutoGuide";
                break;
            case 119:
                tutoFlg = true;
                tutoControlTime += Time.deltaTime;
                // After 5 seconds any remaining fires are credited through onFirePress and
                // removed, and the counter is forced to 0.
                if (tutoControlTime > 5f)
                {

                    GameObject[] fires = GameObject.FindGameObjectsWithTag("fire");
                    foreach (GameObject fire in fires)
                    {
                        // Crediting through onFirePress also lowers fireGetCount and saves once
                        // per fire. The counter is then set to 0 below, so step 119 ends this
                        // frame.
                        onFirePress(fire.GetComponent<Fire>());
                        Destroy(fire);
                    }
                    fireGetCount = 0;

                }

                // Advances once fireGetCount is back to zero.
                if (fireGetCount == 0)
                {
                    // Jumps from 119 to 121; there is no step 120.
                    userData.data.tutoProgress = 121;
                }

                break;
            case 121:
                // Step 121 assumes the SwipeTutoGuide created in step 118 still exists.
                Destroy(GameObject.Find("SwipeTutoGuide").gameObject);
                Finger_swipe.SetActive(false);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(49);
                mc.show(d.text, d.speeker);
                break;
            case 122:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(50);
                mc.show(d.text, d.speeker);
                break;
            case 123:
                d = MessageData.MasterByID(51);
                mc.show(d.text, d.speeker);
                break;
            case 124:
                d = MessageData.MasterByID(52);
                mc.show(d.text, d.speeker);
                break;
            case 125:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(53);
                mc.show(d.text, d.speeker);
                break;
            case 126:
                onReaded();
                break;
            case 127:
                d = MessageData.MasterByID(55);
                mc.show(d.text, d.speeker);
                break;
            case 128:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(56);
                mc.show(d.text, d.speeker);
                break;
            case 129:
                d = MessageData.MasterByID(57);
                mc.show(d.text, d.speeker);
                break;
            case 130:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(58);
                mc.show(d.text, d.speeker);
                break;
            case 131:
                d = MessageData.MasterByID(59);
                mc.show(d.text, d.speeker);
                break;

            case 132:
                d = MessageData.MasterByID(60);
                mc.show(d.text, d.speeker);
                break;
            case 133:
                d = MessageData.MasterByID(61);
                mc.show(d.text, d.speeker);
                break;
            case 134:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(62);
                mc.show(d.text, d.speeker);
                break;
            case 135:
                d = MessageData.MasterByID(63);
                mc.show(d.text, d.speeker);
                break;
            case 136:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(64);
                mc.show(d.text, d.speeker);
                break;
            case 137:
                onReaded();
                break;
            case 138:

                d = MessageData.MasterByID(66);
                mc.show(d.text, d.speeker);
                break;
            case 139:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(67);
                mc.show(d.text, d.speeker);

                break;
            case 140:
                mc.cannottext = false;
                KasumiObj.SetActive(false);
                // Step 140 hides KasumiObj for a 2 s pause, and step 141 shows it again.
                StartCoroutine(WaitTime(2f));
                break;
            case 141:
                KasumiObj.SetActive(true);
                mc.cannottext = true;
                d = MessageData.MasterByID(68);
                mc.show(d.text, d.speeker);
                break;

            case 142:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(69);
                mc.show(d.text, d.speeker);
                break;
            case 143:
                onReaded();
                break;
            case 144:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(70);
                mc.show(d.text, d.speeker);
                break;
            case 145:
                d = MessageData.MasterByID(71);
                mc.show(d.text, d.speeker);                
                break;
            case 146:
                TweenAlpha.Begin(GameObject.Find("AppearancePanel"), 1.0f, 1.0f);
                mc.cannottext = false;
                KasumiObj.SetActive(false);
                excbgm.Stop();
                // Restarts the Main Camera audio that step 1 stopped.
                GameObject.Find("Main Camera").audio.Play();
                StartCoroutine(WaitTime(2f));
                // WaitTime above adds one to this value when it fires, so the next step is 201
                // rather than 147.
                userData.data.tutoProgress = 200;
                break;

            case 201:
                Debug.Log("201");
                mainLight.GetComponent<LightEffect>().powerOn();
                TweenAlpha.Begin(GameObject.Find("AppearancePanel"), 1.0f, 0.0f);
                // BaseIF is hidden again for the movement part of the second tutorial.
                BaseIF.SetActive(false);


                mc.cannottext = true;
                d = MessageData.MasterByID(72);
                mc.show(d.text, d.speeker);

                break;
            case 202:
                tutoFlg = true;
                // Step 202 hides the dialogue, creates the slide guide and jumps straight to 203,
                // which starts polling on the next frame.
                messageArea.SetActive(false);
                tutoControlTime = 0f;
                GameObject slidePrefab = (GameObject)Resources.Load("Window/SlideTutoGuide");
                GameObject slideTutoGuide = (GameObject)Instantiate(slidePrefab);
                slideTutoGuide.name = "SlideTutoGuide";
                userData.data.tutoProgress = 203;


                break;
            case 203:
                tutoFlg = true;
                tutoControlTime += Time.deltaTime;
                mainController();
                // Ten seconds of free movement, then step 211.
                if (tutoControlTime > 10f)
                {
                    tutoControlTime = 0;
                    userData.data.tutoProgress = 211;
                }
                break;
            case 211:
                // Step 211 assumes the SlideTutoGuide from step 202 still exists.
                Destroy(GameObject.Find("SlideTutoGuide").gameObject);
                d = MessageData.MasterByID(74);
                mc.show(d.text, d.speeker);
                break;
            case 212:
                d = MessageData.MasterByID(75);
                mc.show(d.text, d.speeker);
                break;
            case 213:
                // BaseIF returns with Finger1 pointing at it; step 214 swaps Finger1 for Finger2.
                BaseIF.SetActive(true);
                Finger1.SetActive(true);
                d = MessageData.MasterByID(76);
                mc.show(d.text, d.speeker);
                break;
            case 214:
                Finger1.SetActive(false);
                Finger2.SetActive(true);
                // Steps 214 and 215 show messages 339 and 340, out of the numeric order of the
                // surrounding message IDs.
                d = MessageData.MasterByID(339);
                mc.show(d.text, d.speeker);
                break;
            case 215:
                d = MessageData.MasterByID(340);
                mc.show(d.text, d.speeker);
                break;
            case 216:
                Finger2.SetActive(false);
                d = MessageData.MasterByID(77);
                mc.show(d.text, d.speeker);
                break;
            case 217:
                messageArea.SetActive(false);
                // Normal play starts with the room counted as empty.
                userData.data.inRoomGhostCount = 0;
                // The first regular ghost is due 5 later on the TickSec clock.
                userData.data.nextGhostCommingTime = TimeHelper.TickSec() + 5;
                // Main.sakuraDamageId is reset to 0 here and again at step 316.
                Main.sakuraDamageId = 0;
                // Clears any press still held, so mainController does not continue it once normal
                // play starts.
                touching = false;
                // BuyButton, hidden since step 1, comes back here; LevelMeter came back at step
                // 105.
                BuyButton.SetActive(true);
                // End of the first tutorial. At 999 Update no longer calls tutorialProcess, and
                // the state is saved.
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;


            case 301:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(78);
                mc.show(d.text, d.speeker);
                break;
            case 302:
                d = MessageData.MasterByID(79);
                mc.show(d.text, d.speeker);

                break;
            case 303:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(80);
                mc.show(d.text, d.speeker);
                break;
            case 304:
                onReaded();
                break;
            case 305:
                d = MessageData.MasterByID(82);
                mc.show(d.text, d.speeker);
                break;
            case 306:
                mc.cannottext = false;
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeClosetGhost").audio.Play();
                }
                d = MessageData.MasterByID(83);
                mc.show(d.text, d.speeker);
                StartCoroutine(WaitTime(2f));
                break;
            case 307:
                mc.cannottext = true;

                d = MessageData.MasterByID(84);
                mc.show(d.text, d.speeker);

                break;
            case 308:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(85);
                mc.show(d.text, d.speeker);

                break;
            case 309:
                d = MessageData.MasterByID(86);
                mc.show(d.text, d.speeker);
                break;
            case 310:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(87);
                mc.show(d.text, d.speeker);
                break;
            case 311:
                mc.cannottext = false;
                KasumiObj.SetActive(false);
                // Step 311 moves the player to preset 3 and waits 3 s with the character hidden.
                movePlayerToPreset(maincamera,3);
                StartCoroutine(WaitTime(3f));
                break;
            case 312:
                mc.cannottext = true;
                KasumiObj.SetActive(true);
                d = MessageData.MasterByID(88);
                mc.show(d.text, d.speeker);
                break;
            case 313:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(89);
                mc.show(d.text, d.speeker);
                break;
            case 314:
                // KasumiObj is hidden before message 90, so this message shows without the
                // character.
                KasumiObj.SetActive(false);
                d = MessageData.MasterByID(90);
                mc.show(d.text, d.speeker);
                break;
            case 315:
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                tutoFlg = true;
                userData.data.tutoProgress = 316;
                // Step 316 polls for this exact name, so the two strings must stay equal.
                GameObject actionPrefab = (GameObject)Resources.Load("FirstGhostAction/FirstGhostAction2");
                GameObject actionObj = (GameObject)Instantiate(actionPrefab);
                actionObj.name = "FirstGhostAction2";
                break;

            case 316:
                Debug.Log("316");
                tutoFlg = true;
                if (GameObject.Find("FirstGhostAction2") == null)
                {
                    // The next ghost is due at once.
                    userData.data.nextGhostCommingTime = TimeHelper.TickSec();

                    Main.sakuraDamageId = 0;
                    touching = false;
                    // Room actions are switched back on when the ghost action object is gone.
                    Main.roomActionFlg = true;
                    Debug.Log("FirstGhostAction2 Ended");
                    userData.data.tutoProgress = 999;
                    UserData.Save();
                }

                break;
            case 401:

                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                mc.cannottext = true;
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(91);
                mc.show(d.text, d.speeker);

                break;
            case 402:
                d = MessageData.MasterByID(92);
                mc.show(d.text, d.speeker);
                break;
            case 403:
                onReaded();
                break;
            case 404:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(94);
                mc.show(d.text, d.speeker);
                break;
            case 405:
                d = MessageData.MasterByID(95);
                mc.show(d.text, d.speeker);
                break;
            case 406:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(96);
                mc.show(d.text, d.speeker);


                break;
            case 407:
                onReaded();
                break;
            case 408:
                d = MessageData.MasterByID(98);
                mc.show(d.text, d.speeker);
                break;

            case 409:


                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                // Needs an active object named Controller with a Main component.
                Main mainC = GameObject.Find("Controller").GetComponent<Main>();
                // Grants 6 mayoke before mainC.mayokeGoods() runs.
                Main.mayokeCount += 6;
                mainC.mayokeGoods();
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;


            case 501:
                // Saves before the ending begins; the final 999 is saved at step 630.
                UserData.Save();
                mc.cannottext = true;
                KasumiObj.SetActive(true);
                BaseIF.SetActive(false);
                excbgm.Stop();
                BkPanel.SetActive(true);
                // Unlike step 1, BkPanel is faded to transparent here, over 0.1 s.
                TweenAlpha.Begin(BkPanel, 0.1f, 0.0f);
                GameObject.Find("Main Camera").audio.Stop();
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(99);
                mc.show(d.text, d.speeker);


                break;
            case 502:
                Boolean debutGhostIdsNeedAdd = true;
                // Ghost 36 is added to debutGhostIds once; the loop is only a duplicate check.
                foreach (int debutId in userData.data.debutGhostIds)
                {
                    if (debutId == 36)
                    {
                        debutGhostIdsNeedAdd = false;
                    }

                }
                if (debutGhostIdsNeedAdd)
                {
                    // ID 36 has no entry in exorcismGhostVoice, which covers IDs 1 to 35.
                    userData.data.debutGhostIds.Add(36);

                }



                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(100);
                mc.show(d.text, d.speeker);
                break;
            case 503:
                mc.cannottext = false;

                // Step 503 is a 4 s pause with the SeJorei sound and no message.
                StartCoroutine(WaitTime(4f));
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeJorei").audio.Play();
                }
                break;
            case 504:
                mc.cannottext = true;
                d = MessageData.MasterByID(101);
                mc.show(d.text, d.speeker);
                break;
            case 505:


                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(102);
                mc.show(d.text, d.speeker);

                break;
            case 506:
                d = MessageData.MasterByID(103);
                mc.show(d.text, d.speeker);
                break;
            case 507:
                d = MessageData.MasterByID(104);
                mc.show(d.text, d.speeker);
                break;
            case 508:


                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(105);
                mc.show(d.text, d.speeker);

                break;
            case 509:
                d = MessageData.MasterByID(106);
                mc.show(d.text, d.speeker);


                break;
            case 510:

                mc.cannottext = false;
                StartCoroutine(WaitTime(3f));
                break;
            case 511:
                mc.cannottext = true;

                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(107);
                mc.show(d.text, d.speeker);


                break;
            case 512:
                d = MessageData.MasterByID(108);
                mc.show(d.text, d.speeker);
                break;
            case 513:



                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(109);
                mc.show(d.text, d.speeker);

                break;
            case 514:
                // EdBgm1 starts here whatever SEOn is, and step 601 stops it.
                GameObject.Find("EdBgm1").audio.Play();
                d = MessageData.MasterByID(110);
                mc.show(d.text, d.speeker);
                break;
            case 515:



                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(111);
                mc.show(d.text, d.speeker);

                break;
            case 516:
                d = MessageData.MasterByID(112);
                mc.show(d.text, d.speeker);


                break;
            case 517:
                d = MessageData.MasterByID(113);
                mc.show(d.text, d.speeker);

                break;

            case 518:
                d = MessageData.MasterByID(114);
                mc.show(d.text, d.speeker);

                break;
            case 519:


                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(115);
                mc.show(d.text, d.speeker);
                break;
            case 520:


                d = MessageData.MasterByID(116);
                mc.show(d.text, d.speeker);
                break;
            case 521:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(117);
                mc.show(d.text, d.speeker);
                break;
            case 522:
                d = MessageData.MasterByID(118);
                mc.show(d.text, d.speeker);
                break;
            case 523:
                d = MessageData.MasterByID(119);
                mc.show(d.text, d.speeker);
                break;
            case 524:


                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(120);
                mc.show(d.text, d.speeker);
                break;
            case 525:
                d = MessageData.MasterByID(121);
                mc.show(d.text, d.speeker);
                break;
            case 526:
                d = MessageData.MasterByID(122);
                mc.show(d.text, d.speeker);
                break;
            case 527:


                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(123);
                mc.show(d.text, d.speeker);
                break;
            case 528:
                d = MessageData.MasterByID(124);
                mc.show(d.text, d.speeker);
                break;
            case 529:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(125);
                mc.show(d.text, d.speeker);
                break;
            case 530:
                d = MessageData.MasterByID(126);
                mc.show(d.text, d.speeker);
                break;
            case 531:
                d = MessageData.MasterByID(127);
                mc.show(d.text, d.speeker);
                break;
            case 532:
                d = MessageData.MasterByID(128);
                mc.show(d.text, d.speeker);
                break;
            case 533:
                d = MessageData.MasterByID(129);
                mc.show(d.text, d.speeker);
                break;
            case 534:
                d = MessageData.MasterByID(130);
                mc.show(d.text, d.speeker);
                break;
            case 535:
                d = MessageData.MasterByID(131);
                mc.show(d.text, d.speeker);
                break;
            case 536:
                d = MessageData.MasterByID(132);
                mc.show(d.text, d.speeker);
                break;
            case 537:
                d = MessageData.MasterByID(133);
                mc.show(d.text, d.speeker);
                break;
            case 538:
                d = MessageData.MasterByID(134);
                mc.show(d.text, d.speeker);
                break;


            case 539:
                d = MessageData.MasterByID(135);
                mc.show(d.text, d.speeker);
                break;
            case 540:
                d = MessageData.MasterByID(136);
                mc.show(d.text, d.speeker);
                break;

            case 541:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(137);
                mc.show(d.text, d.speeker);
                break;
            case 542:
                d = MessageData.MasterByID(138);
                mc.show(d.text, d.speeker);
                break;
            case 543:
                d = MessageData.MasterByID(139);
                mc.show(d.text, d.speeker);
                break;
            case 544:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(140);
                mc.show(d.text, d.speeker);
                break;
            case 545:
                d = MessageData.MasterByID(141);
                mc.show(d.text, d.speeker);

                break;
            case 546:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(142);
                mc.show(d.text, d.speeker);

                break;
            case 547:
                d = MessageData.MasterByID(143);
                mc.show(d.text, d.speeker);

                break;
            case 548:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(144);
                mc.show(d.text, d.speeker);

                // Reading this message adds one, so the next step is 551.
                userData.data.tutoProgress = 550;
                break;
            case 551:
                // Activates the kasumi_comp child under KasumiObj.
                KasumiObj.transform.Find("kasumi_comp").gameObject.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(146);
                mc.show(d.text, d.speeker);
                break;
            case 552:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(147);
                mc.show(d.text, d.speeker);
                break;
            case 553:
                d = MessageData.MasterByID(148);
                mc.show(d.text, d.speeker);
                break;
            case 554:
                d = MessageData.MasterByID(149);
                mc.show(d.text, d.speeker);
                break;
            case 555:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(150);
                mc.show(d.text, d.speeker);

                break;
            case 556:
                d = MessageData.MasterByID(151);
                mc.show(d.text, d.speeker);

                break;
            case 557:
                d = MessageData.MasterByID(152);
                mc.show(d.text, d.speeker);
                break;
            case 558:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(153);
                mc.show(d.text, d.speeker);
                break;
            case 559:
                d = MessageData.MasterByID(154);
                mc.show(d.text, d.speeker);
                break;
            case 560:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(155);
                mc.show(d.text, d.speeker);
                break;
            case 561:

                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(156);
                mc.show(d.text, d.speeker);
                break;
            case 562:
                d = MessageData.MasterByID(157);
                mc.show(d.text, d.speeker);
                break;
            case 563:
                d = MessageData.MasterByID(158);
                mc.show(d.text, d.speeker);
                break;
            case 564:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(159);
                mc.show(d.text, d.speeker);

                break;
            case 565:
                mc.cannottext = false;
                // WhiteBGPanel fades in over 3 s while message 160 shows; the step moves on after
                // 5 s.
                TweenAlpha.Begin(GameObject.Find("WhiteBGPanel"), 3.0f, 1.0f);
                d = MessageData.MasterByID(160);
                mc.show(d.text, d.speeker);
                StartCoroutine(WaitTime(5f));
                break;
            case 566:
                KasumiObj.SetActive(false);
                // Step 566 hides the character for 2 s; step 567 then fades WhiteBGPanel out over
                // 2 s.
                StartCoroutine(WaitTime(2f));
                break;
            case 567:
                TweenAlpha.Begin(GameObject.Find("WhiteBGPanel"), 2.0f, 0.0f);
                StartCoroutine(WaitTime(2f));
                break;

            case 568:
                mc.cannottext = true;
                // Step 568 shows nothing and starts no timer; it moves on only when onReaded is
                // called.
                break;
            case 569:
                mc.cannottext = false;
                // BkPanel fades to full alpha over 2 s while message 161 shows for 5 s.
                TweenAlpha.Begin(BkPanel, 2.0f, 1.0f);
                d = MessageData.MasterByID(161);
                mc.show(d.text, d.speeker);
                StartCoroutine(WaitTime(5f));
                break;
            case 570:
                // WaitTime adds one to this value, so the ending continues at 601.
                userData.data.tutoProgress = 600;
                StartCoroutine(WaitTime(3f));
                break;
            case 601:
                GameObject.Find("Main Camera").audio.Stop();
                excbgm.Stop();
                GameObject.Find("EdBgm1").audio.Stop();
                // Main Camera audio, excbgm and EdBgm1 are all stopped before EdBgm2 starts.
                GameObject.Find("EdBgm2").audio.Play();
                // From here the ending advances on timers; each WaitTime length is how long that
                // message stays before the next step.
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(162);
                mc.show(d.text, d.speeker);
                break;


            case 602:
                // SchoolPanel fades in over 3 s and stays until step 617 fades it out.
                TweenAlpha.Begin(GameObject.Find("SchoolPanel"), 3.0f, 1.0f);
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(163);
                mc.show(d.text, d.speeker);
                break;
            case 603:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(164);
                mc.show(d.text, d.speeker);
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeJog").audio.Play();
                }
                break;
            case 604:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(165);
                mc.show(d.text, d.speeker);

                break;
            case 605:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(166);
                mc.show(d.text, d.speeker);
                break;
            case 606:
                // The shorter steps use 3.33 s, about half of the usual 6.65 s.
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(167);
                mc.show(d.text, d.speeker);
                break;
            case 607:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(168);
                mc.show(d.text, d.speeker);
                break;
            case 608:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(169);
                mc.show(d.text, d.speeker);
                break;
            case 609:
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(170);
                mc.show(d.text, d.speeker);
                break;

            case 610:
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(171);
                mc.show(d.text, d.speeker);
                break;
            case 611:
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(172);
                mc.show(d.text, d.speeker);
                break;
            case 612:
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(173);
                mc.show(d.text, d.speeker);
                break;
            case 613:
                StartCoroutine(WaitTime(3.33f));
                d = MessageData.MasterByID(174);
                mc.show(d.text, d.speeker);
                break;
            case 614:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(175);
                mc.show(d.text, d.speeker);
                break;
            case 615:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(176);
                mc.show(d.text, d.speeker);
                break;
            case 616:
                // Step 616 plays SeKasumi and waits 3 s without a message.
                StartCoroutine(WaitTime(3f));
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeKasumi").audio.Play();
                }
                break;
            case 617:
                StartCoroutine(WaitTime(3.66f));
                TweenAlpha.Begin(GameObject.Find("SchoolPanel"), 3.0f, 0.0f);
                d = MessageData.MasterByID(177);
                mc.show(d.text, d.speeker);
                break;
            case 618:
                StartCoroutine(WaitTime(6.65f));
                d = MessageData.MasterByID(178);
                mc.show(d.text, d.speeker);

                break;

            case 619:
                StartCoroutine(WaitTime(13.3f));
                d = MessageData.MasterByID(179);
                mc.show(d.text, d.speeker);
                break;

            case 620:
                StartCoroutine(WaitTime(3.33f));
                // Fades the message widgets out. Step 627 fades them back in before the last
                // messages.
                TweenAlpha.Begin(GameObject.Find("MessageBG"), 3.33f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("talker01"), 3.33f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("MessageLabel"), 3.33f, 0.0f);

                break;
            case 621:
                StartCoroutine(WaitTime(3.32f));
                break;
            case 622:
                StartCoroutine(WaitTime(13.3f));
                // Steps 622 to 626 each last 13.3 s. Each fades the previous EndingPanel out over
                // 1 s and the next one in over 3 s, and step 627 fades EndingPanel5 out.
                TweenAlpha.Begin(GameObject.Find("EndingPanel"), 1f, 1.0f);
                break;
            case 623:
                StartCoroutine(WaitTime(13.3f));
                TweenAlpha.Begin(GameObject.Find("EndingPanel"), 1f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("EndingPanel2"), 3.0f, 1.0f);
                break;
           case 624:
                StartCoroutine(WaitTime(13.3f));
                TweenAlpha.Begin(GameObject.Find("EndingPanel2"), 1f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("EndingPanel3"), 3.0f, 1.0f);
                break;
            case 625:
                StartCoroutine(WaitTime(13.3f));
                TweenAlpha.Begin(GameObject.Find("EndingPanel3"), 1f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("EndingPanel4"), 3.0f, 1.0f);
                break;
            case 626:
                StartCoroutine(WaitTime(13.3f));
                TweenAlpha.Begin(GameObject.Find("EndingPanel4"), 1f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("EndingPanel5"), 3.0f, 1.0f);
                break;
            case 627:
                TweenAlpha.Begin(GameObject.Find("EndingPanel5"), 1f, 0.0f);
                TweenAlpha.Begin(GameObject.Find("MessageBG"), 0.1f, 1.0f);
                TweenAlpha.Begin(GameObject.Find("talker01"), 0.1f, 1.0f);
                TweenAlpha.Begin(GameObject.Find("MessageLabel"), 0.1f, 1.0f);
                mc.cannottext = true;
                // The message widgets return to full alpha in 0.1 s. Calling onReaded then moves
                // on to messages 342 and 343 at steps 628 and 629.
                onReaded();
                break;
            case 628:
                d = MessageData.MasterByID(342);
                mc.show(d.text, d.speeker);
                break;
            case 629:
                d = MessageData.MasterByID(343);
                mc.show(d.text, d.speeker);
                break;
            case 630:
                mc.cannottext = false;
                userData.data.tutoProgress = 999;
                UserData.Save();
                // The ending is saved as 999 before the splash scene loads. Static fields such as
                // tutoFlg and LevelUpWindowClose keep their values across the load.
                Application.LoadLevel("splash");
                break;

            case 651:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(220);
                mc.show(d.text, d.speeker);
                break;
            case 652:
                d = MessageData.MasterByID(221);
                mc.show(d.text, d.speeker);
                break;
            case 653:
                d = MessageData.MasterByID(222);
                mc.show(d.text, d.speeker);
                break;
            case 654:
                d = MessageData.MasterByID(223);
                mc.show(d.text, d.speeker);
                break;
            case 655:
                // Lv5 is shown from step 655 until step 660 hides it.
                Lv5.SetActive(true);
                d = MessageData.MasterByID(224);
                mc.show(d.text, d.speeker);
                break;
            case 656:
                d = MessageData.MasterByID(225);
                mc.show(d.text, d.speeker);
                break;
            case 657:
                d = MessageData.MasterByID(226);
                mc.show(d.text, d.speeker);
                break;
            case 658:
                mc.cannottext = false;
                if (UserData.instance.data.SEOn)
                {
                    GameObject.Find("SeBedGhost").audio.Play();
                }
                // Step 658 plays SeBedGhost and waits 2 s without a message.
                StartCoroutine(WaitTime(2f));
                break;
            case 659:
                KasumiObj.SetActive(true);
                mc.cannottext = true;
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(227);
                mc.show(d.text, d.speeker);
                break;
            case 660:
                Lv5.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                // Closing pattern of each level story: hide the level prop and the character,
                // restore the HUD, allow room actions, return to 999 and save.
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 661:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(228);
                mc.show(d.text, d.speeker);
                break;
            case 662:
                d = MessageData.MasterByID(229);
                mc.show(d.text, d.speeker);
                break;
            case 663:

                // Level 2's story has only messages 228 and 229 before this closing step.
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();

                break;

            case 671:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(230);
                mc.show(d.text, d.speeker);
                break;
            case 672:
                d = MessageData.MasterByID(231);
                mc.show(d.text, d.speeker);
                break;


            case 673:

                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(232);
                mc.show(d.text, d.speeker);
                break;
            case 674:
                d = MessageData.MasterByID(233);
                mc.show(d.text, d.speeker);
                break;
            case 675:
                // Lv8_35 is used by this level 7 story and again by the level 34 story at step
                // 831.
                Lv8_35.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(234);
                mc.show(d.text, d.speeker);
                break;
            case 676:
                d = MessageData.MasterByID(235);
                mc.show(d.text, d.speeker);
                break;
            case 677:
                d = MessageData.MasterByID(236);
                mc.show(d.text, d.speeker);
                break;
            case 678:
                d = MessageData.MasterByID(237);
                mc.show(d.text, d.speeker);
                break;
            case 679:
               
                Lv8_35.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 681:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(238);
                mc.show(d.text, d.speeker);
                break;
            case 682:
                d = MessageData.MasterByID(239);
                mc.show(d.text, d.speeker);
                break;
            case 683:
                // Lv11 is shown from message 240 until the closing step 686.
                Lv11.SetActive(true);
                d = MessageData.MasterByID(240);
                mc.show(d.text, d.speeker);
                break;
            case 684:
                d = MessageData.MasterByID(241);
                mc.show(d.text, d.speeker);
                break;
            case 685:
                d = MessageData.MasterByID(242);
                mc.show(d.text, d.speeker);
                break;
            case 686:
                Lv11.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 691:
                // Lv13 is shown from the first step of its story.
                Lv13.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(243);
                mc.show(d.text, d.speeker);
                break;
            case 692:
                d = MessageData.MasterByID(244);
                mc.show(d.text, d.speeker);
                break;
            case 693:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(245);
                mc.show(d.text, d.speeker);
                break;
            case 694:
                d = MessageData.MasterByID(246);
                mc.show(d.text, d.speeker);
                break;
            case 695:
                d = MessageData.MasterByID(247);
                mc.show(d.text, d.speeker);
                break;
            case 696:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(248);
                mc.show(d.text, d.speeker);
                break;
            case 697:
                Lv13.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 701:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(249);
                mc.show(d.text, d.speeker);
                break;
            case 702:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(250);
                mc.show(d.text, d.speeker);
                break;
            case 703:
                d = MessageData.MasterByID(251);
                mc.show(d.text, d.speeker);
                break;
            case 704:
                d = MessageData.MasterByID(252);
                mc.show(d.text, d.speeker);
                break;
            case 705:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(253);
                mc.show(d.text, d.speeker);
                break;
            case 706:
                // Lv15 appears partway through its story, with message 254.
                Lv15.SetActive(true);
                d = MessageData.MasterByID(254);
                mc.show(d.text, d.speeker);
                break;
            case 707:
                d = MessageData.MasterByID(255);
                mc.show(d.text, d.speeker);
                break;
            case 708:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(256);
                mc.show(d.text, d.speeker);
                break;
            case 709:
                d = MessageData.MasterByID(257);
                mc.show(d.text, d.speeker);
                break;
            case 710:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(258);
                mc.show(d.text, d.speeker);
                break;
            case 711:
                Lv15.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 721:
                // Lv17 is shown from the first step of its story.
                Lv17.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(259);
                mc.show(d.text, d.speeker);
                break;
            case 722:
                d = MessageData.MasterByID(260);
                mc.show(d.text, d.speeker);
                break;
            case 723:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(261);
                mc.show(d.text, d.speeker);
                break;
            case 724:
                d = MessageData.MasterByID(262);
                mc.show(d.text, d.speeker);
                break;
            case 725:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(263);
                mc.show(d.text, d.speeker);
                break;
            case 726:
                d = MessageData.MasterByID(264);
                mc.show(d.text, d.speeker);
                break;
            case 727:
                Lv17.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 731:
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(265);
                mc.show(d.text, d.speeker);
                break;
            case 732:
                // Lv19 is switched on here, off at 735, on again at 743 and off at 745.
                Lv19.SetActive(true);
                d = MessageData.MasterByID(266);
                mc.show(d.text, d.speeker);
                break;
            case 733:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(267);
                mc.show(d.text, d.speeker);
                break;
            case 734:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(268);
                mc.show(d.text, d.speeker);
                break;
            case 735:
                Lv19.SetActive(false);
                d = MessageData.MasterByID(269);
                mc.show(d.text, d.speeker);
                break;
            case 736:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(270);
                mc.show(d.text, d.speeker);
                break;
            case 737:
                d = MessageData.MasterByID(271);
                mc.show(d.text, d.speeker);
                break;
            case 738:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(272);
                mc.show(d.text, d.speeker);
                break;
            case 739:
                d = MessageData.MasterByID(273);
                mc.show(d.text, d.speeker);
                break;
            case 740:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(274);
                mc.show(d.text, d.speeker);
                break;
            case 741:
                d = MessageData.MasterByID(275);
                mc.show(d.text, d.speeker);
                break;
            case 742:
                d = MessageData.MasterByID(276);
                mc.show(d.text, d.speeker);
                break;
            case 743:
                Lv19.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(277);
                mc.show(d.text, d.speeker);
                break;
            case 744:
                d = MessageData.MasterByID(278);
                mc.show(d.text, d.speeker);
                break;
            case 745:
                Lv19.SetActive(false);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(279);
                mc.show(d.text, d.speeker);
                break;
            case 746:
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            // Step 751 does not activate KasumiObj; step 752 does.
            case 751:
                BaseIF.SetActive(false);
                d = MessageData.MasterByID(280);
                mc.show(d.text, d.speeker);
                break;
            case 752:
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(281);
                mc.show(d.text, d.speeker);
                break;
            case 753:
                Lv21.SetActive(true);
                d = MessageData.MasterByID(282);
                mc.show(d.text, d.speeker);
                break;
            case 754:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, .5f);
                d = MessageData.MasterByID(283);
                mc.show(d.text, d.speeker);
                break;
            case 755:
                d = MessageData.MasterByID(284);
                mc.show(d.text, d.speeker);
                break;
            case 756:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(285);
                mc.show(d.text, d.speeker);
                break;
            case 757:
                // KasumiObj is hidden here for message 286. Step 758 then closes the story without
                // changing it.
                KasumiObj.SetActive(false);
                d = MessageData.MasterByID(286);
                mc.show(d.text, d.speeker);
                break;
            case 758:
                Lv21.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 761:
                Lv23.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(287);
                mc.show(d.text, d.speeker);
                break;
            case 762:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(288);
                mc.show(d.text, d.speeker);
                break;
            case 763:
                d = MessageData.MasterByID(289);
                mc.show(d.text, d.speeker);
                break;
            case 764:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
                d = MessageData.MasterByID(290);
                mc.show(d.text, d.speeker);
                break;
            case 765:
                d = MessageData.MasterByID(291);
                mc.show(d.text, d.speeker);
                break;
            case 766:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
                d = MessageData.MasterByID(292);
                mc.show(d.text, d.speeker);
                break;
            case 767:
                d = MessageData.MasterByID(293);
                mc.show(d.text, d.speeker);
                break;
            case 768:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0, 0);
                d = MessageData.MasterByID(294);
                mc.show(d.text, d.speeker);
                break;
            case 769:
                Lv23.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 771:
                // Lv25 is shown from the first step and hidden at 776.
                Lv25.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                d = MessageData.MasterByID(295);
                mc.show(d.text, d.speeker);
                break;
            case 772:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,0);
                d = MessageData.MasterByID(296);
                mc.show(d.text, d.speeker);
                break;
            case 773:
                d = MessageData.MasterByID(297);
                mc.show(d.text, d.speeker);
                break;
            case 774:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,.5f);
                d = MessageData.MasterByID(298);
                mc.show(d.text, d.speeker);
                break;
            case 775:
                d = MessageData.MasterByID(299);
                mc.show(d.text, d.speeker);
                break;
            case 776:
                Lv25.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 781:
                Lv27.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                d = MessageData.MasterByID(300);
                mc.show(d.text,d.speeker);
                break;
            case 782:
                d = MessageData.MasterByID(301);
                mc.show(d.text,d.speeker);
                break;
            case 783:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,0);
                d = MessageData.MasterByID(302);
                mc.show(d.text,d.speeker);
                break;
            case 784:
                d = MessageData.MasterByID(303);
                mc.show(d.text,d.speeker);
                break;
            case 785:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                d = MessageData.MasterByID(304);
                mc.show(d.text,d.speeker);
                break;
            case 786:
                d = MessageData.MasterByID(305);
                mc.show(d.text,d.speeker);
                break;
            case 787:
                d = MessageData.MasterByID(306);
                mc.show(d.text,d.speeker);
                break;
            case 788:
                d = MessageData.MasterByID(307);
                mc.show(d.text,d.speeker);
                break;
            case 789:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,.5f);
                d = MessageData.MasterByID(308);
                mc.show(d.text,d.speeker);
                break;
            case 790:
                d = MessageData.MasterByID(309);
                mc.show(d.text,d.speeker);
                break;
            case 791:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,.5f);
                d = MessageData.MasterByID(310);
                mc.show(d.text,d.speeker);
                break;
            case 792:
                d = MessageData.MasterByID(311);
                mc.show(d.text,d.speeker);
                break;
            case 793:
                d = MessageData.MasterByID(312);
                mc.show(d.text,d.speeker);
                break;
            case 794:
                // Step 794 hides the prop and the character and pauses 2 s. Step 795 brings the
                // character back for one more message.
                Lv27.SetActive(false);
                KasumiObj.SetActive(false);
                mc.cannottext = false;
                StartCoroutine(WaitTime(2f));
                break;
            case 795:
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                mc.cannottext = true;
                d = MessageData.MasterByID(313);
                mc.show(d.text,d.speeker);
                break;
            case 796:
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 801:
                // Lv30 is shown from the first step and hidden at 808.
                Lv30.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,.5f);
                d = MessageData.MasterByID(314);
                mc.show(d.text,d.speeker);
                break;
            case 802:
                d = MessageData.MasterByID(315);
                mc.show(d.text,d.speeker);
                break;
            case 803:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                d = MessageData.MasterByID(316);
                mc.show(d.text,d.speeker);
                break;
            case 804:
                d = MessageData.MasterByID(317);
                mc.show(d.text,d.speeker);
                break;
            case 805:
                d = MessageData.MasterByID(318);
                mc.show(d.text,d.speeker);
                break;
            case 806:
                d = MessageData.MasterByID(319);
                mc.show(d.text,d.speeker);
                break;
            case 807:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,.5f);
                d = MessageData.MasterByID(320);
                mc.show(d.text,d.speeker);
                break;
            case 808:
                Lv30.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 811:
                // Lv32 is shown here. Step 820 hides KasumiObj for the last message, and 821 hides
                // Lv32.
                Lv32.SetActive(true);
                BaseIF.SetActive(false);
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,.5f);
                d = MessageData.MasterByID(321);
                mc.show(d.text,d.speeker);
                break;
            case 812:
                d = MessageData.MasterByID(322);
                mc.show(d.text,d.speeker);
                break;
            case 813:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,0);
                d = MessageData.MasterByID(323);
                mc.show(d.text,d.speeker);
                break;
            case 814:
                d = MessageData.MasterByID(324);
                mc.show(d.text,d.speeker);
                break;
            case 815:
                d = MessageData.MasterByID(325);
                mc.show(d.text,d.speeker);
                break;
            case 816:
                d = MessageData.MasterByID(326);
                mc.show(d.text,d.speeker);
                break;
            case 817:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,.5f);
                d = MessageData.MasterByID(327);
                mc.show(d.text,d.speeker);
                break;
            case 818:
                d = MessageData.MasterByID(328);
                mc.show(d.text,d.speeker);
                break;
            case 819:
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(.5f,0);
                d = MessageData.MasterByID(329);
                mc.show(d.text,d.speeker);
                break;
            case 820:
                KasumiObj.SetActive(false);
                d = MessageData.MasterByID(330);
                mc.show(d.text,d.speeker);
                break;
            case 821:
                Lv32.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;
            case 831:
                // Step 831 shows message 331 without activating KasumiObj; step 832 activates it.
                Lv8_35.SetActive(true);
                BaseIF.SetActive(false);
                d = MessageData.MasterByID(331);
                mc.show(d.text,d.speeker);
                break;
            case 832:
                KasumiObj.SetActive(true);
                KasumiFace.renderer.material.mainTextureOffset = new Vector2(0,.5f);
                d = MessageData.MasterByID(332);
                mc.show(d.text,d.speeker);
                break;
            case 833:
                d = MessageData.MasterByID(333);
                mc.show(d.text,d.speeker);
                break;
            case 834:
                d = MessageData.MasterByID(334);
                mc.show(d.text,d.speeker);
                break;
            case 835:
                d = MessageData.MasterByID(335);
                mc.show(d.text,d.speeker);
                break;
            case 836:
                Lv8_35.SetActive(false);
                KasumiObj.SetActive(false);
                messageArea.SetActive(false);
                BaseIF.SetActive(true);
                // The last level story also brings back LevelMeter and BuyButton.
                LevelMeter.SetActive(true);
                BuyButton.SetActive(true);
                Main.roomActionFlg = true;
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;

            case 851://TUTO##########################*
                // Ofuda follow-up, entered from Update; step 852 ends it.
                BlackBgPanelOff = true;
                messageArea.SetActive(true);
                d = MessageData.MasterByID(212);
                mc.show(d.text, d.speeker);
                break;
            case 852:
                messageArea.SetActive(false);
                // Step 852 hides the message area, returns to normal play and saves.
                userData.data.tutoProgress = 999;
                UserData.Save();
                break;


            // At 999 there is nothing to run; Update does not call this method in that state
            // except after a level-up window closes.
            case 999:
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Per-frame HUD for normal play: the new-ghost marker, camera pitch, the ghost counter or
    /// countdown, and the ad object.
    /// </summary>
    void ghostDisplayProcess()
    {

        // The marker follows Main.inRoomNewest every frame, so it goes off as soon as
        // exorcismAction clears that flag.
        if (Main.inRoomNewest)
        {
            newGhostObject.SetActive(true);
        }
        else
        {
            newGhostObject.SetActive(false);
        }
        

        // Pitch grows by 5 degrees per unit of the player's height above floorY. For example, y
        // -2.222 gives (-2.222 + 3.6) * 5, about 6.9 degrees, tilting the view down.
        float rot = ((floorY - con.transform.position.y) * -1) * 5f;
        // Sets the whole local rotation, so any local yaw or roll on the main camera is replaced
        // by zero every frame.
        Camera.main.transform.localRotation = Quaternion.Euler(rot, 0, 0);

        if (userData.data.inRoomGhostCount > 0)
        {
            AdsInter.SetActive(false);
            // With ghosts present the label reads count/maximum, such as 2/5, and the ad object is
            // hidden.
            ghostCountLabel.text = userData.data.inRoomGhostCount + "/" + userData.getMaxGhost();
            RightBGRed.SetActive(true);
            RightBG.SetActive(false);
        }
        else
        {
            RightBGRed.SetActive(false);
            RightBG.SetActive(true);
            // Empty room: the label shows what is left on the TickSec clock until the next ghost.
            // At 0 or below the label keeps its last text.
            long time = userData.data.nextGhostCommingTime - TimeHelper.TickSec();
            if (time > 0)
            {
                // The countdown is printed as a whole number of TickSec units, with no formatting.
                ghostCountLabel.text = time.ToString();
                if (Main.AdsFlg)
                {
                    // Shown only when the app info has dispad 1. The activeSelf checks avoid
                    // setting the state again every frame.
                    if (!AdsInter.activeSelf && Main.AppInfo.dispad == 1)
                    {
                        AdsInter.SetActive(true);
                    }
                }
                else
                {
                    if (AdsInter.activeSelf)
                    {
                        AdsInter.SetActive(false);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Per-frame player movement and target lock. A press works like a virtual stick: the offset
    /// from the first touch point sets speed and turning, so a finger held still away from its
    /// start point keeps moving. Called from Update in normal play and from tutorial steps 51 and
    /// 203.
    /// </summary>
    void mainController()
    {

        if (holdObj != null)
        {
            // Set active again every frame while locked; only unHold hides it.
            lockOff.SetActive(true);
            // Turns toward the locked ghost only when it is more than 1.5 units away; closer than
            // that the facing is left as it is. Only yaw is kept, so the player does not tilt.
            if (Vector3.Distance(con.transform.position, holdObj.transform.position) > 1.5)
            {
                Vector3 targetAngles = Quaternion.LookRotation(holdObj.transform.position - con.transform.position).eulerAngles;
                targetAngles.x = 0;
                targetAngles.z = 0;
                // Slerp with t = deltaTime * 10 is about 0.33 at 30 fps. Each frame covers a third
                // of the remaining angle, so the turn eases in over a few frames.
                con.transform.rotation = Quaternion.Slerp(con.transform.rotation, Quaternion.Euler(targetAngles), Time.deltaTime * 10);
            }

            // Projects the ghost from the main camera into this object's camera space to put the
            // lock icon over it. z is set to 0 to keep the icon on the UI plane.
            Vector3 temppos = Camera.main.WorldToViewportPoint(holdObj.transform.position);
            // camera is the Camera on this object. The viewport point taken from the main camera
            // is mapped into this camera's world space.
            temppos = camera.ViewportToWorldPoint(temppos);
            lockIcon.transform.position = new Vector3(temppos.x, temppos.y, 0);
        }

        if (touching)
        {
            if (startTouch)
            {
                // nowPos is currentTouchPos as last written by OnPress or OnDrag.
                nowPos = currentTouchPos;

                // Offset in screen pixels from where the press started.
                Vector2 vec = nowPos - startPos;


                if (moveMode == MOVE_MODE_UPDOWN)
                {
                    // Up-down mode. The vertical offset moves along the player's up axis and the
                    // horizontal offset turns. There is also a constant forward push of 100 * 0.02
                    // = 2 units per second.
                    con.Move(con.transform.up * vec.y * Time.deltaTime * 0.02f);
                    con.Move(con.transform.forward * 100 * Time.deltaTime * 0.02f);
                    // Up-down mode turns at half the forward-back rate: 100 px sideways gives 10
                    // degrees per second at any frame rate.
                    con.transform.Rotate(new Vector3(0, vec.x * Time.deltaTime * 0.1f, 0));


                }
                else if (moveMode == MOVE_MODE_FORWARD_BACK)
                {
                    // Forward-back mode. For example, 100 px up at 30 fps (deltaTime about 0.033)
                    // moves 100 * 0.033 * 0.02 = 0.067 units a frame, about 2 units per second.
                    // 100 px sideways turns 20 degrees per second.
                    con.Move(con.transform.forward * vec.y * Time.deltaTime * 0.02f);
                    con.transform.Rotate(new Vector3(0, vec.x * Time.deltaTime * 0.2f, 0));
                }


                // With a locked ghost the offset also strafes and moves forward at half the rate.
                // This adds to the mode above and applies even in mode -1.
                if (holdObj != null)
                {

                    con.Move(con.transform.right * vec.x * Time.deltaTime * 0.01f);
                    con.Move(con.transform.forward * vec.y * Time.deltaTime * 0.01f);
                }

                // Adds up over the whole press. Once past 0.2 s, any frame with the finger back
                // within 10 px of the start can switch the mode.
                pressingTime += Time.deltaTime;
                // A press held over 0.2 s within 10 px (sum of both axes) switches to up-down mode
                // and swaps movePlus for moveArrow. During step 51 this is the only way to move,
                // because that step starts each press in mode -1.
                if (pressingTime > 0.2f && Mathf.Abs(vec.x) + Mathf.Abs(vec.y) < 10)
                {
                    // After the switch the mode is up-down, so this only runs once per press. In
                    // step 51 it runs again on each such frame and sets the same state.
                    if (moveMode == MOVE_MODE_FORWARD_BACK || userData.data.tutoProgress == 51)
                    {
                        moveMode = MOVE_MODE_UPDOWN;
                        movePlus.SetActive(false);
                        moveArrow.SetActive(true);
                    }
                }

                // Shows the plus guide once the finger has moved more than 3 px in forward-back
                // mode; it stays hidden during step 51.
                if (Mathf.Abs(vec.x) + Mathf.Abs(vec.y) > 3 && moveMode == MOVE_MODE_FORWARD_BACK && userData.data.tutoProgress != 51)
                {
                    movePlus.SetActive(true);
                    moveArrow.SetActive(false);
                }

            }
            else
            {

                // First frame of a press: record the start point and place movePlus there. The
                // position is converted from the UI camera's screen space into this object's local
                // space.
                startTouch = true;
                // currentTouchPos was written by OnPress for this same press.
                startPos = currentTouchPos;

                if (userData.data.tutoProgress != 51)
                {
                    movePlus.SetActive(true);
                }
                moveArrow.SetActive(false);

                // Converts the screen point with the camera NGUI reports for the current touch,
                // then into this object's local space, so that movePlus sits under the finger.
                Vector3 touchPos = UICamera.currentCamera.ScreenToWorldPoint(startPos);
                Vector3 localPos = base.transform.InverseTransformPoint(touchPos);

                movePlus.transform.localPosition = localPos;

                

                // Each press starts in forward-back mode. Step 51 uses -1, which matches no
                // movement branch.
                moveMode = MOVE_MODE_FORWARD_BACK;
                if (userData.data.tutoProgress == 51)
                {
                    moveMode = -1;
                }
                pressingTime = 0;
            }

        }
        else
        {
            // Releasing resets the mode, the hold timer and the start flag, so the next press
            // starts fresh.
            pressingTime = 0;
            // -1 matches no movement branch, so nothing moves until the next press sets a mode.
            moveMode = -1;
            startTouch = false;
        }
    }


    /// <summary>
    /// Turns a tapped mayoke item or namakubi effect into collectible fires and removes the item.
    /// The namakubi effect gives 2 fires; a Mayoke gives goodsId + 1, so goodsId 0 gives one.
    /// </summary>
    public void onMayokeTrigger(GameObject tappedObj)
    {
        // goodsId is reused as the number of fires to spawn.
        int goodsId = 0;
        if (tappedObj.tag == "namakubi_effect")
        {
            goodsId = 2;
        }
        else
        {
            Mayoke mayoke = tappedObj.GetComponent<Mayoke>();
            // For example, a Mayoke with goodsId 3 gives 4 fires.
            goodsId = mayoke.goodsId + 1;
            Debug.Log("goodsId:" + mayoke.goodsId);
        }

        GameObject firePrefab = (GameObject)Resources.Load("Fire");
        if (userData.data.SEOn)
        {
            // An object named SeMayokeGot must exist whenever SEOn is true.
            GameObject.Find("SeMayokeGot").audio.Play();
        }
        for (int i = 0; i < goodsId; i++)
        {
            GameObject fireObj = (GameObject)Instantiate(firePrefab);
            Fire fire = fireObj.GetComponent<Fire>();
            // These subscriptions let each Fire call onFirePress and needClean on this object.
            fire.fireOnPress += new Fire.OnPressDelegate(onFirePress);
            fire.needClean += new Fire.needCleanDelegate(needClean);
            // Int Random.Range excludes the upper bound: fireX -300..299, fireY -200..199. Unlike
            // exorcism fires, these are not placed on a grid and may overlap.
            fire.fireX = UnityEngine.Random.Range(-300, 300);
            fire.fireY = UnityEngine.Random.Range(-200, 200);
        }
        // The tapped item is destroyed after its fires are spawned.
        Destroy(tappedObj);
    }

    void holdCamera(GameObject ghostObj)
    {
        Debug.Log("**************** HOLD *************************");
        
        // Replaces any previous lock; mainController positions lockIcon from the next frame.
        holdObj = ghostObj;
        lockIcon.SetActive(true);
    }

    public void unHold()
    {
        // Also called by exorcismAction after every exorcism.
        holdObj = null;
        lockIcon.SetActive(false);
        lockOff.SetActive(false);
    }

    /// <summary>
    /// Completes an exorcism. It plays the exo_comp effect and the ghost's voice, spawns fires on a
    /// grid, restarts the ghost timer, records the kill and any debut, clears the lock and any
    /// hamaya effects on this ghost, and saves. OnClick calls it when a tap brings the ghost's life
    /// to exactly 0.
    /// </summary>
    void exorcismAction(GameObject ghostObj)
    {
        Debug.Log("Ghost ID ****>> " + ghostObj.GetComponent<Ghost>().ghostId);
        GameObject exorcismPrefab = (GameObject)Resources.Load("exo_comp");
        // Placed 30% of the way from the player to the ghost, like the tap smoke, with its forward
        // axis pointing straight up.
        GameObject exorcismObj = (GameObject)Instantiate(exorcismPrefab, Vector3.Lerp(con.transform.position, ghostObj.transform.position, 0.3f), Quaternion.LookRotation(Vector3.up));

        // The voice table is indexed by ghostId - 1, so it covers ghost IDs 1 to 35. Only the
        // first name of each entry is read, and the clip is loaded from Resources under Sound/.
        String voiceFile = "Sound/" + exorcismGhostVoice[(ghostObj.GetComponent<Ghost>().ghostId - 1)][0];
        // The voice clip is loaded from Resources on every exorcism.
        AudioClip exorcismVoice = Resources.Load(voiceFile, typeof(AudioClip)) as AudioClip;
        if (userData.data.SEOn)
        {
            AudioSource.PlayClipAtPoint(exorcismVoice, con.transform.position);

        }

        // The Fire prefab is loaded once and reused for every fire of this exorcism.
        GameObject firePrefab = (GameObject)Resources.Load("Fire");

        // Occupancy grid for fire slots from one exorcism; a cell set to 1 is taken. Each cell is
        // 10 units of fire offset. The x range 0–59 and y range 0–39 cover fireX -300..290 and
        // fireY -200..190.
        int[,] fireBlockCheck = new int[60, 48];
        // One step direction for the whole ghost: -1, 0 or 1, since the upper bound of the int
        // Random.Range is excluded. It is added to both x and y, so a taken cell is retried along
        // a diagonal. With 0 every retry stays on the same cell.
        int mod = UnityEngine.Random.Range(-1, 2);

        // fireGetCount goes up by ten per exorcism, whatever fireNum is, and down by one in
        // onFirePress. Tutorial step 119 waits for it to reach zero.
        fireGetCount += 10;

        Ghost ghost = ghostObj.GetComponent<Ghost>();
        // The fire count comes from the GhostData record for this ID, not from the Ghost
        // component.
        GhostData ghostData = GhostData.MasterByID(ghost.ghostId);


        //fire
        int fireNum = ghostData.heart / 10 * Main.fireNumFactor * (userData.data.doubleOfuda ? 2:1);


        // fireNum uses integer division. Heart 25 with Main.fireNumFactor 2 gives 25/10 = 2, times
        // 2 = 4 fires, or 8 with doubleOfuda. Heart below 10 gives no fires.
        for (int i = 0; i < fireNum; i++)
        {
            GameObject fireObj = (GameObject)Instantiate(firePrefab);
            Fire fire = fireObj.GetComponent<Fire>();
            fire.fireOnPress += new Fire.OnPressDelegate(onFirePress);
            fire.needClean += new Fire.needCleanDelegate(needClean);
            // Each fire records the ID of the ghost it came from.
            fire.srcGhostId = ghost.ghostId;

            int x = UnityEngine.Random.Range(0, 60);
            int y = UnityEngine.Random.Range(0, 40);
            
            // Up to ten attempts to find a free cell. If all ten hit taken cells, the fire still
            // uses the last tried cell and shares it with an earlier fire.
            for(int tryCount = 0; tryCount < 10; tryCount++){
                if(fireBlockCheck[x,y] == 1){
                    // The clamp keeps the indices inside the 60 by 48 array, so at a border the
                    // walk stops moving on that axis.
                    x = Mathf.Clamp(x + mod, 0, 59);
                    y = Mathf.Clamp(y + mod, 0, 47);
                } else {
                    // Marks the cell as taken, so later fires of this exorcism step away from it.
                    fireBlockCheck[x,y] = 1;
                    break;
                }
            }
            
            // Cell to offset: for example x 5, y 3 gives fireX -250, fireY -170.
            fire.fireX = x*10 - 300;
            fire.fireY = y*10 - 200;
            
            
            if (fire.fireX < -300){
                fire.fireX += UnityEngine.Random.Range(100, 200);
            }
            if (fire.fireX > 300){
                fire.fireX -= UnityEngine.Random.Range(100, 200);
            }
            
            if (fire.fireY < -240){
                fire.fireY += UnityEngine.Random.Range(80, 150);
            }
            // y can reach 40 to 47 only through the walk with mod 1. For example, y 46 gives 260,
            // which is above 240, so 80 to 149 is taken off and the fire lands between 111 and
            // 180.
            if (fire.fireY > 240){
                fire.fireY -= UnityEngine.Random.Range(80, 150);
            }
            
        }

        // Each exorcism restarts the countdown to the next ghost from now.
        userData.data.nextGhostCommingTime = TimeHelper.TickSec() + Main.ghostCommingInterval;
        // One ghost fewer in the room; when this reaches 0, ghostDisplayProcess switches to the
        // countdown.
        userData.data.inRoomGhostCount--;

        // Lets ghostDisplayProcess show the interstitial ad object while the room is empty.
        Main.AdsFlg = true;

        unHold();
        // ghostCount is indexed by ghostId - 1, like the voice table.
        userData.data.ghostCount[ghost.ghostId-1]++;
        if (ghostObj.GetComponent<Ghost>().newGhost)
        {
            // Only a ghost flagged newGhost clears the marker, records a debut and opens the info
            // window.
            Main.inRoomNewest = false;

            // Adds the ghost to debutGhostIds only once; the loop is a duplicate check.
            Boolean debutGhostIdsNeedAdd =true;
            foreach(int debutId in userData.data.debutGhostIds){
                 if(debutId == ghostObj.GetComponent<Ghost>().ghostId){
                    debutGhostIdsNeedAdd =false;
                 }
                 
            }
            if(debutGhostIdsNeedAdd){
                userData.data.debutGhostIds.Add(ghostObj.GetComponent<Ghost>().ghostId);

            }
            // Saved before the info window coroutine starts, so the debut record is stored first.
            UserData.Save();
            // The coroutine builds the window and switches room actions off.
            StartCoroutine(showNewGhostInfo(ghostObj.GetComponent<Ghost>().ghostId));
        }

        // If the exorcised ghost was the hamaya target, the hamaya effects under hamayaObject are
        // removed.
        if (hamayaTarget != null && hamayaTarget == ghostObj)
        {
            int childCount = hamayaObject.transform.childCount;
            // Destroy takes effect at the end of the frame, so GetChild(i) stays valid while the
            // loop runs over the original childCount.
            for (int i = 0; i < childCount; i++)
            {
                Transform hamayaEffect = hamayaObject.transform.GetChild(i);
                Destroy(hamayaEffect.gameObject);
            }

        }

        // Main.hamayaUse is cleared after every exorcism, whether or not this ghost was the hamaya
        // target.
        Main.hamayaUse = false;
        // Saved again after the count, timer and hamaya changes, so exorcising a new ghost saves
        // twice.
        UserData.Save();
    }

    /// <summary>
    /// Opens the new-ghost window, fills it from GhostData and slides it in. Room actions are
    /// switched off here. Tutorial step 105 waits for the object named newGhostInfo to be gone.
    /// </summary>
    IEnumerator showNewGhostInfo(int ghostId)
    {
        Main.roomActionFlg = false;
        Debug.Log("############### show new GhostInfo:ghostId="+ghostId);
        Debug.Log("ROAD new Ghost Info Window");
        GameObject newGhostInfoPrefab = (GameObject)Resources.Load("Window/newGhostWin/newGhostInfo");
        GameObject newGhostInfo = (GameObject)Instantiate(newGhostInfoPrefab);
        // The labels are found by name after Instantiate, so the window's objects must be active.
        UILabel ghostName = GameObject.Find("ghostInfoGhostName").GetComponent<UILabel>();
        UILabel ghostDesc = GameObject.Find("ghostInfoDesc").GetComponent<UILabel>();
        UITexture ghostTex = GameObject.Find("ghostInfoGhostTex").GetComponent<UITexture>();

        GhostData ghostData = GhostData.MasterByID(ghostId);

        ghostName.text = ghostData.name;
        ghostDesc.text = ghostData.desc;
        // The texture path is built from ghostData.dictPrefab under Window/newGhostWin/.
        Texture tex = (Texture)Resources.Load("Window/newGhostWin/"+ghostData.dictPrefab);
        ghostTex.mainTexture = tex;

        // Parented under this object, so the localPosition below is measured in this UI's space.
        newGhostInfo.transform.parent = gameObject.transform;
        // Starts 1500 to the right and slides to local x 0 over 2 seconds.
        newGhostInfo.transform.localPosition = new Vector3(1500, 0, 0);
        newGhostInfo.name = "newGhostInfo";
        iTween.MoveTo(newGhostInfo, iTween.Hash("x", 0, "time", 2, "islocal", true));
        // All setup runs before the first yield, so it completes in the frame the coroutine
        // starts.
        yield return null;
    }

    /// <summary>
    /// Called by each Fire when pressed, and directly by tutorial step 119. scoreCounted credits
    /// the 10 fire once per Fire, but fireGetCount drops on every call.
    /// </summary>
    public void onFirePress(Fire sender)
    {
        // fireGetCount is read only by tutorial step 119.
        fireGetCount--;

        Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");

        if(!sender.scoreCounted){
            // For example, an exorcism that spawns 4 fires adds 40 once all of them are pressed.
            userData.data.fire += 10;
        }

        // Set after the check, so a second press on the same Fire adds nothing.
        sender.scoreCounted = true;
        // Saves on every press, then refreshes LevelUpSign.
        UserData.Save();
        checkLevelUp();
    }

    /// <summary>
    /// Called by Fire instances. Removes only fires whose score has been credited and leaves
    /// uncollected ones in place.
    /// </summary>
    public void needClean()
    {
        Debug.Log("$$$$$$$$$$$$$$ NEED needClean $$$$$$$$$$$$$$$$$");
        // Scans every object tagged fire in the scene, not only the Fire that called.
        GameObject[] fires = GameObject.FindGameObjectsWithTag("fire");
        for (int i = 0; i < fires.Length; i++)
        {
            Fire fire = fires[i].GetComponent<Fire>();
            if (fire.scoreCounted)
            {
                // Destroy takes effect at the end of the frame, so the array stays usable for the
                // rest of the loop.
                Destroy(fires[i]);
            }
        }
    }

    /// <summary>
    /// Shows LevelUpSign when the fire total covers the cost of the next level; an exact total is
    /// enough. At level 35 it returns before touching the sign, which ShowlevelUpWindow has already
    /// hidden.
    /// </summary>
    void checkLevelUp()
    {
        if (userData.data.level == 35)
        {
            return;
        }
        // For example, at level 10 it looks up needLevelUpPoint(11).
        int needLevelUpPoint =  userData.needLevelUpPoint(userData.data.level+1);
        if (needLevelUpPoint <= userData.data.fire)
        {
            LevelUpSign.SetActive(true);
        }
        else
        {
            LevelUpSign.SetActive(false);
        }

    }


    /// <summary>
    /// Applies one level-up: raises the level, pays the fire cost, saves, opens the LevelUp window
    /// and trims its reward slots for the new level. The cost is not checked here; checkLevelUp
    /// only decides when LevelUpSign is shown.
    /// </summary>
    public void ShowlevelUpWindow()
    {
        LevelUpSign.SetActive(false);
        // In this class Main.roomActionFlg is set true again by the default branch of
        // tutorialProcess and by the closing steps of the stories.
        Main.roomActionFlg = false;
        // Level is raised before the cost lookup. needLevelUpPoint(level) after the increment is
        // the same value checkLevelUp compared with needLevelUpPoint(level + 1). At level 4, for
        // example, both use needLevelUpPoint(5).
        userData.data.level++;

		if (UserData.instance.data.SEOn)
        {
            // An object named SeLevelUp must exist whenever SEOn is true.
            GameObject.Find("SeLevelUp").audio.Play();
        }

		int levelPoint = userData.needLevelUpPoint(userData.data.level);
		userData.data.fire -= levelPoint;
		// Main.firePoint is given the remaining total after payment.
		Main.firePoint = userData.data.fire;
		// Moves the next ghost arrival 60 earlier on the TickSec clock.
		userData.data.nextGhostCommingTime -= 60;

        
        // The level becomes 1 only from 0. Reaching it empties the room of ghosts and sets the
        // count to 0.
        if (userData.data.level == 1)
        {
            userData.data.inRoomGhostCount = 0;
            GameObject[] ghosts = GameObject.FindGameObjectsWithTag("ghost");
            foreach (GameObject ghost in ghosts)
            {
                Destroy(ghost);
            }
        }

        // Saved before the window opens, so the new level and fire total are stored even if the
        // window fails to load.
        UserData.Save();
        // The window is instantiated before the GameObject.Find calls below, because Find only
        // returns active objects already in the scene.
        GameObject levelUpPrefab = (GameObject)Resources.Load("Window/LevelUp");
        // Instantiated at the scene root.
        GameObject.Instantiate(levelUpPrefab);

        // Hides the unused reward slots of the LevelUp window. Slot 01 is never hidden here. The
        // groups leave 02, 03, 04 or 05 as a second slot, and levels 1-type and 35 leave none.
        // Every level from 1 to 35 appears in a case. Each name is looked up once per call, since
        // a deactivated object can no longer be found by GameObject.Find.
        switch (userData.data.level)
        {
            case 1:
            case 4:
            case 5:
            case 7:
            case 10:
            case 12:
            case 14:
            case 19:
            case 20:
            case 22:
            case 23:
            case 25:
            case 26:
            case 28:
            case 29:
            case 31:
            case 32:
            case 34:
                GameObject.Find("icon02").SetActive(false);
                GameObject.Find("Label02").SetActive(false);
                GameObject.Find("icon03").SetActive(false);
                GameObject.Find("Label03").SetActive(false);
                GameObject.Find("icon04").SetActive(false);
                GameObject.Find("Label04").SetActive(false);
                GameObject.Find("icon05").SetActive(false);
                GameObject.Find("Label05").SetActive(false);
                break;
            case 2:
            case 6:
            case 11:
            case 17:
            case 24:
            case 30:
                GameObject.Find("icon03").SetActive(false);
                GameObject.Find("Label03").SetActive(false);
                GameObject.Find("icon04").SetActive(false);
                GameObject.Find("Label04").SetActive(false);
                GameObject.Find("icon05").SetActive(false);
                GameObject.Find("Label05").SetActive(false);
                break;
            case 3:
            case 9:
            case 15:
            case 21:
            case 27:
            case 33:
                GameObject.Find("icon02").SetActive(false);
                GameObject.Find("Label02").SetActive(false);
                GameObject.Find("icon04").SetActive(false);
                GameObject.Find("Label04").SetActive(false);
                GameObject.Find("icon05").SetActive(false);
                GameObject.Find("Label05").SetActive(false);
                break;
            case 8:
            case 13:
            case 16:
                GameObject.Find("icon02").SetActive(false);
                GameObject.Find("Label02").SetActive(false);
                GameObject.Find("icon03").SetActive(false);
                GameObject.Find("Label03").SetActive(false);
                GameObject.Find("icon05").SetActive(false);
                GameObject.Find("Label05").SetActive(false);
                break;
            case 18:
                GameObject.Find("icon02").SetActive(false);
                GameObject.Find("Label02").SetActive(false);
                GameObject.Find("icon03").SetActive(false);
                GameObject.Find("Label03").SetActive(false);
                GameObject.Find("icon04").SetActive(false);
                GameObject.Find("Label04").SetActive(false);
                break;
			// At level 35 the room is also emptied of ghosts, mayoke items and fires.
			case 35:
                GameObject.Find("icon02").SetActive(false);
                GameObject.Find("Label02").SetActive(false);
                GameObject.Find("icon03").SetActive(false);
                GameObject.Find("Label03").SetActive(false);
                GameObject.Find("icon04").SetActive(false);
                GameObject.Find("Label04").SetActive(false);
                GameObject.Find("icon05").SetActive(false);
                GameObject.Find("Label05").SetActive(false);
				GameObject[] ghosts = GameObject.FindGameObjectsWithTag("ghost");
		        foreach (GameObject ghost in ghosts)
		        {
		            Destroy(ghost);
		        }
		        GameObject[] mayokes = GameObject.FindGameObjectsWithTag("mayoke");
		        foreach (GameObject mayoke in mayokes)
		        {
		            Destroy(mayoke);
		        }
		        GameObject[] fires = GameObject.FindGameObjectsWithTag("fire");
		        foreach (GameObject fire in fires)
		        {
		            Destroy(fire);
		        }
				break;
            // A level outside 1 to 35 hides no slots.
            default:
                break;
        }

        // Re-evaluates the sign with the new level and the remaining fire, so enough fire for a
        // further level shows it again at once.
        checkLevelUp();
    }

    public void showItemUseWindow(){
        // Opens the ItemUse window from Resources and switches room actions off.
        GameObject itemUsePrefab = (GameObject)Resources.Load("Window/ItemUse");
        GameObject.Instantiate(itemUsePrefab);
        Main.roomActionFlg = false;
    }
    
    void playerPosPreset(){
        // Applies the preset at playerPresetNum to con's position and rotation.
        con.transform.position = playerInitPos[playerPresetNum];
        con.transform.rotation = Quaternion.Euler(playerInitRot[playerPresetNum]);
    }
    
    /// <summary>
    /// Cycles through the five presets, with 4 wrapping to 0. playerInitPos and playerInitRot must
    /// keep the same length.
    /// </summary>
    public void playerPosChange(){
        playerPresetNum++;
        if(playerPresetNum > 4){
            playerPresetNum = 0;
        }
        // For example, from preset 4 the index wraps to 0, the position used at start.
        playerPosPreset();
    }

    /// <summary>
    /// Advances the sequence by one step and lets tutorialProcess run it on the next frame. Used by
    /// MessageController, WaitTime and steps that skip a message.
    /// </summary>
    void onReaded()
    {
        // For example, after the message of step 7 is read, tutoProgress becomes 8 and the next
        // tutorialProcess call shows message 7.
        userData.data.tutoProgress += 1;
        tutoFlg = true;
    }
    /// <summary>
    /// Timer for the timed steps. It waits with WaitForSeconds, which counts scaled game time, then
    /// advances one step through onReaded. Steps 146 and 570 write tutoProgress after starting it,
    /// so the increment lands on the value they wrote.
    /// </summary>
    IEnumerator WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        onReaded();
    }
    /// <summary>
    /// Places the character controller at preset presetNum (0 to 4) of playerInitPos and
    /// playerInitRot.
    /// </summary>
    void movePlayerToPreset(GameObject go, int presetNum)
    {
        // Unlike playerPosPreset, it leaves playerPresetNum unchanged, so a later playerPosChange
        // continues from the old index.
        con.transform.position = playerInitPos[presetNum];
        con.transform.rotation = Quaternion.Euler(playerInitRot[presetNum]);
    }              
}
