using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens each menu from its prefab on top of those already open, and closes the top one.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
	// One prefab per GameManager.GameState, in the enum's order.
	public GameObject[] menuPrefabs;

	// Open menus, the top one last.
	public List<BaseMenu> menuStack = new List<BaseMenu>();

	/// <summary>
	/// A new copy is made at each opening, so the menu's Start runs every time it opens.
	/// </summary>
	public BaseMenu PushMenu(GameManager.GameState state)
	{
		GameObject menuObject = (GameObject)Instantiate(menuPrefabs[(int)state]);
		menuObject.name = menuPrefabs[(int)state].name;
		menuObject.SetActive(true);
		BaseMenu menu = menuObject.GetComponent<BaseMenu>();
		menuStack.Add(menu);
		Debug.Log("MenuManager: opened " + state);
		return menu;
	}

	public void PopMenu()
	{
		if (menuStack.Count == 0)
			return;
		BaseMenu menu = menuStack[menuStack.Count - 1];
		menuStack.RemoveAt(menuStack.Count - 1);
		Debug.Log("MenuManager: closed " + menu.name);
		Destroy(menu.gameObject);
	}
}
