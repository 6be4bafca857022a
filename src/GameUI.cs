/*
 * Draws a score and wave HUD from the GameManager, plus a pause menu toggled by Escape or the
 * Pause button. While the menu is shown, timeScale is held at 0. QUIT destroys the persistent
 * GameManager before loading Mainmenu.
 */
using UnityEngine;

[System.Serializable]
public class GameUI : MonoBehaviour 
{
	
	public GUISkin skin ; 

	private GameManager gameManager ;
	
	private bool showmainmenu ;
	
	public LabelText TextLabel;
	
	public AudioClip menuSound ; 

	
	// Use this for initialization
	public void Start () 
	{
	
		if(FindObjectOfType(typeof(GameManager)))
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		
		if(GetComponent(typeof(LabelText)))
		TextLabel = GetComponent(typeof(LabelText)) as LabelText ;

	} 
	
	// Update is called once per frame
	public void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
				PauseGame();
	}
	
	/// <summary>
	/// Only flips the flag; OnGUI draws the menu or the Pause button on its next call.
	/// </summary>
	public void PauseGame()
	{
		if(!showmainmenu)
			showmainmenu = true;
		else
			showmainmenu = false;
	}
	
	
	public void OnGUI()
	{
		
		if(gameManager)
		{
		
		if(skin)
			GUI.skin = skin;
		
		// These settings change the shared skin, so later labels inherit them unless they are set
		// again.
		GUI.skin.label.fontSize=25;
		GUI.skin.label.alignment =TextAnchor.UpperLeft;
		GUI.Label(new Rect(100,100,300,30),"SCORE "+gameManager.Score);
		
		
		GUI.skin.label.fontSize=15;
		GUI.skin.label.alignment =TextAnchor.UpperLeft;
		GUI.Label(new Rect(100,140,300,30),"WAVE "+gameManager.Wave);
		}
	if(showmainmenu)
	{
		
		// Set on every OnGUI call while the menu is open; the else branch restores 1, so resuming
		// needs no extra step.
		Time.timeScale = 0;
		
		GUI.Box(new Rect(0,Screen.height/2-60,Screen.width,180), "Mainmenu");
		Screen.lockCursor = false;
		
		GUI.skin.label.fontSize=25;
		if (GUI.Button(new Rect(Screen.width/2-150,Screen.height/2,300,40), "RESUME")){
			AudioSource.PlayClipAtPoint(menuSound,Vector3.zero);
			showmainmenu = false;
		}
		if (GUI.Button(new Rect(Screen.width/2-150,Screen.height/2+50,300,40), "QUIT"))
		{
			AudioSource.PlayClipAtPoint(menuSound,Vector3.zero);
			// The GameManager survives scene loads, so it is destroyed here rather than carried
			// into Mainmenu with its score.
			if(FindObjectOfType(typeof(GameManager)))
				Destroy(((GameManager)FindObjectOfType(typeof(GameManager))).gameObject);
			showmainmenu = false;
			Application.LoadLevel("Mainmenu");
		}
			
	}else
	{
			
			
	Time.timeScale = 1;
			
	if (GUI.Button(new Rect(Screen.width/2-100,20,200,30), "Pause"))
		PauseGame();
		
	}
		
	}
	
	
	public void ShowMessage(string text , float time)
	{
		
		TextLabel.DrawTextCenterScreen(text,time);
		
	}
	
	
	
}
