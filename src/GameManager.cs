/*
 * Tracks the score and wave count for the HUD, and copies wave data from a WaveManager each frame.
 * Once the player's Hp reaches zero, it fades out and loads the End scene, but only when a Fadein
 * component is attached.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager : MonoBehaviour 
{
	
	public int Score;
	
	public int Wave;
	public int EnemysCount;
	public WaveManager waveManager;
	public Status player;
	
	/// <summary>
	/// Cleared before End starts, so the coroutine is launched only once.
	/// </summary>
	private bool playing = false;
	
	public void Awake()
	{
		// Keeps this object across scene loads, so End can still call FadeIn after the End scene
		// has loaded.
		DontDestroyOnLoad (transform.gameObject);	
	}
	
	// Use this for initialization
	public void Start () 
	{	
	 	playing=true;
		
		
	 	Score = 0;
		Wave = 1;
		
		if(FindObjectOfType(typeof(WaveManager)))
		waveManager = (WaveManager)FindObjectOfType(typeof(WaveManager));
		
		 
	}
	
	public void AddScore(int score)
	{
		Score+= score;
	}
	
	
	// Update is called once per frame
	public void Update () 
	{
		if(waveManager)
		{
		Wave = waveManager.WaveNum;
		EnemysCount = waveManager.NumEnemyInWaveMax;
		}
		
		if(playing && player)
		{
		 if(player.Hp<=0)
		 {
		 	if(GetComponent(typeof(Fadein)))
		 	{
		 	
			 playing=false;
		 	StartCoroutine (End());
			} 	
		}
		
		}
	}

	
	
	public IEnumerator End()
	{
			((Fadein)GetComponent(typeof(Fadein))).FadeOut();
			yield return new WaitForSeconds(4);		
			Application.LoadLevel("End");
			((Fadein)GetComponent(typeof(Fadein))).FadeIn();
	}
	
	
}
