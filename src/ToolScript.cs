using UnityEngine;

/// <summary>
/// A tool that a ToolMenu checks in CheckToolMode.
/// </summary>
public class ToolScript : MonoBehaviour
{
}
