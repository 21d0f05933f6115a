using UnityEngine;

/// <summary>
/// Base of every menu that MenuManager opens from a prefab.
/// </summary>
public class BaseMenu : MonoBehaviour
{
}
