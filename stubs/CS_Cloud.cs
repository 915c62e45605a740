// Stand-in for the cloud-rendering asset's CS_Cloud component: it only holds its Fading value.
using UnityEngine;

namespace Edelweiss.CloudSystem
{
	public class CS_Cloud : MonoBehaviour
	{
		public float Fading = 1;
	}
}
