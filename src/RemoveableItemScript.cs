using UnityEngine;

/// <summary>
/// Carries no state or logic, and its Start and Update are empty.
/// </summary>
public class RemoveableItemScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
