/*
 * Spawns enemies down a four-walled shaft as the player descends. StartSequence opens a run in
 * phase 1 and idles until the final wave is placed or StopSequence sets phase 2, then resets to
 * phase 0. Each StepSequence call, fed the current depth, fills at most one spawn slot.
 * DeployEnemy hangs clones on the wall anchors that Start looks up, so Start must run before any
 * deployment.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyMother : MonoBehaviour {

	public GameObject itsEnemyRing;
	public GameObject itsEnemyMini;
	public GameObject itsEnemyDome;
	public GameObject itsEnemyTurner;
	public GameObject itsEnemyCorn;
	public GameObject itsEnemyHedron;
	public GameObject itsEnemyCenter;
	public GameObject itsEnemyNeedle;
	public GameObject itsEnemySector;
	public GameObject itsEnemyBridge;
	public GameObject itsEnemyPole;
	public GameObject itsEnemyUpipe;
	public GameObject itsEnemyLid;
	public GameObject itsEnemyDisc;
	public GameObject itsEnemyWiper;
	public GameObject itsEnemyDrill;
	public GameObject itsEnemyRoter;
	public GameObject itsEnemyBoxer;
	public GameObject itsEnemyBoss;
	public GameObject itsGoal;
	public GameObject itsBottom;

	/// <summary>
	/// Filled in Start from ShaftAnchorE, S, W and N in that order; DeployEnemy's wall index picks
	/// one.
	/// </summary>
	private Transform[] itsAnchorsTransform;
	/// <summary>
	/// StepSequence acts only in phase 1.
	/// </summary>
	private int itsPhase;
	private float itsDepth;
	/// <summary>
	/// Depth of the next spawn slot; it starts at 30 and rises by 2 per call, so it stays even.
	/// </summary>
	private float itsTargetDepth;

	public virtual void Awake () {
		itsPhase = 0;
		itsDepth = 0;
	}

	public virtual void Start () {
		Transform theShaftTransform;
		theShaftTransform = transform.Find("ShaftAnchor");
		itsAnchorsTransform = new Transform[ 4 ];
		itsAnchorsTransform[ 0 ] = theShaftTransform.Find("ShaftAnchorE");
		itsAnchorsTransform[ 1 ] = theShaftTransform.Find("ShaftAnchorS");
		itsAnchorsTransform[ 2 ] = theShaftTransform.Find("ShaftAnchorW");
		itsAnchorsTransform[ 3 ] = theShaftTransform.Find("ShaftAnchorN");
	}

	public virtual IEnumerator StartSequence() {
		if( itsPhase == 0 ) {

			EnemyAction.itsCountStat = 0;
			EnemyAction.itsPointStat = 0;

			itsPhase = 1;
			itsDepth = 0;
			itsTargetDepth = 30;
			while( itsPhase == 1 ) yield return new WaitForSeconds( 1 );
			itsPhase = 0;
			itsDepth = 0;
		}
	}

	public virtual void StepSequence( float theDepth ) {
		if( itsPhase == 1 ) {
			itsDepth = theDepth;
			// Keeps spawns up to 41 units ahead. At depth 0 this fills slots 30 through 40, one
			// per call, then waits for the depth to grow.
			if( itsTargetDepth < itsDepth + 41 ) {
				int theIndex;
				float theOffset;

				// Because the target is even, this runs once, at 454, right after the 452 slot. It
				// places the boss at the depth GetBossDepth reports, plus the goal and the bottom,
				// then ends spawning.
				if( itsTargetDepth > 452 ) {
					DeployEnemy( itsEnemyCorn, 454, 0,  2 );
					DeployEnemy( itsEnemyCorn, 454, 0,  0 );
					DeployEnemy( itsEnemyCorn, 454, 0, -2 );
					DeployEnemy( itsEnemyCorn, 454, 1,  2 );
					DeployEnemy( itsEnemyCorn, 454, 1,  0 );
					DeployEnemy( itsEnemyCorn, 454, 1, -2 );
					DeployEnemy( itsEnemyCorn, 454, 2,  2 );
					DeployEnemy( itsEnemyCorn, 454, 2,  0 );
					DeployEnemy( itsEnemyCorn, 454, 2, -2 );
					DeployEnemy( itsEnemyCorn, 454, 3,  2 );
					DeployEnemy( itsEnemyCorn, 454, 3,  0 );
					DeployEnemy( itsEnemyCorn, 454, 3, -2 );
					DeployEnemy( itsEnemyBoss, 456, 1, 0 );

					DeployEnemy( itsGoal, 470, 3, 0 );
					DeployEnemy( itsBottom, 475.5f, 1, 0 );

					itsPhase = 2;
				}
				else if( itsTargetDepth > 450 ) {

					// Only slot 452 lands here: two hedrons per wall, at offsets 2 and -2.
					DeployEnemy( itsEnemyHedron, 452, 0,  2 );
					DeployEnemy( itsEnemyHedron, 452, 0, -2 );
					DeployEnemy( itsEnemyHedron, 452, 1,  2 );
					DeployEnemy( itsEnemyHedron, 452, 1, -2 );
					DeployEnemy( itsEnemyHedron, 452, 2,  2 );
					DeployEnemy( itsEnemyHedron, 452, 2, -2 );
					DeployEnemy( itsEnemyHedron, 452, 3,  2 );
					DeployEnemy( itsEnemyHedron, 452, 3, -2 );
				}
				else {

					// The int overload of Random.Range gives 0 to 7, folded to wall 0 to 3. The
					// offset draw of 0 to 5 folds to 0 to 2 and becomes -2, 0 or 2; for example, 4
					// folds to 1 and gives 0.
					theIndex = Mathf.FloorToInt( Mathf.Repeat( Random.Range(0, 8), 4 ) );
					theOffset = ( Mathf.Floor( Mathf.Repeat( Random.Range(0, 6), 3 ) ) - 1 ) * 2;

					// Slots ending in 2, 4, 6 or 8 get a regular enemy by depth; for example, 152
					// gives a dome and 302 a turner. Multiples of ten get their block's special
					// enemy.
					if( Mathf.Repeat( itsTargetDepth, 10 ) > 1 ) {
						if( itsTargetDepth > 300 ) DeployEnemy( itsEnemyTurner, itsTargetDepth, theIndex, theOffset );
						else if( itsTargetDepth > 150 ) DeployEnemy( itsEnemyDome, itsTargetDepth, theIndex, theOffset );
						else DeployEnemy( itsEnemyMini, itsTargetDepth, theIndex, theOffset );
					}
					else {

						// For example, slot 30 gives block 3 and a ring on wall 1, and slot 450
						// gives block 45 and a ring on every wall.
						int theDepthBlock = Mathf.FloorToInt( itsTargetDepth / 10 );
						switch( theDepthBlock ) {
						case   3 : DeployEnemy( itsEnemyRing, itsTargetDepth, 1, 0 ); break;
						case   4 :
						case   6 :
						case   8 :
						case  13 :
						case  12 :
						case  11 : DeployEnemy( itsEnemyNeedle, itsTargetDepth, theIndex, 0 ); break;
						case 7 :
						case 9 :
						case 5 : DeployEnemy( itsEnemyCenter, itsTargetDepth, 0, 0 ); break;
						case 43:
						case 41:
						case 40:
						case 38:
						case 36: DeployEnemy( itsEnemyRoter, itsTargetDepth, theIndex, theOffset ); break;
						case 42:
						case 44: DeployEnemy( itsEnemyBoxer, itsTargetDepth, theIndex, 0 ); break;
						case 21:
						case 22:
						case 23:
						case 24: DeployEnemy( itsEnemyBridge, itsTargetDepth, theIndex, 0 ); break;
						case 14:
						case 29: DeployEnemy( itsEnemyPole, itsTargetDepth, theIndex, 0 ); break;
						case 10:
						case 20:
						case 25:
						case 35: DeployEnemy( itsEnemyUpipe, itsTargetDepth, theIndex, 0 ); break;
						case 16:
						case 17:
						case 26:
						case 27:
						case 28: DeployEnemy( itsEnemyDisc, itsTargetDepth, theIndex, -2 ); break;
						case 31:
						case 32:
						case 33:
						case 34: DeployEnemy( itsEnemyWiper, itsTargetDepth, theIndex, -4 ); break;
						case 15:
						case 30: DeployEnemy( itsEnemyLid, itsTargetDepth, theIndex, 0 ); break;
						case 18:
						case 19: DeployEnemy( itsEnemySector, itsTargetDepth, theIndex, 0 ); break;
						case 37:
						case 39: DeployEnemy( itsEnemyDrill, itsTargetDepth, theIndex, 0 ); break;
						case 45: DeployEnemy( itsEnemyRing, itsTargetDepth, 0, 0 );
								 DeployEnemy( itsEnemyRing, itsTargetDepth, 1, 0 );
								 DeployEnemy( itsEnemyRing, itsTargetDepth, 2, 0 );
								 DeployEnemy( itsEnemyRing, itsTargetDepth, 3, 0 );  break;
						// A block with no case only prints its depth.
						default: print( itsTargetDepth ); break;
						}
					}
				}

				itsTargetDepth += 2;

			}
		}
	}

	public virtual void StopSequence() {
		// Ends spawning early; StartSequence notices on its next poll.
		if( itsPhase == 1 ) itsPhase = 2;
	}

	/// <summary>
	/// The clone keeps its prefab's pose except that y becomes minus the depth and x the offset.
	/// Assigning the parent preserves the world pose and rewrites the local values, so the saved
	/// values are written back as local ones relative to the anchor.
	/// </summary>
	private void DeployEnemy( GameObject theEnemy, float theDepth, int theWallIndex, float theOffset ) {
		Transform theTransform;
		theTransform = Instantiate( theEnemy ).transform;

		Vector3 thePosition;
		thePosition = theTransform.position;
		thePosition.y = -theDepth;
		thePosition.x = theOffset;

		Vector3 theFacingRot;
		theFacingRot = theTransform.eulerAngles;

		theTransform.parent = itsAnchorsTransform[ theWallIndex ];

		theTransform.localPosition = thePosition;
		theTransform.localEulerAngles = theFacingRot;
	}

	/// <summary>
	/// Matches the depth at which StepSequence places the boss.
	/// </summary>
	public virtual float GetBossDepth() {
		return 456;
	}
}
