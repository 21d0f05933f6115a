/*
 * Drives a cart widget: clicking it emits its particles for one second, and public methods switch
 * its texture between two Resources images or change its draw depth. Each texture switch calls
 * MakePixelPerfect, so the widget resizes to the new image.
 */
using UnityEngine;

public class CartAnimationController : MonoBehaviour
{
		public GameObject cart_particle;

		void OnClick ()
		{
				cart_particle.GetComponent<ParticleEmitter> ().emit = true;
				Invoke ("StopCartParticles", 1f);
		}
		void StopCartParticles ()
		{
				cart_particle.GetComponent<ParticleEmitter> ().emit = false;
		}
		public void ChangeCart1Texture ()
		{
				transform.GetComponent<UITexture> ().mainTexture = Resources.Load ("cart/2") as Texture;
				transform.GetComponent<UITexture> ().MakePixelPerfect ();
                
		}

		public void ChangeCart2Texture ()
		{
				transform.GetComponent<UITexture> ().mainTexture = Resources.Load ("cart/1") as Texture;
				transform.GetComponent<UITexture> ().MakePixelPerfect ();
                
		}
		public void ChangedCartDepthForward ()
		{
				transform.GetComponent<UITexture> ().depth = 4;
        
		}
		public void ChangedCartDepthBack ()
		{
				transform.GetComponent<UITexture> ().depth = 10;
		}
}
