/*
 * Flies a rigidbody craft from button input, pushing through separate thruster bodies and at
 * offset points on its own body, and switches matching particle effects on and off. Each Update
 * first reads pitch and roll; past a small dead zone it pushes upward at an offset point, scaled
 * by the tilt. It then reads the Thrust, Forward, Backward, Right and Left buttons. Start must run
 * first to cache the ParticleSystem components that Update starts and stops.
 */
using UnityEngine;

// Ce script permet de simuler les déplacements à l'intérieur d'un //
//	"courant d'air" et permet des acrrobaties !	//

public class flying: MonoBehaviour{

	private	float				rotX,rotZ;
	private Vector3				offsetForce;
	
	/// <summary>
	/// Update needs a Rigidbody on each thruster object and a ParticleSystem on each particle
	/// object.
	/// </summary>
	public  GameObject			thrusterBL,thrusterBR,thrusterFL,thrusterFR,
								thrusterForwardBL,thrusterForwardBR,thrusterForwardFL,thrusterForwardFR,
								particleMainBL,particleMainBR,particleMainFL,particleMainFR,
								particleMoveForward,particleMoveBackward,
								particleRight1,particleRight2,particleLeft1,particleLeft2,
								particleStableFront,particleStableBack,particleStableLeft,particleStableRight;
	private ParticleSystem		pMainBL, pMainBR, pMainFL, pMainFR,
								pMoveForward,pMoveBackward,
								pRight1,pRight2,pLeft1,pLeft2,
								pStableFront,pStableBack,pStableLeft,pStableRight;
								
	private float				thrust;
	public  float				thrustPower, thrustStable,thrustTurn,thrustForward;
	
	void Start () {
 		// Get Particle Systems //
		pMainBL = (ParticleSystem)particleMainBL.GetComponent(typeof(ParticleSystem));
		pMainBR = (ParticleSystem)particleMainBR.GetComponent(typeof(ParticleSystem));
		pMainFL = (ParticleSystem)particleMainFL.GetComponent(typeof(ParticleSystem));
		pMainFR = (ParticleSystem)particleMainFR.GetComponent(typeof(ParticleSystem));
		pMoveForward = (ParticleSystem)particleMoveForward.GetComponent(typeof(ParticleSystem));
		pMoveBackward = (ParticleSystem)particleMoveBackward.GetComponent(typeof(ParticleSystem));
		pRight1 = (ParticleSystem)particleRight1.GetComponent(typeof(ParticleSystem));
		pRight2 = (ParticleSystem)particleRight2.GetComponent(typeof(ParticleSystem));
		pLeft1 = (ParticleSystem)particleLeft1.GetComponent(typeof(ParticleSystem));
		pLeft2 = (ParticleSystem)particleLeft2.GetComponent(typeof(ParticleSystem));
		pStableRight = (ParticleSystem)particleStableRight.GetComponent(typeof(ParticleSystem));
		pStableLeft = (ParticleSystem)particleStableLeft.GetComponent(typeof(ParticleSystem));
		pStableFront = (ParticleSystem)particleStableFront.GetComponent(typeof(ParticleSystem));
		pStableBack = (ParticleSystem)particleStableBack.GetComponent(typeof(ParticleSystem));
	}
	
	
	void Update () {
		
		//// Calculate tilt ////
		rotX = transform.eulerAngles.x;
		rotZ = transform.eulerAngles.z;
		
		// {-180 - 180} instead of {0 - 360}
		if(rotX > 180)rotX-=360;
		// For example, a pitch of 350 becomes -10, so the sign gives the direction and small tilts
		// either way read as small numbers.
		if(rotZ > 180)rotZ-=360;
		
		// activate "back wing" particle when tilted backward
		if(rotX < -6){	
			// Pitch beyond 6 degrees either way lifts at a point half a unit behind or ahead of
			// centre. For example, rotX -20 gives thrust 4 and a particle lifetime of 0.3, so both
			// force and effect grow with tilt.
			offsetForce = transform.position + 0.5f*-transform.forward;
			thrust = -rotX*0.2f;
			// The force points along world up whatever the craft's attitude.
			rigidbody.AddForceAtPosition(thrust*thrustStable*Time.deltaTime*Vector3.up,offsetForce);
			pStableBack.startLifetime= -rotX*0.015f;
			if(!pStableBack.isPlaying)pStableBack.Play();
		}else if(pStableBack.isPlaying)pStableBack.Stop();
		
		// activate "front wing" particle when tilted forward
		if(rotX > 6){	
			offsetForce = transform.position + 0.5f*transform.forward;
			thrust = rotX*0.2f;
			rigidbody.AddForceAtPosition(thrustStable*thrust*Time.deltaTime*Vector3.up,offsetForce);
			pStableFront.startLifetime= rotX*0.015f;
			if(!pStableFront.isPlaying)pStableFront.Play();
		}else if(pStableFront.isPlaying)pStableFront.Stop();
		
		
		// activate "right wing" particle, when tilted leftward
		if(rotZ < -3){	
			// Roll uses a tighter 3-degree dead zone and lifts half a unit toward transform.right;
			// the next block mirrors this on the other side.
			offsetForce = transform.position + 0.5f*transform.right;
			thrust = -rotZ*0.2f;
			rigidbody.AddForceAtPosition(thrustStable*thrust*Time.deltaTime*Vector3.up,offsetForce);
			pStableRight.startLifetime= -rotZ*0.015f;
			if(!pStableRight.isPlaying)pStableRight.Play();
		}else if(pStableRight.isPlaying)pStableRight.Stop();
		
		
		if(rotZ > 3){	
			offsetForce = transform.position + 0.5f*-transform.right;
			thrust = rotZ*0.2f;
			rigidbody.AddForceAtPosition(thrustStable*thrust*Time.deltaTime*Vector3.up,offsetForce);
			pStableLeft.startLifetime= rotZ*0.015f;
			if(!pStableLeft.isPlaying)pStableLeft.Play();
		}else if(pStableLeft.isPlaying)pStableLeft.Stop();
		
		
		//// Input ////
		if(Input.GetButton("Thrust")){
			// Each thruster object gets its own force along its local up; the back-right one is
			// scaled by 1.075.
			thrusterBL.rigidbody.AddForce(thrustPower*Time.deltaTime*thrusterBL.transform.up);
			thrusterBR.rigidbody.AddForce(thrustPower*Time.deltaTime*1.075f*thrusterBR.transform.up);
			thrusterFL.rigidbody.AddForce(thrustPower*Time.deltaTime*thrusterFL.transform.up);
			thrusterFR.rigidbody.AddForce(thrustPower*Time.deltaTime*thrusterFR.transform.up);
			
			// The isPlaying guards mean Play and Stop are called only when the state changes.
			if(!pMainBL.isPlaying)pMainBL.Play();
			if(!pMainBR.isPlaying)pMainBR.Play();
			if(!pMainFL.isPlaying)pMainFL.Play();
			if(!pMainFR.isPlaying)pMainFR.Play();
		}else{
			if(pMainBL.isPlaying)pMainBL.Stop();
			if(pMainBR.isPlaying)pMainBR.Stop();
			if(pMainFL.isPlaying)pMainFL.Stop();
			if(pMainFR.isPlaying)pMainFR.Stop();
		}
		if(Input.GetButton("Forward")){
			// Forward fires only the two rear forward thrusters; Backward below fires the front
			// pair at 0.7 strength, keeping the 1.075 factor on the right side.
			thrusterForwardBL.rigidbody.AddForce(thrustForward*Time.deltaTime*thrusterForwardBL.transform.up);
			thrusterForwardBR.rigidbody.AddForce(thrustForward*Time.deltaTime*1.075f*thrusterForwardBR.transform.up);
			
			if(!pMoveForward.isPlaying)pMoveForward.Play();
		}else if(pMoveForward.isPlaying)pMoveForward.Stop();
		
		if(Input.GetButton("Backward")){
			thrusterForwardFL.rigidbody.AddForce(thrustForward*Time.deltaTime*0.7f*thrusterForwardFL.transform.up);
			thrusterForwardFR.rigidbody.AddForce(thrustForward*Time.deltaTime*0.7f*1.075f*thrusterForwardFR.transform.up);
			
			if(!pMoveBackward.isPlaying)pMoveBackward.Play();
		}else if(pMoveBackward.isPlaying)pMoveBackward.Stop();
		
		if(Input.GetButton("Right")){
			// Two opposite forces act at diagonal corners: the front-left is pushed right at
			// double strength and the rear-right is pushed left. This gives a yaw torque plus a
			// net sideways push of one thrustTurn to the right.
			offsetForce = transform.position + 0.5f*transform.forward + 0.5f*-transform.right;
			rigidbody.AddForceAtPosition(thrustTurn*2*Time.deltaTime*transform.right,offsetForce);
			
			offsetForce = transform.position + 0.5f*-transform.forward + 0.5f*transform.right;
			rigidbody.AddForceAtPosition(thrustTurn*Time.deltaTime*-transform.right,offsetForce);
			
			if(!pRight1.isPlaying)pRight1.Play();
			if(!pRight2.isPlaying)pRight2.Play();
		}else{
			if(pRight1.isPlaying)pRight1.Stop();
			if(pRight2.isPlaying)pRight2.Stop();
		}
		if(Input.GetButton("Left")){
			// Same two points as Right, with the directions reversed.
			offsetForce = transform.position + 0.5f*transform.forward + 0.5f*-transform.right;
			rigidbody.AddForceAtPosition(thrustTurn*2*Time.deltaTime*-transform.right,offsetForce);
			
			offsetForce = transform.position + 0.5f*-transform.forward + 0.5f*transform.right;
			rigidbody.AddForceAtPosition(thrustTurn*Time.deltaTime*transform.right,offsetForce);
			
			if(!pLeft1.isPlaying)pLeft1.Play();
			if(!pLeft2.isPlaying)pLeft2.Play();
		}else{
			if(pLeft1.isPlaying)pLeft1.Stop();
			if(pLeft2.isPlaying)pLeft2.Stop();
		}
	}
}
