/*
 * Tracks a hittable weak point. Damage adds up, and once it passes durability the vital wounds the
 * parent's EnemyAction, spawns an explosion and destroys itself. Collider sizes are static fields
 * that each vital copies in Awake, so SetGameLevel only reaches vitals created afterwards.
 */
using UnityEngine;

[System.Serializable]
public class EnemyVital : MonoBehaviour {

	public GameObject itsExplosion;
	public float itsDurability;

	/// <summary>
	/// Looked up by the first vital to Start and shared by all later ones.
	/// </summary>
	[System.NonSerialized]
	static public PlayerDisplayManager itsPlayerDisplay;

	[System.NonSerialized]
	static public Vector3 itsColliderCenter = Vector3.zero;
	[System.NonSerialized]
	static public float itsColliderRadius = 0.06f;
	[System.NonSerialized]
	static public float itsColliderHeight = 0.12f;

	private float itsDamage;
	private bool isDestroyed;

	public virtual void Awake() {
		CapsuleCollider theCpslCollider;
		theCpslCollider = (CapsuleCollider)GetComponent( typeof(CapsuleCollider) );
		theCpslCollider.center = itsColliderCenter;
		theCpslCollider.radius = itsColliderRadius;
		theCpslCollider.height = itsColliderHeight;
		itsDamage = 0;
		isDestroyed = false;
	}

	public virtual void Start() {
		if( !itsPlayerDisplay ) itsPlayerDisplay = (PlayerDisplayManager)GameObject.Find( "PlayerDisplay" ).GetComponent( typeof(PlayerDisplayManager) );
	}

	public virtual void HitDamage( float theDamage ) {
		if( isDestroyed ) {
			itsPlayerDisplay.EnemyInfo( 0, 1 );
			return;
		}

		// Damage must strictly exceed durability; with durability 3 and hits of 1, the fourth hit
		// destroys the vital.
		itsDamage += theDamage;
		if( itsDamage > itsDurability ) {
			EnemyAction theEnemyAction;
			theEnemyAction = (EnemyAction)transform.parent.GetComponent( typeof(EnemyAction) );
			theEnemyAction.VitalWound();
			Instantiate( itsExplosion, transform.position, Quaternion.identity );
			Destroy( gameObject );
			// Destroy only takes effect at frame end, so this flag sends further hits in the same
			// frame to the early return.
			isDestroyed = true;
		}
	}

	static public void SetGameLevel( int theLevel ) {
		switch( theLevel ) {
		case 0 :
			itsColliderCenter = Vector3.up * 0.4f;
			itsColliderRadius = 0.5f;
			itsColliderHeight = 1;
			break;
		case 1 :
			itsColliderCenter = Vector3.up * 0.07f;
			itsColliderRadius = 0.2f;
			itsColliderHeight = 0.4f;
			break;
		case 2 :
			itsColliderCenter = Vector3.up * 0.01f;
			itsColliderRadius = 0.09f;
			itsColliderHeight = 0.18f;
			break;
		case 3 :
			itsColliderCenter = Vector3.zero;
			itsColliderRadius = 0.06f;
			itsColliderHeight = 0.12f;
			break;
		// Unknown levels fall back to the level 2 sizes.
		default:
			print( "Vital Level Error " + theLevel );
			itsColliderCenter = Vector3.up * 0.01f;
			itsColliderRadius = 0.09f;
			itsColliderHeight = 0.18f;
			break;
		}
	}
}
