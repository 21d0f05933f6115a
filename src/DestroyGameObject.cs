/*
 * Destroys its own GameObject destroy_time seconds after Start runs.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
		public float destroy_time;

		void Start ()
		{
				Invoke ("DestroyThisObject", destroy_time);
		}
		void DestroyThisObject ()
		{
				Destroy (transform.gameObject);
		}
}
