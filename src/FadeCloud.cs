/*
 * Makes the cloud on the same object fade out and back in forever. When enabled, it looks up the
 * CS_Cloud component and starts a coroutine, or logs an error if there is none. The coroutine
 * ramps Fading from 1 to 0 over duration seconds, pauses for waitDuration, ramps it from 0 back to
 * 1, and pauses again.
 */
using System.Collections;
using UnityEngine;
using Edelweiss.CloudSystem;

[System.Serializable]
public class FadeCloud : MonoBehaviour
{
	public float duration = 10.0f;
	public float waitDuration = 3.0f;
	
	private float m_PassedTime;
	private CS_Cloud m_Cloud;

	public virtual void OnEnable()
	{
		m_Cloud = GetComponent<CS_Cloud>();
		if(m_Cloud != null)
			StartCoroutine(Fading());
		else
			Debug.LogError("FadeCloud script is not in a GameObject that contains a CS_Cloud!");
	}
	
	public virtual IEnumerator Fading()
	{
		yield return null;
		
		while(true)
		{
			//Fade out:
			m_PassedTime = 0;
			
			while(m_PassedTime < duration)
			{
				// With duration 10, after 2.5 seconds Fading is 1 - 2.5 / 10 = 0.75.
				m_Cloud.Fading = 1.0f - m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			
			// The loop can end with Fading still just above 0, so this sets it to exactly 0.
			m_Cloud.Fading = 0;
			
			yield return new WaitForSeconds(waitDuration);
		
			//Fade in:
			m_PassedTime = 0;
			
			while(m_PassedTime < duration)
			{
				m_Cloud.Fading = m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			
			m_Cloud.Fading = 1.0f;
			
			yield return new WaitForSeconds(waitDuration);
		}
	}
}
