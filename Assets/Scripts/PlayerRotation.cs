using UnityEngine;

/// <summary>
/// The player's turret control; MiniTankAI holds fire while isPause is set.
/// </summary>
public class PlayerRotation : MonoBehaviour {

	public bool isPause;
}
