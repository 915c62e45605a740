using UnityEngine;

[System.Serializable]

public class MCLOSFadeOthers : MonoBehaviour 
{
	
	//line of sight fade.  Change opacity of cutting/blocking objects
	
	public float fadeOutAlpha = 0.2f;
	public LayerMask fadeLayer;
	public string fadeShader = "Transparent/Diffuse";
	
	private MasterCamera camController;
	private RaycastHit[] fadeHits;
	
	private System.Collections.Generic.List<Collider> fadeHitCollider;
	private System.Collections.Generic.List<Shader> fadeHitShader;
	private System.Collections.Generic.List<float> fadeHitShaderAlpha;
	
	
	/// <summary>
	/// Needs a scene object named "MasterCameraRig" that carries a MasterCamera, or Awake throws.
	/// </summary>
	public virtual void Awake ()
	{
		//Assume this script is attached to the player object and the camera is part of the master camera rig.
		//In reality, this can be adjusted to any camera system desired after removing ".cameraRig"
		camController = GameObject.Find("MasterCameraRig").GetComponent("MasterCamera") as MasterCamera;
		
		//initialize tracked variables
		fadeHitCollider = new System.Collections.Generic.List<Collider>();
		fadeHitShader = new System.Collections.Generic.List<Shader>();
		fadeHitShaderAlpha = new System.Collections.Generic.List<float>();
	}
	
	
	public virtual void Update ()
	{
		//ignore if player is not visible to the camera
		if(GetComponent<Renderer>().isVisible)
		{
		
			//define raycast start and end points
			Vector3 targetPosition = (transform.position - camController.cam.transform.position);
			
			//draw debug ray
			Debug.DrawRay (camController.cam.transform.position, targetPosition, Color.blue);
			
			//Cast to see if anything is between us and target
			fadeHits = Physics.RaycastAll (camController.cam.transform.position, targetPosition, targetPosition.magnitude, fadeLayer);
			
			//unfade everything if anything was previously faded
			if(fadeHitCollider.Count > 0)
			{
				// Runs backwards so that removing the last entry keeps localIndex valid; the three
				// lists are kept parallel, one entry per faded renderer.
				for (int i = fadeHitCollider.Count; i > 0; i--)
				{
					int localIndex = (i-1);
					
					Collider fadeCollider = fadeHitCollider[localIndex] as Collider;
					
					//first extract renderer components, list them, then extract data into c# variable list
					System.Collections.Generic.List<Renderer> rendsFade = new System.Collections.Generic.List<Renderer>();
					if (fadeCollider.GetComponent<Renderer>())
						rendsFade.Add (fadeCollider.GetComponent<Renderer>());
					// Children are searched only when the collider's own object has no renderer,
					// the same rule as used when fading.
					if (rendsFade.Count == 0)
					{
						Component[] tempRendsFade = fadeCollider.gameObject.GetComponentsInChildren(typeof(Renderer));
						for (int n1 = 0; n1 < tempRendsFade.Length; n1++)
							rendsFade.Add((tempRendsFade[n1] as Renderer));
					}
					
					//change renderer properties
					for(int z = 0; z<rendsFade.Count; z++)
					{
						if (rendsFade[z])
						{
							rendsFade[z].material.shader = fadeHitShader[localIndex];
							if (rendsFade[z].material.HasProperty("_Color"))
							{
								float storedShader = fadeHitShaderAlpha[localIndex];
								Color storedColor = rendsFade[z].material.color;
								storedColor.a = storedShader;
								rendsFade[z].material.color = storedColor;
							}
						}
					}
					
					//clear this hit from lists and continue
					fadeHitShader.RemoveAt(fadeHitShader.Count - 1);
					fadeHitShaderAlpha.RemoveAt(fadeHitShaderAlpha.Count - 1);
					fadeHitCollider.RemoveAt(fadeHitCollider.Count - 1);
					
					continue;
				}
			}
			
			//loop thourgh fade hits and store information
			for(int j = 0; j<fadeHits.Length; j++)
			{
				// All fades from the last frame were undone above, so any blocker still in the
				// path is faded again from its restored state.
				RaycastHit hit = fadeHits[j];
				
				//first extract renderer components, list them, then extract data into c# variable list
				System.Collections.Generic.List<Renderer> rends = new System.Collections.Generic.List<Renderer>();
				if (hit.collider.GetComponent<Renderer>())
					rends.Add (hit.collider.GetComponent<Renderer>());
				if (rends.Count == 0)
				{
					Component[] tempRends = hit.collider.gameObject.GetComponentsInChildren(typeof(Renderer));
					for (int n2 = 0; n2 < tempRends.Length; n2++)
						rends.Add((tempRends[n2] as Renderer));
				}
				
				//Loop through renderers
				for(int k = 0; k<rends.Count; k++)
				{
					//skip if material is already set to the fade shader
					if(rends[k].material.shader.name == fadeShader)
					{
						// Exact float match; a different alpha on the fade shader is treated as
						// not yet faded.
						if(rends[k].material.color.a == fadeOutAlpha)
							continue;
					}
					
					//store off hit
					fadeHitCollider.Add(hit.collider);
					if (rends[k])
					{
						//store off materials and shader
						fadeHitShader.Add(rends[k].material.shader);
						if (rends[k].material.HasProperty("_Color"))
							fadeHitShaderAlpha.Add(rends[k].material.color.a);
						else
							fadeHitShaderAlpha.Add(1);
						
						//change material
						rends[k].material.shader = Shader.Find(fadeShader);
						float storedAlpha = fadeOutAlpha;
						Color storedColor2 = rends[k].material.color;
						storedColor2.a = storedAlpha;
						rends[k].material.color = storedColor2;
					}
				}
			}
		}
	}
}
