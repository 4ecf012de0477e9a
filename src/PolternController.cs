using UnityEngine;

public class PolternController : MonoBehaviour {
	/// <summary>
	/// テストスクリプト
	/// アニメーションが終了すると自動で閉じるように設定
	/// </summary>
	
	public string animStateName;
	public bool animStart;
	
	private Animator anim;
	private AnimatorStateInfo state;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		state = anim.GetCurrentAnimatorStateInfo(0);
		
		// Clears start once the named state plays, so each request runs the animation once.
		if (state.IsName(animStateName)) {
			anim.SetBool("start", false);
		}
		
		if (animStart == true) {
			// Reset first, so setting animStart once gives one start request.
			animStart = false;
			anim.SetBool("start", true);
		}
	}
}
