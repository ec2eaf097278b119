using UnityEngine;

/// <summary>
/// Path-following zombie that chases the object named "Player" and stops moving once its ZombieLive
/// component has counted more than five hits.
/// </summary>
[RequireComponent (typeof (Seeker))]
public class SmoothlyZombie : AIPath {
	
	public Animation anim;
	public float sleepVelocity = 0.4F;
	public float animationSpeed = 0.2F;
	
	/** Effect which will be instantiated when end of path is reached.
	 * \see OnTargetReached */
	public GameObject endOfPathEffect;
	
	protected Vector3 lastTarget;
	
	
	// Use this for initialization
	public void Start () {
		target = GameObject.Find("Player").transform;
		anim = animation;
		// Walk sits on a higher layer so that blending it in takes weight over the idle clips.
		anim["Zombie_Walk01"].layer = 10;
		anim.Play("Zombie_Idle01");
		anim.Play("Zombie_Walk01");
		anim.Play("Zombie_Idle02");
		
		// Idle clips clamp at their end and play at zero speed, so each holds its last frame.
		anim["Zombie_Idle01"].wrapMode = WrapMode.ClampForever;
		anim["Zombie_Idle01"].speed = 0;
		anim["Zombie_Idle01"].normalizedTime = 1	;
		
		anim["Zombie_Idle02"].wrapMode = WrapMode.ClampForever;
		anim["Zombie_Idle02"].speed = 0;
		anim["Zombie_Idle02"].normalizedTime = 1	;
		
		base.Start ();
	}
	
	/** Instantiates #endOfPathEffect when the target is reached.
	 * The effect is only instantiated if the distance between the effect and the previous one is
	 * more than one unit.
	 */
	public override void OnTargetReached () {
		if (endOfPathEffect != null && Vector3.Distance (tr.position, lastTarget) > 1) {
			Instantiate (endOfPathEffect, tr.position, tr.rotation);
			lastTarget = tr.position;
		}
	}
	
	public override Vector3 GetFeetPosition () {
		return tr.position;
	}
	
	protected void Update () {
		
		// Movement and walk blending run only while hits are five or fewer.
		if (GetComponent<ZombieLive>().hit <= 5) {
			Vector3 vel;
			if (canMove) {
				Vector3 dir = CalculateVelocity (GetFeetPosition());
				
				//Rotate towards targetDirection (filled in by CalculateVelocity)
				if (targetDirection != Vector3.zero) {
					RotateTowards (targetDirection);
				}
				
				// Squared lengths avoid a square root; a 0.4 threshold compares against 0.16.
				if (dir.sqrMagnitude > sleepVelocity*sleepVelocity) {
					//If the velocity is large enough, move
				} else {
					//Otherwise, just stand still (this ensures gravity is applied)
					dir = Vector3.zero;
				}
				
				if (navController != null) {
					navController.SimpleMove (GetFeetPosition(), dir);
				} else if (controller != null) {
					controller.SimpleMove (dir);
				} else {
					Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject");
				}
				vel = navController != null ? dir : controller != null ? controller.velocity : Vector3.zero;
			} else {
				vel = Vector3.zero;
			}
			
			// Local forward speed drives the walk rate; for example, 5 units per second times 0.2
			// gives playback speed 1.
			var avel = tr.InverseTransformDirection (vel);
			if (vel.sqrMagnitude <= sleepVelocity*sleepVelocity) {
				
				anim.Blend("Zombie_Walk01", 0, 0.2f);
			} else {
				anim.Blend("Zombie_Walk01", 1, 0.2f);
				anim["Zombie_Walk01"].speed = avel.z * animationSpeed;
			}
		} else {
			StopAllCoroutines();
		}
	}
}
