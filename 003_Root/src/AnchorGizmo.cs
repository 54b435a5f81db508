using UnityEngine;

/// <summary>
/// Marks a generated anchor object so the editor can draw it; it holds no state and runs no logic.
/// </summary>
public class AnchorGizmo : MonoBehaviour
{
}
