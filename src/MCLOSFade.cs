using UnityEngine;

[System.Serializable]

public class MCLOSFade : MonoBehaviour 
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
	/// Runs once per component; Update depends on camController being found here, since it
	/// dereferences it with no null check.
	/// </summary>
	public virtual void Awake ()
	{
		camController = GetComponent("MasterCamera") as MasterCamera;
		
		//initialize tracked variables
		fadeHitCollider = new System.Collections.Generic.List<Collider>();
		fadeHitRenderer = new System.Collections.Generic.List<Renderer>();
		// The four lists stay parallel: entry i of each describes the same faded renderer, so
		// they must always be added and removed together.
		fadeHitShader = new System.Collections.Generic.List<Shader>();
		fadeHitShaderAlpha = new System.Collections.Generic.List<float>();
	}
	
	
	public virtual void Update ()
	{
		
		//define raycast start and end points
		Vector3 targetPosition = (camController.rotationObject.transform.position - camController.cam.transform.position);
		
		//draw debug ray
		Debug.DrawRay (camController.cam.transform.position, targetPosition, Color.green);
		
		//Cast to see if anything is between us and target
		fadeHits = Physics.RaycastAll (camController.cam.transform.position, targetPosition, targetPosition.magnitude, fadeLayer);
		
		//unfade everything if anything was previously faded
		if(fadeHitCollider.Count > 0)
		{
			// Walks backwards so that removing the last entry each pass keeps localIndex pointing
			// at the entry just restored.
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
			// Every frame all previous fades are undone first, then the current hits are faded
			// again, so an object that stays in the way is restored and refaded each frame.
			RaycastHit hit = fadeHits[j];
			
			//first extract renderer components, list them, then extract data into c# variable list
			System.Collections.Generic.List<Renderer> rends = new System.Collections.Generic.List<Renderer>();
			if (hit.collider.renderer)
				rends.Add (hit.collider.renderer);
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
					// Skipping needs an exact float match on alpha; an object faded by another
					// source to a different alpha is faded again.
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
					// Only alpha changes; the RGB of the material colour is kept.
					float storedAlpha = fadeOutAlpha;
					Color storedColor2 = rends[k].material.color;
					storedColor2.a = storedAlpha;
					rends[k].material.color = storedColor2;
				}
			}
		}
	}
}
