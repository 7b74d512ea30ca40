using UnityEngine;

/// <summary>
/// It has no members, so attaching it changes nothing.
/// </summary>
public class starCounter : MonoBehaviour {
}
