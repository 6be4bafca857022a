[System.Serializable]
public class Bullet : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject[] ParticleHit;
	public string[] HitTagLists;
	public int LifeTime;
	public int Raylength;
	public int Damage;
	public int ForceHit;
	private int Count;

	public Bullet() {
		LifeTime = 3;
		Raylength = 100;
		this.Damage = 100;
		ForceHit = 1000;
	}

	public virtual void HitTarget(UnityEngine.RaycastHit hit) {
		UnityEngine.Collider hit_collider = hit.collider;
		// Tests the root's tag, so hitting any child collider of a robot counts.
		if (((UnityEngine.Component)((UnityEngine.Component)hit_collider).gameObject.transform.root).gameObject.tag == "Robot") {
			// The message goes to components on this bullet's own object, with the robot's root as
			// its argument.
			this.SendMessage("Damage_The_Object", ((UnityEngine.Component)((UnityEngine.Component)hit_collider).gameObject.transform.root).gameObject);
			// ParticleHit needs at least one entry; only the first is used.
			UnityEngine.GameObject _ = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ParticleHit[0], hit.point, UnityEngine.Quaternion.identity);
		}
	}

	public virtual void Start() {
		RayShoot();
		UnityEngine.Object.Destroy(((UnityEngine.Component)this).gameObject, (float)LifeTime);
	}

	public virtual void Update() {
		if ((bool)((UnityEngine.Object)((UnityEngine.Component)this).rigidbody))
			((UnityEngine.Component)this).transform.forward = UnityEngine.Vector3.Normalize(((UnityEngine.Component)this).rigidbody.velocity);
	}

	public virtual void Damage_The_Object(UnityEngine.GameObject target) {
		Status status = (Status)target.GetComponent(typeof(Status));
		if ((bool)((UnityEngine.Object)status))
			status.Hp -= Damage;
	}

	public virtual void ParticleHitted(UnityEngine.RaycastHit hit) {
	}

	public virtual void RayShoot() {
		UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
		// The ray is cast only once, from Start; colliders sharing the bullet's own tag are
		// skipped.
		if (UnityEngine.Physics.Raycast(((UnityEngine.Component)this).transform.position, ((UnityEngine.Component)this).transform.forward, out hit, Raylength) && (bool)((UnityEngine.Object)hit.collider) && ((UnityEngine.Component)hit.collider).tag != ((UnityEngine.Component)this).gameObject.tag) HitTarget(hit);
	}

	public virtual void Main() {
	}
}
