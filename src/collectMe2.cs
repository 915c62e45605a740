/*
 * Controls the second collectible of a level, remembering in PlayerPrefs whether it has been
 * found. Start makes a level-specific key, and when it is already 1 it stops the local particle
 * system and lights the second star marker. The first trigger entry plays a one-shot sound, shows
 * a particle burst for 3 seconds, lights the star and removes this object. The key is written and
 * theOracle.totalWidgets raised and saved only when the item was new.
 */
using UnityEngine;

[System.Serializable]
public class collectMe2 : MonoBehaviour
{
    private string prefsName;
    private bool alreadyFound;
    public GameObject foundParticleObject;
    public GameObject alreadyFoundParticleObject;
    private GameObject clone;
    private GameObject collectStar2;
    public Material collectOffMaterial;
    public Material collectOnMaterial;
    public AudioClip sndGotIt;
    private bool soundPlaying;
    private bool triggered;
    private int totalWidgets;

    // Use this for initialization
    public virtual void Start()
    {
        collectStar2 = GameObject.Find("CollectStar2");
        prefsName = "collect2-level" + theOracle.currentLevelID.ToString();
        // PlayerPrefs returns 0 for an unknown key, which is treated as not yet collected.
        if (PlayerPrefs.GetInt(prefsName) == 1) {
            alreadyFound = true;
            ((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).Stop();
            collectStar2.renderer.material = collectOnMaterial;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Destroy is deferred to the end of the frame, so this guard keeps overlapping entries
        // from running the pickup twice.
        if (triggered) return;
        triggered = true;
        if (!soundPlaying) {
            PlayAudioClip(sndGotIt, transform.position, Random.Range(.6f, .8f), Random.Range(.7f, 1.3f));
            soundPlaying = true;
        }
        if (alreadyFound) {
            // The burst appears 1 unit above the item, rotated -90 degrees about X, and is
            // destroyed after 3 seconds.
            clone = (GameObject)Instantiate(alreadyFoundParticleObject, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(-90, 0, 0));
            Destroy(clone, 3);
            collectStar2.renderer.material = collectOnMaterial;
            Destroy(gameObject);
        } else {
            PlayerPrefs.SetInt(prefsName, 1);
            theOracle.totalWidgets++;
            PlayerPrefs.SetInt("totalWidgets", theOracle.totalWidgets);
            clone = (GameObject)Instantiate(foundParticleObject, transform.position + new Vector3(0, 1, 0), Quaternion.Euler(-90, 0, 0));
            Destroy(clone, 3);
            collectStar2.renderer.material = collectOnMaterial;
            Destroy(gameObject);
        }
    }

    public virtual void PlayAudioClip(AudioClip clip, Vector3 position, float volume, float pitch)
    {
        GameObject gameObject2 = new GameObject("One shot audio");
        gameObject2.transform.position = position;
        AudioSource audioSource = (AudioSource)gameObject2.AddComponent(typeof(AudioSource));
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.Play();
        // The temporary object lives for the clip's playing time. At pitch 0.8 a 1 s clip needs
        // 1.25 s.
        Destroy(gameObject2, clip.length / pitch);
    }
}
