using UnityEngine;

/// <summary>
/// The player's state. Health starts full and MiniTankAI drains it while the player is in range.
/// </summary>
public class PlayerProperties : MonoBehaviour {

	public static float playerHealth = 1000;
}
