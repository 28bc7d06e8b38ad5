using UnityEngine;

[System.Serializable]
public class UI : MonoBehaviour {
	/// <summary>
	/// The number of enemies in the level, set in the scene; the enemies-left display counts down from it.
	/// </summary>
	public int allEnemy;
}
