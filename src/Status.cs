using UnityEngine;

[System.Serializable]
public class Status : MonoBehaviour
{
	// The hit points of the player and of each robot.
	public int Hp = 100;
}
