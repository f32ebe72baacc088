// Stand-ins for an add-on's components that StatusSniper names only as field types: empty components.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour { }

public class AS_RagdollReplace : MonoBehaviour { }
