/*
 * Defines a component that has no fields or methods of its own.
 */
using UnityEngine;
using Edelweiss.CloudSystem;

namespace Scripts
{
    [System.Serializable]
	public class EmptyBehaviour : MonoBehaviour
    {
    }

}
