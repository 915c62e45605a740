/*
 * Sends forceObject far below the scene while a Predator-tagged object is in this trigger. When
 * one leaves, it returns forceObject to where it stood at Start.
 */
using UnityEngine;

[System.Serializable]
public class SwitchCupSensor : MonoBehaviour
{
    public GameObject forceObject;
    private Vector3 startPos;

    // Use this for initialization
    public virtual void Start()
    {
        // Recorded once here, this is the position every Predator exit restores.
        startPos = forceObject.transform.position;
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Predator") forceObject.transform.position = new Vector3(0, -10000, 0);
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Predator") forceObject.transform.position = startPos;
    }
}
