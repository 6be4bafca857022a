using UnityEngine;

[System.Serializable]
public class WaveManager : MonoBehaviour
{
	// Set in the scene; GameManager copies them each frame.
	public int WaveNum;
	public int NumEnemyInWaveMax;
}
