/*
 * Sets the attached light's intensity and range for other scripts. startPowerDown runs a flicker
 * of about 1.3 seconds, keeps the light dark for 6 seconds, then restores intensity 1.04 and
 * leaves range unchanged. powerSave sets 1.5 at range 16.5, and powerOn sets 1.04 at range 20.
 */
using UnityEngine;
using System.Collections;

public class LightEffect : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void startPowerDown()
	{
		StartCoroutine(powerDown());
	}
	
	IEnumerator powerDown() {
		this.gameObject.light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		this.gameObject.light.intensity = 2.04f;
		yield return new WaitForSeconds(0.4f);
		this.gameObject.light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		this.gameObject.light.intensity = 2.04f;
		yield return new WaitForSeconds(0.1f);
		this.gameObject.light.intensity = 0.0f;
		yield return new WaitForSeconds(0.2f);
		this.gameObject.light.intensity = 1.04f;
		yield return new WaitForSeconds(0.2f);
		this.gameObject.light.intensity = 0.0f;
		yield return new WaitForSeconds(6.0f);
		this.gameObject.light.intensity = 1.04f;
	}
	
	public void powerOff()
	{
		this.gameObject.light.intensity = 0.0f;
	}
	
	public void powerSave()
	{
		this.gameObject.light.intensity = 1.5f;
		this.gameObject.light.range = 16.5f;
	}
	
	public void powerOn()
	{
		this.gameObject.light.intensity = 1.04f;
		this.gameObject.light.range = 20.0f;
	}

}
