/*
 * Runs a confirmation dialog for using one of two items, chosen by selectItem (1 or 2), based on
 * the player's saved UserData and shared static state in Main. selected or reviewedOfuda first
 * subscribes onReaded to the MessageController on "MessageAreaItem". The coroutines then wait by
 * polling readedFlg, which onReaded sets, and clear it again after each message. An item is either
 * used at once or a cost prompt is shown, and onYesButton later deducts useFirePoint from the
 * saved fire value. useHamaya spawns an arrow aimed at the nearest ghost, while ofudaStart plays a
 * scripted scene and applies a random effect. Each finishing path shown sets Main.roomActionFlg
 * and destroys this dialog's GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// Item使用確認ダイアログ
/// </summary>
public class ItemUseConfirmWindow : MonoBehaviour {
    /// <summary>
    /// 破魔矢の画像オブジェクト(未取得)
    /// </summary>
    public GameObject hamaya01;
    /// <summary>
    /// 破魔矢の画像オブジェクト(銀)
    /// </summary>
    public GameObject hamaya02;
    /// <summary>
    /// 破魔矢の画像オブジェクト(金)
    /// </summary>
    public GameObject hamaya03;
    /// <summary>
    /// お札の画像オブジェクト(未取得)
    /// </summary>
    public GameObject ofuda01;
    /// <summary>
    /// お札の画像オブジェクト(銀)
    /// </summary>
    public GameObject ofuda02;
    /// <summary>
    /// お札の画像オブジェクト(金)
    /// </summary>
    public GameObject ofuda03;
    /// <summary>
    /// アイテムの所有数
    /// </summary>
    public UILabel itemNum;
    /// <summary>
    /// アイテムの選択 1:破魔矢,2:お札
    /// </summary>
    public int selectItem;
    /// <summary>
    /// 破魔矢のターゲット
    /// </summary>
    private GameObject hamayaTarget;
    /// <summary>
    /// Playerゲームオブジェクト
    /// </summary>
    private GameObject player;
    /// <summary>
    /// 破魔矢の親オブジェクト
    /// </summary>
    private GameObject HamayaBase;
    /// <summary>
    /// メッセージエリアコントローラー
    /// </summary>
    /// <value>The mc.</value>
    private MessageController mc;
    /// <summary>
    /// Itemウィンドウ
    /// </summary>
    public GameObject itemWindow;
    /// <summary>
    /// 背景パネル(TextureBack)
    /// </summary>
    /// <value>The back panel.</value>
    public GameObject backPanel;
    /// <summary>
    /// 白パネル
    /// </summary>
    /// <value>The white panel.</value>
    public GameObject WhitePanel;
    /// <summary>
    /// 他の入力を受け付けないようにするためのパネル
    /// </summary>
    public GameObject FrontTapPanel;
    /// <summary>
    /// KASUMIオブジェクト
    /// </summary>
    /// <value>The KASUM.</value>
    public GameObject KASUMIObj;
    /// <summary>
    /// KASUMIの顔オブジェクト
    /// </summary>
    public GameObject KASUMIFace;
    /// <summary>
    /// お札が使われたか
    /// </summary>
    public bool reviewed;
    /// <summary>
    /// レビューからお札が使われたか
    /// </summary>
    private bool reviewedStartOfuda = false;
    /// <summary>
    /// メッセージを読んだか
    /// </summary>
    private bool readedFlg;
    /// <summary>
    /// ユーザデータ
    /// </summary>
    private UserData userData;
    /// <summary>
    /// 使用時に減算する霊点
    /// </summary>
    private int useFirePoint;
    //--------------------------- MonoBehaviour ---------------------------------
    /// <summary>
    /// UserDataクラスを呼びます
    /// </summary>
    void Awake()
    {
        // Caches the UserData singleton so every branch below reads and writes the same saved data
        // object.
        userData = UserData.instance;
    }
    /// <summary>
    /// 起動時に呼ばれる処理です
    /// </summary>
    void Start () {
	}
    /// <summary>
    /// アイテム選択時に呼ばれます
    /// </summary>
    public void selected ()
    {
        // メッセージコントローラーをロードします
        mc = GameObject.Find("MessageAreaItem").GetComponent<MessageController>();
        // メッセージコントローラーのReadedDelegateに読んだ後に処理を呼び出す関数を登録します
        mc.onReaded += new MessageController.OnReadedDelegate(onReaded);
        // selectItem 1 is the arrow branch and 2 the talisman branch; with any other value,
        // selected only registers the callback and does nothing else.
        if (this.selectItem == 1) { 
       		Debug.Log ("USE HAMAYA:" + Main.hamayaUse);
            // 破魔矢
            // 破魔矢を使用可能かチェック
            if (Main.hamayaUse) {
                // 破魔矢が使われているので警告を出します
                StartCoroutine(itemUseErr(214));
                // The return only stops this method; the started coroutine keeps running, waits
                // for the message to be read and then destroys this object, so the item is never
                // used on this path.
                return;
            }
            // 成仏をしていない幽霊の数確認（０の場合は警告を出します）
            if ( GameObject.FindGameObjectsWithTag("ghost").Length == 0) {
                // With no object tagged "ghost" there is nothing for useHamaya to aim at, so
                // message 215 is shown and the use is refused.
                StartCoroutine(itemUseErr(215));
                return;
            }

            // The gold flag is tested before the silver one, so a player holding both is treated
            // as gold and spends neither stock nor points.
            if (this.userData.data.hamaya03) {
                // 金の破魔矢なら無条件に使う
                useHamaya();
            } else if (this.userData.data.hamaya02) {
                // 銀の破魔矢を持っているとき
                if (this.userData.data.hamayaSCount > 0) {
                    // 銀の破魔矢を持っていたら無条件に使う
                    this.userData.data.hamayaSCount -= 1;
                    // The decrement is saved before useHamaya runs, because useHamaya destroys
                    // this object at its end.
                    UserData.Save ();
                    useHamaya();                    
                } else {
                    // 銀の破魔矢の場合は、使用数を確認します
                    // 所持数を表示ます
                    hamaya02.SetActive(true);
                    // Only reached when hamayaSCount is zero or below, so the label shows that
                    // count, for example "0".
                    this.itemNum.text = this.userData.data.hamayaSCount.ToString();
                    this.itemNum.gameObject.SetActive(true);
                    // メッセージを表示
                    MessageData msg = MessageData.MasterByID(194);
                    // Nothing is used yet: message 194 acts as the prompt, and the arrow is used
                    // only if the player then presses yes, which calls onYesButton with the cost
                    // of 50 set below.
                    this.mc.show(msg.text, msg.speeker);
                    // 使用時に減算する霊点を設定します
                    this.useFirePoint = 50;
                }
            } else {
                // 鉄の破魔矢を持っている時
                // 破魔矢の画像を表示する
                hamaya01.SetActive(true);
                // 銀の破魔矢を持っていないとき
                if (this.userData.data.hamayaSCount > 0) {
                    // 鉄の破魔矢を持っていたら無条件使う
                    this.userData.data.hamayaSCount -= 1;
                    // As in the silver branch, one stock item is consumed and saved before use;
                    // the iron image set above stays active while useHamaya runs.
                    UserData.Save ();
                    useHamaya();                    
                } else {
                    // 持っていない場合はメッセージを表示します
                    // メッセージを表示
                    MessageData msg = MessageData.MasterByID(194);
                    // Same prompt and cost as the silver branch, but without the stock count
                    // label.
                    this.mc.show(msg.text, msg.speeker);
                    // 使用時に減算する霊点を設定します
                    this.useFirePoint = 50;
                }
            }
        } else if (this.selectItem == 2) {
            // 御札
            // 除霊おふださん使われているかチェック
            if (Main.ofudaId > 0) {
                // 御札が使われているので警告を出します
                StartCoroutine(itemUseErr(213));
                // Main.ofudaId is set above zero by ofudaStart to the rolled effect id, so while
                // it stays above zero a second talisman is refused with message 213.
                return;
            }
            // Gold is tested before silver here too, so gold always wins and uses the talisman for
            // free.
            if (this.userData.data.fuda03) {
                // 金の御札なら無条件に使う
                useOfuda();
            } else if (this.userData.data.fuda02) {
                // 銀の御札を持っている時
                // 銀の御札をもっていたら無条件に使う
                if (this.userData.data.fudaSCount > 0) {
                    this.userData.data.fudaSCount -= 1;
                    UserData.Save ();
                    // useOfuda only starts a coroutine, so this object lives on through the
                    // talisman scene and is destroyed at the end of ofudaStart.
                    useOfuda();                    
                } else {
                    // 所持数を表示ます
                    ofuda02.SetActive(true);
                    this.itemNum.text = this.userData.data.fudaSCount.ToString();
                    this.itemNum.gameObject.SetActive(true);
                    // 持っていない場合はメッセージを表示します
                    // メッセージを表示
                    MessageData msg = MessageData.MasterByID(195);
                    // Message 195 is the talisman prompt; its cost of 500 is applied only when
                    // onYesButton runs.
                    this.mc.show(msg.text, msg.speeker);
                    // 使用時に減算する霊点を設定します
                    this.useFirePoint = 500;
                }
            } else {
                    // 御札の画像を有効にする
                    ofuda01.SetActive(true);
                    // 御札の所持数が0以上の時
                    if (this.userData.data.fudaSCount > 0) {
                        this.userData.data.fudaSCount -= 1;
                        UserData.Save ();
                        // Iron tier with stock left: one is consumed and saved, then the scene
                        // starts at once.
                        useOfuda();                    
                    } else {
                        MessageData msg = MessageData.MasterByID(195);
                        // Without stock the prompt is shown with no count label, unlike the silver
                        // branch.
                        this.mc.show(msg.text, msg.speeker);
                        // 使用時に減算する霊点を設定します
                        this.useFirePoint = 500;
                
                    }
                
                    
            }
        }
    }
    /// <summary>
    /// 更新時に呼ばれます
    /// </summary>
    void Update () {
	}
    /// <summary>
    /// レビューから来た時
    /// </summary>
    public void reviewedOfuda () {
        // メッセージエリアコントローラーをロードします
        mc = GameObject.Find("MessageAreaItem").GetComponent<MessageController>();
        Debug.Log("*************** reviewed 1111111111111111111");
        // レビューからお札が使われた
        reviewedStartOfuda = true;
        // メッセージコントローラーのReadedDelegateに読んだ後に処理を呼び出す関数を登録します
        mc.onReaded += new MessageController.OnReadedDelegate(onReaded);
        // Goes straight to the scene without the stock, point or active-effect checks of selected;
        // the flag set above makes ofudaStart show message 216 first.
        useOfuda();

    }
    /// <summary>
    /// 霊点減算「はい」ボタンを押した時
    /// </summary>
    public void onYesButton() {
        // 霊点が足りているかのチェック
        if (this.userData.data.fire - this.useFirePoint < 0) {
            // Equal values pass: fire 50 with a cost of 50 leaves 0 and is allowed, while fire 49
            // gives -1 and shows the shortage message. useFirePoint stays 0 unless a prompt branch
            // in selected set it.
            StartCoroutine(pointNothingMsg());
        } else {
            // 霊点の減算をして
            this.userData.data.fire = this.userData.data.fire - this.useFirePoint;
            // The deduction is saved before the use call, since both use paths end by destroying
            // this object.
            UserData.Save();
            // selectItem picks the use; the tier flags read later in useHamaya and ofudaStart
            // still decide the prefab or effect range.
            if (this.selectItem == 1) {
                // 破魔矢の場合
                useHamaya();
            } else if (this.selectItem == 2) {
                // 御札の場合
                useOfuda();
            }
        }
    }
    /// <summary>
    /// 霊点が足りない時のメッセージ表示
    /// </summary>
    private IEnumerator pointNothingMsg() {
        // 入力不可に
        this.mc.cannottext = true;
        // フロントパネルを表示（他の操作を出来ないようにする）
        FrontTapPanel.SetActive(true);

        // メッセージを表示
        MessageData msg = MessageData.MasterByID(192);
        this.mc.show(msg.text, msg.speeker);

        // Polls once per frame until onReaded, fired by the MessageController after the player
        // reads the message, sets readedFlg.
        while (!readedFlg) {
            yield return null;
        }
        // Clearing the flag keeps the next wait from passing at once on a stale read.
        readedFlg = false;
        // 自分を削除して
        Main.roomActionFlg = true;
        // Destroying the GameObject also ends this coroutine, since it runs on this MonoBehaviour.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 破魔矢を使用中の場合
    /// </summary>
    private IEnumerator itemUseErr(int messageId) {
        // アイテムウィンドウを消して
        this.itemWindow.SetActive(false);
        // メッセージを表示
        // 入力不可に
        this.mc.cannottext = true;
        // フロントパネルを表示（他の操作を出来ないようにする）
        FrontTapPanel.SetActive(true);

        // メッセージを表示
        MessageData msg = MessageData.MasterByID(messageId);
        // messageId is supplied by selected: 214 when an arrow is already in use, 215 with no
        // ghosts, 213 when a talisman effect is active.
        this.mc.show(msg.text, msg.speeker);

        while (!readedFlg) {
            yield return null;
        }
        // Reset for the same reason as in pointNothingMsg, before handing control back to the
        // room.
        readedFlg = false;
        // 自分を削除して
        Main.roomActionFlg = true;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 破魔矢を使います
    /// </summary>
    public void useHamaya () {
        this.player = GameObject.Find("Player");
        // Both objects are looked up by name on each call; HamayaBase becomes the parent of the
        // spawned arrow.
        this.HamayaBase = GameObject.Find("HamayaBase");
        Debug.Log("selectItem="+selectItem);
        
        GameObject[] targets = GameObject.FindGameObjectsWithTag("ghost");
        // If the ghosts vanished while a prompt was open, no target is chosen and no sound plays,
        // but the arrow prefab is still spawned below.
        if(targets.Length > 0) {
            // Picks the ghost closest to the player. For example, with ghosts at distances 3 and
            // 7, the one at 3 wins. OrderBy is stable, so a tie keeps the first one in
            // FindGameObjectsWithTag order.
            this.hamayaTarget = targets.OrderBy (x => (x.transform.position-player.transform.position).magnitude).First ();
            Debug.Log("HAMAYA:"+this.hamayaTarget);
            // The chosen target is handed to the UIMain component on "UICamera".
            GameObject.Find("UICamera").GetComponent<UIMain>().hamayaTarget = this.hamayaTarget;
            // The sound effect plays only when the saved SE setting is on.
            if (UserData.instance.data.SEOn) {GameObject.Find("SeHamayaUsed").audio.Play();}
		}
		Debug.Log ("*********** HAMAYA ON *******************");
        // プレハブをロード
        string prefabName = string.Empty;
        // Prefab choice follows the same gold-then-silver precedence as selected.
        if (this.userData.data.hamaya03) {prefabName = "HAMAYA_g";}
        else if (this.userData.data.hamaya02) {prefabName = "HAMAYA_s";}
        else {prefabName = "HAMAYA";}
        var hamayaPrefab = Resources.Load(prefabName) as GameObject;
        // プレハブからインスタンスを生成
        GameObject hamayaInst = Instantiate(hamayaPrefab) as GameObject;
        // プレハブの親を設定
        hamayaInst.transform.parent = this.HamayaBase.transform;
        // 角度などを調整
        hamayaInst.transform.localPosition = new Vector3(0,0,0);
        // The arrow is placed at HamayaBase's origin and turned by these Euler angles relative to
        // it.
        hamayaInst.transform.localRotation = Quaternion.Euler(60f, 90f, 180f);
        // 破魔矢を使っている状態にします
        Main.hamayaUse = true;
        // 操作可能に戻す

        Main.roomActionFlg = true;
        // 自分を削除して
        Destroy(this.gameObject);
    }
    /// <summary>
    /// お札を使います
    /// </summary>
    public void useOfuda () {
		
        Debug.Log("*************** useOfuda ****************");
        // A coroutine is used because the talisman sequence waits on message reads and timers
        // across frames.
        StartCoroutine(ofudaStart());
    }
	
    /// <summary>
    /// お札スタート
    /// </summary>
    private IEnumerator ofudaStart() {

        Debug.Log("*************** OFUDA START ****************");
        GameObject itemCam = GameObject.Find("ItemCamera");
        KASUMIObj = GameObjectUtil.getGameObject(itemCam, "KASUMI");
        // Both public fields are overwritten with children found under "ItemCamera" by path, so
        // any values set in the Inspector are replaced.
        KASUMIFace = GameObjectUtil.getGameObject(itemCam, "KASUMI/fem1_head");

        // 様々な効果
        int ofudaRange = 5;
        if (this.userData.data.fuda03) {
            // Gold widens the roll range from 5 to 8 outcomes.
            ofudaRange = 8;
        }
        // The integer Random.Range excludes its upper bound, so Range(1, 6) gives 1 to 5 and
        // Range(1, 9) gives 1 to 8; ids 6 to 8 can therefore only come from a gold talisman.
        int ofudaId = UnityEngine.Random.Range(1, ofudaRange+1);

        // アイテムウィンドウを消して
        this.itemWindow.SetActive(false);
        // 下地を消して
        this.backPanel.SetActive(false);
        // メッセージを表示
        // 入力不可に
        this.mc.cannottext = true;
        // フロントパネルを表示（他の操作を出来ないようにする）
        FrontTapPanel.SetActive(true);

        // まずはカスミに会話させる
        MessageData msg = MessageData.MasterByID(196);
        // 初期値
        KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0f);
        Debug.Log(" OFUDA reviewedstart");
        // Only the reviewedOfuda path shows message 216 before the usual lines; the flag is
        // cleared first so an earlier read cannot skip this wait.
        if (reviewedStartOfuda) {
            // 必ずfalseに
            readedFlg = false;

            msg = MessageData.MasterByID  (216);
            this.mc.show(msg.text, msg.speeker);

            while (!readedFlg) {
                yield return null;
            }
            readedFlg = false;
        }

        // Message 196 is shown on every path; the lookup before the face offset is replaced here.
        msg = MessageData.MasterByID  (196);
        this.mc.show(msg.text, msg.speeker);
        // カスミオブジェクトを有効に
        KASUMIObj.SetActive(true);

        while (!readedFlg) {
            yield return null;
        }
        readedFlg = false;

        // Re-enables input on the message area after the opening dialogue; it is disabled again
        // before the effect dialogue.
        this.mc.cannottext = false; 

        this.WhitePanel.SetActive(true);
        Debug.Log("***** OFUDA START111111111*******");
        // Fades the white panel to full opacity over 1.5 s; the 1.5 s wait below matches it, so
        // the effects are applied while the screen is fully white.
        TweenAlpha.Begin(this.WhitePanel, 1.5f, 1f);
        if (UserData.instance.data.SEOn) {GameObject.Find("Sefabjorei").audio.Play();}
        yield return new WaitForSeconds(1.5f);
        // 文字送り出来ないようにして
        FrontTapPanel.SetActive(true);
        // すぐにご執行
        switch (ofudaId) {
        // Timed effects store an end time in Main.ofudaEndTime: for example, with TickSec at 1000,
        // case 1 sets 1000 + 600 = 1600, ten minutes later, and cases 4 and 5 add 300 for five
        // minutes.
        case 1:
            // 10分お化けが良い成分
            Main.ofudaEndTime = TimeHelper.TickSec() + (60 * 10);
            Main.ghostCommingInterval = 20;
            break;
        case 2:
            // 10分頭が良い成分
            Main.ofudaEndTime = TimeHelper.TickSec() + (60 * 10);
            Main.fireNumFactor = 2;
            break;
        case 3:
            // 迷いっぱなし成分
            Main.mayokeCount = 40;
            break;
        case 4:
            Main.ghostCommingInterval = 90;
            Main.ofudaEndTime = TimeHelper.TickSec() + (60 * 5);
            break;
        case 5:
            Main.ofudaEndTime = TimeHelper.TickSec() + (60 * 5);
            break;
        case 8:
            // 10分頭が良い成分
            Main.ofudaEndTime = TimeHelper.TickSec() + (60 * 10);
            Main.fireNumFactor = 2;
            break;
        case 7:
            // 迷いっぱなし成分３
            Main.mayokeCount = 60;
            break;
        // Covers id 6, which changes no Main field here; it still gets its own scene in the second
        // switch.
        default:
            // 除霊成分
            break;
        }

        // Stored after the switch, so it is always the rolled value from 1 to 8, which blocks
        // further talismans in selected.
        Main.ofudaId = ofudaId;

        // 幽霊リストを最適化なしで読み出して
        GameObject[] ghosts = GameObject.FindGameObjectsWithTag("ghost");
        
        // お札効果を付与します
        for (int i = 0; i < ghosts.Length; i++) {
            Ghost ghost = ghosts[i].GetComponent<Ghost>();
            // Every object tagged "ghost" at this moment gets the effect, and each is expected to
            // carry a Ghost component.
            ghost.ofudaEffect();
        }
        yield return new WaitForSeconds(1.5f);
        // The fade back to transparent takes 0.5 s and is not awaited, so the dialogue starts
        // while the panel is still fading.
        TweenAlpha.Begin(this.WhitePanel, 0.5f, 0f);
        Debug.Log("***** OFUDA START222222222*******");
        // 入力不可に
        this.mc.cannottext = true;
        // メッセージ順を決めて表示
        switch (ofudaId) {
        // Picks the closing dialogue by id. Each message is followed by the same pair of steps, a
        // poll until read and then a clear, so lines appear one at a time.
        case 1:
            msg = MessageData.MasterByID(199);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(200);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 2:
            msg = MessageData.MasterByID(201);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(202);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(203);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 3:
            msg = MessageData.MasterByID(198);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 4:
            // カスミビビるの図
            msg = MessageData.MasterByID(204);
            // Changing the face texture offset swaps Kasumi's expression; (0.5, 0) is the value
            // set at the start of the scene.
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(205);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 5:
            // カスミ泣きの図
            msg = MessageData.MasterByID(206);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(207);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 8:
            // カスミ泣きの図
            msg = MessageData.MasterByID(209);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(210);
            // Case 8 switches the expression back and forth between its three lines.
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;

            msg = MessageData.MasterByID(211);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 7:
            msg = MessageData.MasterByID(208);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        case 6:
            // Spawns 20 effect instances 0.1 s apart, about 2 s in total, before the dialogue.
            for (int i = 0; i < 20; i++) {
                yield return new WaitForSeconds(0.1f);
                GameObject namakubiPrefab = Resources.Load("effect/namakubi_effect") as GameObject;
                GameObject namakubi_e = Instantiate(namakubiPrefab) as GameObject;
                // Each instance lands at a random x in [-1, 11] and z in [6, 14], at a fixed
                // height of 1.5.
                namakubi_e.transform.position = new Vector3 (UnityEngine.Random.Range(-1f, 11f), 1.5f, UnityEngine.Random.Range(6f, 14f));
            }
            msg = MessageData.MasterByID(336);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(337);
            KASUMIFace.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            msg = MessageData.MasterByID(338);
            this.mc.show(msg.text, msg.speeker);
            while (!this.readedFlg) { yield return null; }
            readedFlg = false;
            break;
        }
        // カスミオブジェクトを無効に
        KASUMIObj.SetActive(false);
        // 操作可能に戻す
        Main.roomActionFlg = true;
        // 自分を削除して
        Destroy(this.gameObject);
		// Not normally reached, since the Destroy above ends this coroutine.
		yield return null;
    }
    /// <summary>
    /// メッセージを読んだ時に
    /// </summary>
    public void onReaded () {
        Debug.Log("################ onReaded ##############");
        // Only sets the flag; the waiting coroutines consume and reset it.
        this.readedFlg = true;
    
    }
    /// <summary>
    /// ウィンドウを閉じるボタンを押した時
    /// </summary>
    public void closeWindow () {
        // Closing gives control back to the room without using any item or spending points.
        Main.roomActionFlg = true;
        Destroy(this.gameObject);
    }
}
