using UnityEngine;

/// <summary>
/// Set when an enemy touches a cube3 area; the first enemy to read it goes back to its patrol.
/// </summary>
public class AREASCRIPT : MonoBehaviour {
	public static bool checkme;
}
