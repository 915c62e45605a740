/*
 * After waiting 3.5 seconds in a coroutine, puts the movie on this renderer's material and plays
 * it along with the attached audio.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartTutVid : MonoBehaviour
{
    public MovieTexture movTexture;

    public virtual void Start()
    {
        StartCoroutine(Go());
    }

    public virtual IEnumerator Go()
    {
        yield return new WaitForSeconds(3.5f);
        renderer.material.mainTexture = movTexture;
        movTexture.Play();
        audio.Play();
    }
}
