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
	private System.Collections.Generic.List<Renderer> fadeHitRenderer;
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
		fadeHitRenderer = new System.Collections.Generic.List<Renderer>();
		fadeHitShader = new System.Collections.Generic.List<Shader>();
		fadeHitShaderAlpha = new System.Collections.Generic.List<float>();
	}
	
	
	public virtual void Update ()
	{
		//ignore if player is not visible to the camera, unless something faded is still to be restored
		if(GetComponent<Renderer>().isVisible || fadeHitCollider.Count > 0)
		{
		
			//define raycast start and end points
			Vector3 targetPosition = (transform.position - camController.cam.transform.position);
			
			//draw debug ray
			Debug.DrawRay (camController.cam.transform.position, targetPosition, Color.blue);
			
			//Cast to see if anything is between us and target (nothing new is faded while the player is not visible)
			fadeHits = GetComponent<Renderer>().isVisible ? Physics.RaycastAll (camController.cam.transform.position, targetPosition, targetPosition.magnitude, fadeLayer) : new RaycastHit[0];
			
			//unfade everything if anything was previously faded
			if(fadeHitCollider.Count > 0)
			{
				// Runs backwards so that removing the last entry keeps localIndex valid; the four
				// lists are kept parallel, one entry per faded renderer.
				for (int i = fadeHitCollider.Count; i > 0; i--)
				{
					int localIndex = (i-1);
					
					// Each entry restores the one renderer it faded, from that renderer's own shader and
					// alpha.
					Renderer rendFade = fadeHitRenderer[localIndex];
					
					//change renderer properties
					if (rendFade)
					{
						rendFade.material.shader = fadeHitShader[localIndex];
						if (rendFade.material.HasProperty("_Color"))
						{
							float storedShader = fadeHitShaderAlpha[localIndex];
							Color storedColor = rendFade.material.color;
							storedColor.a = storedShader;
							rendFade.material.color = storedColor;
						}
					}
					
					//clear this hit from lists and continue
					fadeHitRenderer.RemoveAt(fadeHitRenderer.Count - 1);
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
						fadeHitRenderer.Add(rends[k]);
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
