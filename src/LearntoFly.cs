/*
 * Empty behaviour; its Start and Update do nothing.
 */
using UnityEngine;





public class LearntoFly : MonoBehaviour
{
	void Start ()
	{
	}

	
	void Update ()
	{
	}
}
