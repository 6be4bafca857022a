/*
 * On Start, one ray is cast forward up to Raylength units and the bullet is destroyed after
 * LifeTime seconds. A hit on an object with a different tag whose root is tagged "Robot" lowers
 * that root's Status Hp by Damage and spawns ParticleHit[0] at the hit point.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour {
	public GameObject[] ParticleHit;
	public string[] HitTagLists;
	public int LifeTime;
	public int Raylength;
	public int Damage;
	public int ForceHit;
	private int Count;

	public Bullet() {
		LifeTime = 3;
		Raylength = 100;
		Damage = 100;
		ForceHit = 1000;
	}

	public virtual void HitTarget(RaycastHit hit) {
		if (hit.collider.gameObject.transform.root.gameObject.tag == "Robot") {
			// SendMessage goes to this bullet's own components, so Damage_The_Object below
			// receives the hit root object.
			SendMessage("Damage_The_Object", hit.collider.gameObject.transform.root.gameObject);
			Instantiate(ParticleHit[0], hit.point, Quaternion.identity);
		}
	}

	public virtual void Start() {
		RayShoot();
		Destroy(gameObject, LifeTime);
	}

	public virtual void Update() {
		// Turns the bullet to face its flight direction.
		if (rigidbody)
			transform.forward = Vector3.Normalize(rigidbody.velocity);
	}

	public virtual void Damage_The_Object(GameObject target) {
		Status status = (Status)target.GetComponent(typeof(Status));
		if (status)
			status.Hp -= Damage;
	}

	public virtual void ParticleHitted(RaycastHit hit) {
	}

	public virtual void RayShoot() {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, Raylength) && hit.collider && hit.collider.tag != gameObject.tag) HitTarget(hit);
	}

	public virtual void Main() {
	}
}
