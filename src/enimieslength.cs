using UnityEngine;

/// <summary>
/// GamePlay declares a field of this type and never uses it.
/// </summary>
public class enimieslength : MonoBehaviour {
}
