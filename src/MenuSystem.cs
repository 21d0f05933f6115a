/*
 * Derives from Singleton<MenuSystem> and adds no members of its own.
 */
using UnityEngine;

public class MenuSystem : Singleton<MenuSystem>
{
	

}
