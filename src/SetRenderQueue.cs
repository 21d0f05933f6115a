using UnityEngine;
using System.Collections;

/// <summary>
/// It sets the render queue by getting the renderer component of a particular gameobject.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue; // The render Queue
	
	Material mMat; // Material clone that is made because of the render queue.
	
	Renderer ren;
	
	// Use this for initialization
	void Start () {
		
		ren = GetComponent<Renderer>();
		
		// This is just for the particle system.
		if(ren == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			
			if(ps != null)
			{
				ren = ps.GetComponent<Renderer>();
			}
		}
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A fresh copy every frame picks up changes to the shared material. The previous copy is
		// destroyed so that copies do not pile up.
		if(ren != null)
		{
			Material oldMat = mMat;
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
			if(oldMat != null)
				Destroy(oldMat);
		}
	}
	
	void OnDestroy()
	{
		if(mMat != null)
			Destroy(mMat);
	}
}
