/*
 * Switches three objects at once. A Predator-tagged object entering this trigger sends each object
 * far below the scene. One leaving returns each object to the position it had at Start.
 */
using UnityEngine;

[System.Serializable]
public class SwitchCupSensorMid : MonoBehaviour
{
    public GameObject forceObject;
    public GameObject forceObject2;
    public GameObject forceObject3;
    private Vector3 startPos;
    private Vector3 startPos2;
    private Vector3 startPos3;

    // Use this for initialization
    public virtual void Start()
    {
        // All three fields must be assigned before play, since a null one throws when its
        // transform is read here.
        startPos = forceObject.transform.position;
        startPos2 = forceObject2.transform.position;
        startPos3 = forceObject3.transform.position;
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Predator") {
            // The drop points sit 10000, 11000 and 12000 below the origin, 1000 units apart, so
            // the hidden objects stay apart.
            forceObject.transform.position = new Vector3(0, -10000, 0);
            forceObject2.transform.position = new Vector3(0, -11000, 0);
            forceObject3.transform.position = new Vector3(0, -12000, 0);
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Predator") {
            forceObject.transform.position = startPos;
            forceObject2.transform.position = startPos2;
            forceObject3.transform.position = startPos3;
        }
    }
}
