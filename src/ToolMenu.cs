/*
 * Base tool menu that holds a progress bar and a pressed flag and offers virtual hooks for
 * subclasses; the default hooks only log a reminder.
 */
using UnityEngine;

public class ToolMenu : BaseMenu
{

	public UIProgressBar prorgressBar;

	public bool isToolPressed;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Returns false unless overridden, so the base class accepts no tool.
	/// </summary>
	public virtual bool CheckToolMode (ToolScript tool)
	{

		return false;
	}

	public virtual void showItem (GameObject itemObject)
	{
		Debug.Log ("Implementation Required in Child Class");
	}

	public virtual void hideItem (GameObject itemObject)
	{
		Debug.Log ("Implementation Required in Child Class");
	}

	public virtual void unselectMode ()
	{
		Debug.Log ("Implementation Required in Child Class");
	}


	public virtual void ToolHitsDestination ()
	{
		Debug.Log ("Implementation Required in Child Class");
	}

	public virtual void StartToolRubSound ()
	{
		Debug.Log ("Implementation Required in Child Class");
	}
}
