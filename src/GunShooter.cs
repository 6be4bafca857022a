/*
 * Activates the gun saved under the Weapon preference. While F is held, it calls Shoot on that
 * gun's WeaponLauncher every frame.
 */
using UnityEngine;

[System.Serializable]
public class GunShooter : MonoBehaviour 
{
	
	public GameObject[] Guns;
		
	private bool Shooting = false;
	
	private int loopGun = 0;
	
	private int lastindex =0 ;
	
	public int SelectedGun = 0;

	public void Start () 
	{
		
	}
	
	public void Awake()
	{
		
		// The stored index is used unchecked, so it must lie within Guns.
		SelectedGun = PlayerPrefs.GetInt("Weapon",0);
		Guns[SelectedGun].SetActive(true);
	}

	
	
	// Update is called once per frame
	public void Update () 
	{
	
	if(Input.GetKey(KeyCode.F))
		Shoot();
			
	}
	
	public void Shoot()
	{
		
		
		GameObject go = Guns[SelectedGun].gameObject;
		
		((WeaponLauncher)go.GetComponent(typeof(WeaponLauncher))).Shoot();

	}
}
