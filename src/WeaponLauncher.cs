/*
 * Shoot spawns a copy of BulletPrefab at this object's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class WeaponLauncher : MonoBehaviour
{
	public GameObject BulletPrefab;

	public void Shoot()
	{
		Instantiate(BulletPrefab, transform.position, transform.rotation);
	}
}
