/*
 * A persistent singleton that shares text, and optionally an image path, through SocialConnector.
 * SetText fills SendText from the server when WaitSecForServerReget seconds have passed since the
 * last successful fetch. Otherwise it uses a Base64 copy in PlayerPrefs, or DefaultText if no copy
 * is stored. StartSendIntent only raises WaitForSend, and Update shares on the first frame after
 * loading finishes, so a request made during a fetch waits for it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Social send.
/// </summary>
public class SocialSend : MonoBehaviour {

	#region Field

	/// <summary>
	/// Set in Awake; the instance that wakes last overwrites it.
	/// </summary>
	public static SocialSend instance;

	const string KEY_TEXT = "SocialSend.Text";							//< ローカル保存に使うキー
	const string KEY_LASTDATE = "SocialSend.LastDate";					//< ローカル保存に使うキー

	/// <summary>
	/// 共有デフォルトテキスト
	/// </summary>
	public string DefaultText;

	/// <summary>
	/// サーバ送信用構造体
	/// </summary>
	[System.Serializable]
	public struct URLList{
		public string Android;
		public string Kindle;
		public string IOs;
	}
	
	/// <summary>
	/// 共有するURL
	/// </summary>
	[SerializeField]
	[Tooltip("共有するURL")]
	public URLList ServerText;
	
	/// <summary>
	/// サーバ再取得までの秒数
	/// </summary>
	[Tooltip("この秒数を経過した後、サーバから共有テキストを再取得します")]
	public float WaitSecForServerReget;
	
	//------------------------------
	/// <summary>
	/// ローディング中
	/// </summary>
	private bool Loading;

	/// <summary>
	/// trueなら送信許可待ち中
	/// </summary>
	[Tooltip("trueなら送信許可待ち中")]
	public bool WaitForSend;
	
	/// <summary>
	/// Empty until SetText or SetImage runs; an empty SendImage means a text-only share.
	/// </summary>
	private string SendText = string.Empty;
	private string SendImage = string.Empty;

	#endregion

	#region Method
	
	void Awake () {
		Debug.Log("Call SocialSend.Awake()");

		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	void Update () {
		if (! Loading && WaitForSend){
			Debug.Log("SocialSend Update (!Loading && WaitForSend)");

			// Cleared before sharing, so each request shares once.
			WaitForSend = false;
			SendIntent();
		}
	}

	public void StartSendIntent () {
		Debug.Log("Call SocialSend.StartSendIntent()");

		WaitForSend = true;
	}
	
	private void SendIntent () {
		Debug.Log("Call SocialSend.SendIntent()");
		
		if (SendImage.Length > 0){
			Debug.Log("SocialSend SendImage.Length > 0");
			Debug.Log("ImagePath:" + SendImage);

			SocialConnector.Share(SendText,string.Empty,SendImage);
		}else{
			Debug.Log("SocialSend ! SendImage.Length > 0");

			SocialConnector.Share(SendText);
		}
	}
	
	public void SetText () {
		Debug.Log("Call SocialSend.SetText()");

		Loading = true;

		//最後の取得から専制時間が経過しているか確認
		System.DateTime last = System.DateTime.Parse( PlayerPrefs.GetString(KEY_LASTDATE, System.DateTime.Now.AddSeconds(-WaitSecForServerReget * 2).ToString()) );
		// With no stored date, the default date lies twice the wait in the past, so a first call
		// reaches the server for any non-negative wait. For example, a wait of 3600 gives about
		// 7200 passed seconds.
		float passsec = (float)(System.DateTime.Now - last).TotalSeconds;
		Debug.Log("SocialSend passsec = " + passsec);

		Debug.Log("SocialSend (passsec >= WaitSecForServerReget) = " + (passsec >= WaitSecForServerReget) );
		if (passsec >= WaitSecForServerReget){
			Debug.Log("SocialSend Loaded by servernew");
			Debug.Log("SocialSend WaitSecForServerReget = " + WaitSecForServerReget);
			//経過しているならサーバからテキストを取得
			StartCoroutine(GetTextFromServer());
		}else{
			Debug.Log("SocialSend Loaded by localstore");

			//経過していないならローカルから取得
			SendText = StringHelper.FromBase64(PlayerPrefs.GetString(KEY_TEXT, StringHelper.ToBase64(DefaultText)));
			Debug.Log("SocialSend SendText = " + SendText);

			Loading = false;
		}
	}
	
	IEnumerator GetTextFromServer () {
		Debug.Log("Call SocialSend.GetTextFromServer()");

		// On Android, ReleaseController.Kindle chooses between the Kindle and Android URLs; every
		// other platform uses the iOS URL.
		string ServerURL = (Application.platform == RuntimePlatform.Android) 
			?  ( ReleaseController.Kindle ? ServerText.Kindle : ServerText.Android )
			: ServerText.IOs;
	
		//タイムスタンプを付加
		ServerURL += "?date=" + TimeHelper.TickSec();
		Debug.Log("SocialSend ServerURL = " + ServerURL);

		WWW w = new WWW(ServerURL);
		yield return w;
		
		// On success, the text and the current time are stored, which restarts the wait. On
		// failure, the stored text or DefaultText is used and the date is left alone, so the next
		// SetText tries the server again.
		if (w.error == null){
			Debug.Log("SocialSend w.error.Length == 0");

			SendText = w.text;
			PlayerPrefs.SetString(KEY_TEXT, StringHelper.ToBase64(SendText));
			PlayerPrefs.SetString(KEY_LASTDATE, System.DateTime.Now.ToString());
		}else{
			Debug.Log("SocialSend !w.error.Length == 0");

			SendText = StringHelper.FromBase64(PlayerPrefs.GetString(KEY_TEXT, StringHelper.ToBase64(DefaultText)));
		}
		Debug.Log("SocialSend SendText = " + SendText);
		Loading = false;
	}
	
	public void SetImage(string path) {
		Debug.Log("Call SocialSend.SetImage()");

		SendImage = path;
	}
	#endregion
	
}
