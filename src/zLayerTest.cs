/*
 * Holds an inspector-set layer mask; Start and Update do nothing.
 */
using UnityEngine;

public class zLayerTest : MonoBehaviour

{
	public LayerMask layerMask;


	public virtual void  Start ()
	{
		
	}
	
	
	public virtual void  Update ()
	{
		
	}
}
