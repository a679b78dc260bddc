/*
 * Places and aims the attached camera every frame around a followed transform, picking one framing
 * routine from CameraMode (0 player-chosen, 1 cinematic) and its sub-mode. Update first eases the
 * shared orientation state (upV, toV, relativeX, relativeY) toward the player object. It then
 * calls the chosen routine with init true on the first frame after CamSet is cleared, and with
 * false after that. The routines share newTargetPosition, cross_ur, cross_fu, reset and isHome, so
 * one routine can start from values another left behind. Several of them cast a ray downward to
 * pin the camera 2 units above the ground.
 */
using UnityEngine;

[System.Serializable]
public class CameraControl : MonoBehaviour {
	public GameControl GCtrl;
	public Transform target;
	public Transform homeCam;
	public Transform secCam;
	public Transform bomb;
	public Transform rotateCam;

	/// <summary>
	/// y is a height and z is a negative distance, so routines multiply by -ThirdCam.z to get a
	/// positive 15-unit distance.
	/// </summary>
	public Vector3 ThirdCam = new Vector3(0,3.5f,-15);
	public Vector3 FPCam = new Vector3(0,1,-1);
	/// <summary>
	/// Per-second drift, set only by CompInit and applied by CineCamera and CompleteCamera; it
	/// stays zero until CompInit runs.
	/// </summary>
	public Vector3 FlyVel = Vector3.zero;
	
	public bool isLevel;
	public float camStartTime;
	public Vector3 toV;
	public Vector3 upV;
	public Vector3 targetV;
	public float relativeX;
	public float relativeY;
	public Vector3 newTargetPosition;
	public Vector3 lookat;
	int i;

	public Vector3 initRight;
	public Vector3 cross_ur;
	public Vector3 cross_fu;

	public Vector2 randXY;
	
	/// <summary>
	/// CameraMode 0 reads UICamMode (0 third person, 1 first person, 2 flyby or bomb tracking, 3
	/// orbit); CameraMode 1 reads CineCamMode (0 drift, 1 timed shots or flyby, 2 death orbit, 3
	/// low orbit).
	/// </summary>
	public int CameraMode;
	public int UICamMode = 1;
	public int CineCamMode;
	/// <summary>
	/// Seconds left to track bomb in UI flyby mode; Update counts it down and hands back to flyby
	/// at zero.
	/// </summary>
	public float TargetCamCount;
	
	/// <summary>
	/// Clearing CamSet makes the active routine run its init path on the next frame; CamChange is
	/// true for one frame, then false for at least one.
	/// </summary>
	public bool CamSet;
	public bool CamChange;
	public bool shake = false;
	public bool reset;
	public bool isHome;

	public Vector3 pivot = Vector3.zero;
	public RaycastHit hit;
	
	/// <summary>
	/// Index into the three comp arrays, cycled 0, 1, 2, 0 by CompleteCamera.
	/// </summary>
	int comp_i = 0;
	float[] compFOV;
	Vector3[] compPos;
	Vector3[] compLookat;
	Vector3[] compVel;
	/// <summary>
	/// Set to -1 before Start runs to mirror the timed shots left to right.
	/// </summary>
	public int compCamDir = 1;
	public Vector3[] compRot;
	float flyMax;

	void Awake () {
		// UI hideen one Layer
		float[] distances = new float[32];
		// Objects on layer 13 are culled past 8000 units; a zero entry leaves a layer at the
		// camera's far plane.
		distances[13] = 8000;
		GetComponent<Camera>().layerCullDistances = distances;  
		GetComponent<Camera>().layerCullSpherical = true;

		// Complete Camera Params
		compFOV = new float[] { 50.0f, 40.0f, 30.0f };
		compPos = new Vector3[3];
		compPos[0] = new Vector3(-0.2f,0,1);
		compPos[1] = new Vector3(-0.8f,0.3f,-0.5f);
		compPos[2] = new Vector3(1,0,-0.7f);
		compLookat = new Vector3[3];
		compLookat[0] = new Vector3(0.1f,0.2f,0);
		compLookat[1] = new Vector3(0,0.05f,-0.05f);
		compLookat[2] = new Vector3(0,0.08f,-0.7f);
		compVel = new Vector3[3];
		compVel[0] = new Vector3(-0.031f,0.00625f,-0.0625f);
		compVel[1] = new Vector3(0.05f,-0.02f,-0.05f);
		compVel[2] = new Vector3(0,0,0.125f);
		compRot = new Vector3[3];
		compRot[0] = new Vector3(1.25f,-1.88f,-0.31f);
		compRot[1] = new Vector3(-1.2f,-4f,0.85f);
		compRot[2] = new Vector3(0,0,0);
	}
	
	void Start () {
		// cross_fu is the player's horizontal right and cross_ur its horizontal forward, neither
		// normalized; both are zero if the player points straight up.
		cross_fu = Vector3.Cross(Vector3.up,GCtrl.player.transform.forward);
		cross_ur = Vector3.Cross(cross_fu, Vector3.up);
		// toV starts pointing behind the player, tipped toward level.
		toV = - Vector3.Normalize(GCtrl.player.transform.forward+0.3f*cross_ur);
		upV = target.up;
		relativeX = 0;
		relativeY = 0;
		randXY = 10.0f * Random.insideUnitCircle;
		
		// Complete Camera revise
		if (compCamDir == -1) {
			for (i = 0; i < compPos.Length; i ++) {
				// Flips the sideways part of position, look-at and velocity, and the yaw and roll
				// rates, so each shot plays out on the other side.
				compPos[i] = Vector3.Scale(compPos[i],new Vector3(-1,1,1));
				compLookat[i] = Vector3.Scale(compLookat[i],new Vector3(-1,1,1));
				compVel[i] = Vector3.Scale(compVel[i],new Vector3(-1,1,1));
				compRot[i] = Vector3.Scale(compRot[i],new Vector3(1,-1,-1));
			}
		}
	}
	
	void Update () {
#region Player Frame
		// toV
		upV = Vector3.Slerp(upV,GCtrl.player.transform.up,Time.deltaTime*3);
		toV = Vector3.Slerp(toV,- Vector3.Normalize(0.02f*GCtrl.player.GetComponent<Rigidbody>().velocity
		                    			   	   		 +GCtrl.player.transform.forward
		                    			   	   		 +0.3f*(1-GCtrl.player.aeroFactor)*GCtrl.player.cross_ur),Time.deltaTime*3);
		
		// relative
		relativeX += 0.2f*(GCtrl.player.relativeSpeed.x - relativeX);
		relativeY += 0.2f*(GCtrl.player.relativeSpeed.y - relativeY);
#endregion
#region Camera Mode
		// A missing setup or a pending reset raises CamChange for one frame; the next frame lowers
		// it.
		if (!CamChange && (!CamSet || reset))
			CamChange = true;
		else if (CamChange)
			CamChange = false;
		
		// secCam is on only in first-person UI mode and is switched only on CamChange frames.
		if (CamChange && secCam) {
			if (CameraMode == 0 && UICamMode == 1)
				secCam.gameObject.SetActive(true);
			else
				secCam.gameObject.SetActive(false);
		}

		if ( CameraMode == 0 ) {
			// UI control
			if (UICamMode == 0) { // third
				if (!CamSet) {
					ThirdPCamera(true);
					CamSet = true; 
				} else ThirdPCamera(false);
			} else if (UICamMode == 1) { // first
				if (!CamSet) {
					FPCamera(true);
					CamSet = true;
				} else FPCamera(false);
			} else if (UICamMode == 3) { // rotate
				shake = false;
				if (!CamSet) {
					RotateCamera(true);
					CamSet = true;
				} else RotateCamera(false);
			} else if (UICamMode == 2) { // flyby
				shake = false;
				if (TargetCamCount > 0) { // target
					// If the bomb has been destroyed, flyby starts at once and the frame ends
					// early, skipping the shake step.
					if (bomb == null) {
						TargetCamCount = 0;
						FlybyCamera(true);
						CamSet = true;
						return;
					}
					if (!CamSet) {
						TargetCamera(true);
						CamSet = true;
					} else TargetCamera(false);
					TargetCamCount -= Time.deltaTime; // range end
					if (TargetCamCount < 0) {
						TargetCamCount = 0;
						// Clearing CamSet makes flyby run its init path on the next frame.
						CamSet = false; 
						bomb = null;
					}
				} else {  // flyby
					if (!CamSet) {
						FlybyCamera(true);
						CamSet = true;
					} else FlybyCamera(false);
				}
			}
		} else if (CameraMode == 1) { // cinematic
			shake = false;
			if (CineCamMode == 0) { // normal
				if (!CamSet) {
					CineCamera(true);
					CamSet = true;
				} else CineCamera(false);
			} else if (CineCamMode == 1) { 
				// A near-still player (under 1 knot) gets the timed shot cycle; otherwise the
				// flyby view.
				if (GCtrl.player.knots < 1) {
					if (!CamSet) {
						CompleteCamera(true);
						CamSet = true;
					} else CompleteCamera(false);  // downed
				} else {
					if (!CamSet) {
						FlybyCamera(true);
						CamSet = true;
					} else FlybyCamera(false); // out
				}
			} else if (CineCamMode == 2) { // death
				if (!CamSet) {
					DeathCamera(true);
					CamSet = true;
				} else DeathCamera(false);
			} else if (CineCamMode == 3) { //sun
				if (!CamSet) {
					BombingCamera(true);
					CamSet = true;
				} else BombingCamera(false);
			}
		}
		
		// Rotate, flyby and cinematic modes clear shake. First- and third-person views set
		// rotation fresh each frame, so these ±0.1° offsets do not pile up there.
		if (shake) {
			transform.Rotate(Vector3.right, 0.1f*Mathf.Sin(51*Time.time));
			transform.Rotate(Vector3.up, 0.1f*Mathf.Sin(57*Time.time));
		}
#endregion

	}
	
	void OnGUI () { 
	} 
	
	public virtual void FPCamera( bool init  ) {
		if (init) GetComponent<Camera>().fieldOfView = 25;
		// FPCam is in the target's local axes: with (0,1,-1) that is 1 up and 1 back, with the
		// target's rotation.
		transform.position 
			= target.position + target.right * FPCam.x + target.up * FPCam.y + target.forward * FPCam.z;
		transform.rotation = target.rotation;
	}

	public virtual void ThirdPCamera( bool init  ) {
		newTargetPosition = target.position;
		if (init) GetComponent<Camera>().fieldOfView = 55;
		// With the defaults the camera sits 2.8 along upV and 15 along toV. The aim point is
		// raised 2.8 and moved against the smoothed relative speed, so the view swings with turns.
		transform.position = newTargetPosition + upV*0.8f*ThirdCam.y - toV*ThirdCam.z;
		newTargetPosition += 0.8f*ThirdCam.y * upV
				- 0.1f*(relativeX * transform.right + relativeY * transform.up);
		transform.LookAt(newTargetPosition,upV);
	}
	
	public virtual void TargetCamera( bool init ) {
		if (init) {
			// Torpedo or Bomb objects start from a fixed back-right-down direction; anything else
			// starts from the straight direction to the bomb.
			if (bomb.GetComponent<Torpedo>() != null ||
				bomb.GetComponent<Bomb>() != null ) {
				cross_ur = Vector3.Normalize(-0.7f*target.forward + 0.3f*target.right - 0.7f*Vector3.up);
			} else cross_ur = Vector3.Normalize(bomb.position - target.position);
			cross_fu = Vector3.Normalize(Vector3.Cross(cross_ur,Vector3.up));
			initRight = cross_fu;
		} else {
			if (bomb.GetComponent<Torpedo>() != null ||
				bomb.GetComponent<Bomb>() != null ) {
				// The direction eases toward the live bomb direction, at 0.7 per second for
				// Torpedo or Bomb and 1 otherwise.
				cross_ur = Vector3.Slerp(cross_ur,
				                         Vector3.Normalize(bomb.position - target.position),Time.deltaTime*0.7f	);
			} else cross_ur = Vector3.Slerp(cross_ur,
				                         Vector3.Normalize(bomb.position - target.position),Time.deltaTime*1);
			cross_fu = Vector3.Normalize(Vector3.Cross(cross_ur,Vector3.up));
			initRight = Vector3.Lerp(initRight,cross_fu,Time.deltaTime*1);
		}
		
		GetComponent<Camera>().fieldOfView = 40;
		// With z = -15, the aim point is 15 toward the bomb and the camera 18 away from it plus 9
		// along initRight, so the view looks past the target at the bomb.
		lookat = target.position - ThirdCam.z*1.0f*cross_ur;
		transform.position = target.position + ThirdCam.z*1.2f*(cross_ur + 0.5f*initRight);
		
		// A ray starting 400 above and running 402 down sets the height to 2 over the first
		// surface hit, which can also lower the camera.
		if (Physics.Raycast(transform.position+400*Vector3.up,-Vector3.up,out hit,402,528)) {
			transform.position = new Vector3(transform.position.x, hit.point.y+2, transform.position.z);
		}
		
		// rotate view center
		if (init) transform.LookAt(lookat,Vector3.up); // level
		else transform.LookAt(
			lookat,Vector3.Slerp(transform.up,Vector3.up,Time.deltaTime*0.5f));
		
		// rotate view
		transform.Rotate ( Vector3.right, 1.5f*Mathf.Sin(3.1f*Time.time) );
		// ±1.5° handheld sway on top of the look-at.
		transform.Rotate ( Vector3.up, 1.5f*Mathf.Sin(3.7f*Time.time) );
	}
	
	public virtual void CineCamera( bool init  ) {
		// The first frame starts at whatever newTargetPosition another routine left.
		if ( init ) transform.position = newTargetPosition;
		transform.position = transform.position + FlyVel*Time.deltaTime;
		if ( init ) transform.LookAt( target.position, Vector3.up );
		else transform.LookAt(target.position,Vector3.Slerp(transform.up,Vector3.up,Time.deltaTime*1.5f));
	}

	public virtual void RotateCamera( bool init  ) {
		if ( init ) GetComponent<Camera>().fieldOfView = 30;
		// rotateCam spins 10°/s, and the camera orbits 5.25 up and 22.5 out along
		// rotateCam.forward.
		rotateCam.Rotate ( 10*Vector3.up*Time.deltaTime ); // base rotate
		newTargetPosition = target.position;
		transform.position = newTargetPosition + 1.5f*(Vector3.up * ThirdCam.y - rotateCam.forward * ThirdCam.z);
		transform.LookAt( newTargetPosition, Vector3.up );
	}
	
	public virtual void BombingCamera( bool init  ) {
		if (init) GetComponent<Camera>().fieldOfView = 30;
		rotateCam.Rotate ( 10*Vector3.up*Time.deltaTime ); 
		newTargetPosition = target.position;
		// Orbits 22.5 out but 0.7 below the target, looking up at it.
		transform.position = newTargetPosition - 0.2f*Vector3.up * ThirdCam.y - 1.5f*rotateCam.forward * ThirdCam.z;
		transform.LookAt( newTargetPosition, Vector3.up );
	}
	
	public virtual void CompInit() {
		// A shot starting at shot 0 sits 15 along cross_ur and 3 against cross_fu from the player.
		CamChange = true; // Dof Change
		GetComponent<Camera>().fieldOfView = compFOV[comp_i];
		FlyVel = compVel[comp_i].x*GCtrl.player.cross_fu
						   + compVel[comp_i].y*Vector3.up
						   + compVel[comp_i].z*GCtrl.player.cross_ur;
		transform.position = GCtrl.player.transform.position
						   - ThirdCam.z*(compPos[comp_i].x*GCtrl.player.cross_fu
						   			   + compPos[comp_i].y*Vector3.up
						   			   + compPos[comp_i].z*GCtrl.player.cross_ur);
		transform.LookAt(GCtrl.player.transform.position
						- ThirdCam.z*(compLookat[comp_i].x*GCtrl.player.cross_fu
						   			   + compLookat[comp_i].y*Vector3.up
						   			   + compLookat[comp_i].z*GCtrl.player.cross_ur)
						 ,Vector3.up);
	}
	
	public virtual void CompleteCamera( bool init ) {
		
		if (init){
			// Uses fixedTime; each shot runs just over 8 seconds.
			camStartTime = Time.fixedTime;
			comp_i = 0;
			CompInit();
		}
		// FlyVel is scaled by 15 again here.
		transform.position = transform.position + -ThirdCam.z*FlyVel*Time.deltaTime;
		
		// Spin builds up, since only CompInit's LookAt resets the rotation.
		transform.Rotate(compRot[comp_i]*Time.deltaTime);
		
		if (Time.fixedTime - camStartTime > 8) {
			camStartTime = Time.fixedTime;
			comp_i ++;
			if (comp_i > 2)
				comp_i = 0;
			CompInit();
		}
	}
	
	public virtual void DeathCamera( bool init ) {
		if ( init ) GetComponent<Camera>().fieldOfView = 40;
		// Falls back to the player if the target has been destroyed.
		if ( target == null ) target = GCtrl.player.transform;
		rotateCam.Rotate ( 10*Vector3.up*Time.deltaTime ); // base rotate
		newTargetPosition = target.position;
		// Keeps the focus at least at y = 2.
		if (newTargetPosition.y < 2)
			newTargetPosition.y = 2;
		// The camera sits 9 up and 22.5 out from the focus, then pitches 3°.
		transform.position = newTargetPosition - 1.5f*ThirdCam.z*(0.4f*Vector3.up + rotateCam.forward);
		transform.LookAt( newTargetPosition, Vector3.up );
		
		transform.Rotate(Vector3.right, -3.0f);
	}
	
	public virtual void BombCamera() {
		// Only cross_ur is normalized here. The camera sits 4 above and 30 behind the target on
		// the horizontal, looking 10 below it.
		cross_fu = Vector3.Cross(Vector3.up,target.forward);
		cross_ur = Vector3.Cross(cross_fu, Vector3.up);
		cross_ur.Normalize();
		newTargetPosition = target.position - Vector3.up*10;
		transform.position = newTargetPosition + Vector3.up*14 - cross_ur*30;
		transform.LookAt( newTargetPosition, Vector3.up );
	}
	
	public virtual void FixedCamera( bool init ) {
		if (init || reset){
			// The camera is placed 500 ahead and 30 left of the target at 15° FOV. Past 410 units
			// reset is set, so the next call places it again.
			transform.position = target.position + 500*target.forward - 30*target.right;
			GetComponent<Camera>().fieldOfView = 15;
			if (Physics.Raycast(transform.position+500*Vector3.up,-Vector3.up,out hit,502,528)) {
				transform.position = new Vector3(transform.position.x, hit.point.y+2, transform.position.z);
			}
			reset = false;
		}
		transform.LookAt(target.position,Vector3.up);
		if (Vector3.Distance(transform.position,target.position) > 410)
			reset = true;
		
	}
	
	public virtual void FlybyCamera( bool init ) {
		// For example 50 knots gives 150; 20 knots gives 100 and 200 knots gives 400 after
		// clamping.
		flyMax = Mathf.Clamp(3*GCtrl.player.knots, 100, 400);
		// choose cameraPos
		if (init || reset) {
			// homeCam is used while isHome holds or when the target is within flyMax-10 of it;
			// otherwise the pivot is flyMax ahead along the flight and 30 left.
			if (isHome) {
				GetComponent<Camera>().fieldOfView = 20;
				pivot = homeCam.position;
			} else if ( homeCam != null &&
				!(Vector3.Distance(homeCam.position,target.position) >= flyMax-10 ) ) {
				GetComponent<Camera>().fieldOfView = 20;	
				pivot = homeCam.position;
				isHome = true;
			}
			
			if (!isHome) {
				GetComponent<Camera>().fieldOfView = 20;
				pivot = target.position - flyMax*toV
					- 30 * target.right;
			}
			randXY = 10.0f * Random.insideUnitCircle;
		}
		
		// The camera sits 80% of the way from target to pivot, so the target flies past until it
		// is over flyMax+10 away.
		transform.position = 0.2f*target.position + 0.8f*pivot;
			
		if (Physics.Raycast(transform.position+400*Vector3.up,-Vector3.up,out hit,402,528)) {
			transform.position = new Vector3(transform.position.x, hit.point.y+2, transform.position.z);
		}
		
		if (init || reset ) {
			transform.LookAt(target.position,Vector3.up);
			reset = false;
		} else transform.LookAt(target.position,
		                        Vector3.Slerp(transform.up,Vector3.up,Time.deltaTime*1.5f));
		
		if (Vector3.Distance(transform.position,target.position) > (flyMax + 10)) {
			reset = true;
			isHome = false;
		} else if (homeCam != null && !isHome &&
			!(Vector3.Distance(homeCam.position,target.position) >= flyMax-10)) {
			reset = true;
			isHome = true;
		}
		
		// Slow ±2° sway whose phases are picked again with each new pivot.
		transform.Rotate ( Vector3.right, 2*Mathf.Sin(0.31f*Time.time + randXY.x) );
		transform.Rotate ( Vector3.up, 2*Mathf.Sin(0.37f*Time.time + randXY.y) );
	}
}
