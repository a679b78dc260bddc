/*
 * Flies one aircraft as a Target subclass, driven by the player, by a recorded replay, or by an AI
 * state routine. Each physics step, FixedUpdate first calls UpdateControl, which only writes the
 * control fields (throttle, joystick, gunOn, bombdrop, gearMove). The rest of the step turns those
 * fields into velocity-change forces and mass-scaled torques on the Rigidbody, and also handles
 * gear, wheels, weapons, water contact and death. Update then eases the control surfaces toward
 * the joystick and moves the player's predicted bomb-impact marker. Several methods reuse the i
 * field as their loop counter. Player inputs are recorded each step so SaveReplay and LoadReplay
 * can store and replay them in one fixed field order.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class Airplane : Target{
	/// <summary>
	/// Index 0 is enabled while the gear is up and index 1 while it is down; for the player, an
	/// optional index 2 takes over from index 1 when the gear is down.
	/// </summary>
	public MeshCollider[] collisions;
	public Transform AroneL;
	public Transform AroneR;
	public Transform Rudder;
	public Transform RudderR;
	public Transform Vator;
	public Transform VatorR;
	/// <summary>
	/// One entry per Gun; a gun fires on the step where bulletCount, which cycles 0 to 4, equals
	/// its entry, so only values 0 to 4 ever fire.
	/// </summary>
	public int[] gunCount;
	public Transform[] Gun;
	public Transform[] GunFire;
	/// <summary>
	/// Only y and z are read, as offsets along transform.up and transform.forward, for bombs and
	/// torpedoes.
	/// </summary>
	public Vector3 BombRack = new Vector3(0,-1.5f,0);
	/// <summary>
	/// x flips sign before every rocket, so launches alternate sides; y is the offset along
	/// transform.up.
	/// </summary>
	public Vector3 RocketRack = new Vector3(3,-1,0);
	public Vector3 ThirdCam = new Vector3 (0,3.5f,-15);
	public Vector3 FPCam = new Vector3 (0,1f,-1);
	/// <summary>
	/// On a ground respawn, y raises the plane and x is added to its pitch angle.
	/// </summary>
	public Vector3 GroundOffset = new Vector3(-10,1.5f,1);
	/// <summary>
	/// Only components 1 and 2 are read, as up and forward offsets for tire smoke.
	/// </summary>
	public Vector3 tireOffset = new Vector3(0,-2,1);
	public Vector3 CoM = Vector3.zero;
	/// <summary>
	/// CoMLand becomes the Rigidbody's centre of mass while the gear is down; CoM is used while it
	/// is up.
	/// </summary>
	public Vector3 CoMLand = new Vector3(0,-1f,0);
	public Transform Hook;
	public Transform shadow;
	public Bullet bullet;
	public Bullet iBullet;
	public int bStrength = 10;

	public GameObject bomb;
	public GameObject rocket;
	public GameObject torpedo;

	public Animation anim;

	public Transform[] trail;
	public Material trailMat;
	public Material trailMatO;
	public Shader trailShader;
	public float trailStrenth;

	public GameObject splash;
	public GameObject tireSmoke;
	public bool isWater;
	public bool isSeaplane;
	public Transform[] floats;

	public AntiAir[] antiAir;

	public float agilAdjust = 1.0f;
	/// <summary>
	/// aeroF_1 and aeroF_2 give the lift factor clamp01(aeroF_1*(forwardSpeed-aeroF_2)); with the
	/// defaults, 65 m/s gives 0.01*50 = 0.5. aeroF_3 scales the drag against local velocity.
	/// </summary>
	public float aeroF_1 = 0.01f;
	public float aeroF_2 = 15f;
	public float aeroF_3 = 0.3f;
	public float aeroPower = 1.0f;
	public float aeroFlap = 0.4f;
	public float aeroNoFlap = 0.2f;
	public float aeroRow = 4f;
	public float aeroYaw = 2f;
	public float aeroPitch = 3f;
	public float aeroLevelR = 1.2f;
	public float aeroLevelP = 1.5f;
	public float aeroDrag = 1f;
	public float aeroDead = 0.5f;
	public float aeroTaxiLean = 0.1f;
	public float aeroMult = 30f;


	public float throttle;	
	/// <summary>
	/// x is roll with coordinated yaw, y is pitch, z is rudder. FixedUpdate clamps x and y to ±0.5
	/// before using them.
	/// </summary>
	public Vector3 joystick = Vector3.zero;
	public bool gunOn;
	public bool gunOnLast;
	public bool bombdrop;
	public bool gearMove;

	public Vector2 calibrate = new Vector2(-0.7071f,-0.7071f);
	public Vector3 relativeSpeed = Vector3.zero;

	/// <summary>
	/// 1 is up, 2 is down, -1 is retracting and -2 is extending; the negative states settle once
	/// the gear animation stops.
	/// </summary>
	public int gearState = 1;

	public float aeroFactor;
	public float aeroFactorTorq;

	public float waterFactor;
	public int knots;
	public int feet;

	public float height;

	public Vector3 temp_acc;

	public Vector3 addForce = Vector3.zero;
	public Vector3 addTorq = Vector3.zero;

	/// <summary>
	/// bulletCount cycles 0 to 4 and paces the guns. bombCount is the secondary-weapon cooldown in
	/// physics steps, and a new shot is allowed only at 0.
	/// </summary>
	public int bulletCount;
	public int bombCount;
	public int rocketAmmo = 4;
	public bool isHooked;
	public Vector3 hookPos;

	public bool isArcade = true;
	public bool isAI;
	public bool isMenu;

	public Vector3 cross_uu;
	public Vector3 cross_ur;
	public Vector3 cross_ff;
	public Vector3 cross_fu;
	public Vector3 cross_rr;

	public float groundAV;
	public float levelDot;

	public int i;
	public int j;

	public RaycastHit hit;

	public bool gunOnTouch;
	public bool gunOnPC;

	public AudioClip G;
	public AudioClip Gr;
	public AudioSource GAudio;
	public AudioClip E;
	public AudioSource EAudio;
	public float EPitch = 0.7f;

	public bool grounded;

	public int sec_weapon = 1;	// 0-none;1-rocket;2-torpedo;3-bomb;5-tinybomb

	public float[] spec;
	public int ai_state;
	public int next_state;
	public int sub_state;
	public float ai_strenthR = 0.25f;
	public float ai_strenthP = 0.05f;
	public float ai_initSpeed = 50f;
	public bool kamikaze;

	public Transform enemy;
	public Transform[] waypoint;
	public Transform rebornPoint;
	public int wp_i;
	public Transform leader;
	public float chaseDistance = 100f;


	public Vector3 pullup;
	public Vector3 breakVector;
	public int takeoffDelay;
	public int bombingCount;
	public int evadeCount;
	public int rebornCount;
	bool bombkey;
	bool CamKey;
	bool switchKey;
	public Vector3 wpv;
	public float mag;

	/// <summary>
	/// One PlaneControl per player physics step, capped at ReplayMax entries; it is allocated in
	/// Start before LoadReplay fills it.
	/// </summary>
	PlaneControl[] replay;
	public int replay_i;
	public int total_i;
	int ReplayMax = 108000;
	public Transform[] wheel;
	public WheelCollider[] wCollider;
	/// <summary>
	/// Per-wheel suspension offset; it is kept at 0 or below and moves the wheel mesh along
	/// susAxis.
	/// </summary>
	public float[] susPosition;
	public float susSum;
	public Vector3 susAxis = Vector3.right;
	public int touchDown;
	Vector3 wPos;
	Quaternion wQuat;
	float wRadius;
	/// <summary>
	/// Smoothed control-surface angles in degrees, eased toward joystick*60 in Update.
	/// </summary>
	Vector3 localE = Vector3.zero;

	/// <summary>
	/// Stores the four raw stats, then derives the flight and combat values from them.
	/// </summary>
	public override void InitSpec(float spec0 ,float spec1 ,float spec2 ,float spec3){
		spec [0] = spec0;	// power
		spec [1] = spec1;	// agility
		spec [2] = spec2;	// maxblood
		spec [3] = spec3;	// weaponstrength
		InitSpec ();
	}
	/// <summary>
	/// Derives tuning from spec. For example, agility 0.5 with agilAdjust 1 gives b = 2*(0.1+0.4) =
	/// 1, so roll is 8, yaw 2 and pitch 4. Health is spec[2]^1.5*1200, so 4 gives 9600; weapon
	/// strength 1 gives bStrength 40.
	/// </summary>
	public override void InitSpec(){
		aeroPower = 0.4f + 1.0f * spec [0];
		float b = 2 * agilAdjust * (0.1f + spec [1] * 0.8f);
		aeroRow = 8 * b;
		aeroYaw = 2 * b;
		aeroPitch = 4 * b;
		aeroDrag = 3.0f;
		if (isAI)
			aeroLevelR = 2.4f * b;
		else
			aeroLevelR = 2 * b;
		aeroLevelP = 0.2f * b;
		fullblood = (int)(Mathf.Pow (spec [2], 1.5f) * 1200);
		blood = fullblood;
		bStrength = (int)(Mathf.Pow (spec [3], 1.2f) * 40);

		// An AI plane whose last waypoint slot is empty gets the player's transform there, so
		// routines steering to that slot follow the player.
		if (isAI && waypoint.Length > 0 && waypoint[waypoint.Length-1] == null){
			GCtrl = (GameControl)FindObjectOfType (typeof(GameControl));
			waypoint [waypoint.Length - 1] = GCtrl.player.transform;
		}

		// Only non-AI owners overwrite their gun settings; AI planes keep the values set in the
		// Inspector.
		for (i = 0; i < antiAir.Length; i ++){
			if (!isAI){
				antiAir [i].range = 300;
				antiAir [i].accuracy = 0.9f;
				antiAir [i].aimSpeed = 0.5f;
				antiAir [i].strength = 3;
			}
		}
	}
	/// <summary>
	/// Puts the plane straight into the final gear-up state (1) without the -1 transition, starting
	/// the Takeoff clip at 2 s instead of at its start. Wheel colliders on layer 10 move to layer
	/// 2, and every suspension offset is reset.
	/// </summary>
	public override void SetGearUp(){
		anim.Play ("Takeoff");
		anim ["Takeoff"].time = 2.0f;
		gearState = 1;
		collisions [0].enabled = true;
		collisions [1].enabled = false;
		GetComponent<Rigidbody> ().centerOfMass = CoM;
		if (!isAI)
			GCtrl.ui_gear.sprite = GCtrl.ui_gearIcon [0];

		if (!isAI){
			if (collisions.Length > 2)
				collisions[2].enabled = false;
			for (i = 0; i < wCollider.Length; i ++){
				if (wCollider[i].gameObject.layer == 10)
					wCollider[i].gameObject.layer = 2;
				susPosition[i] = 0;
				wheel[i].localPosition = Vector3.zero;
			}
			touchDown = 0;
		}
	}
	/// <summary>
	/// Mirror of SetGearUp for gear down (state 2). It moves layer-2 wheel colliders to layer 10
	/// and, when a third collider exists for the player, enables it instead of collider 1.
	/// </summary>
	public override void SetGearDown(){
		anim.Play ("Land");
		anim ["Land"].time = 2.0f;
		gearState = 2;
		collisions [0].enabled = false;
		collisions [1].enabled = true;
		if (collisions.Length > 2)
			collisions[2].enabled = false;
		GetComponent<Rigidbody> ().centerOfMass = CoMLand;
		if (!isAI)
			GCtrl.ui_gear.sprite = GCtrl.ui_gearIcon [1];
		if (!isAI){
			if (collisions.Length > 2){
				collisions[1].enabled = false;
				collisions[2].enabled = true;
			}
			for (i = 0; i < wCollider.Length; i ++){
				if (wCollider[i].gameObject.layer == 2)
					wCollider[i].gameObject.layer = 10;
				susPosition[i] = 0;
				wheel[i].localPosition = Vector3.zero;
			}
			touchDown = 0;
		}
	}

	/// <summary>
	/// Adds three 3D sources with linear rolloff to 500. XAudio is one-shot and is later reused for
	/// gear and explosion sounds, EAudio loops the engine, and GAudio loops the gun.
	/// </summary>
	public override void InitSound(){
		XAudio = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
		XAudio.rolloffMode = AudioRolloffMode.Linear;
		XAudio.maxDistance = 500;
		XAudio.loop = false;
		XAudio.playOnAwake = false;
		XAudio.clip = H;
		XAudio.volume = 0.4f;
		XAudio.spatialBlend = 1.0f;

		EAudio = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
		EAudio.rolloffMode = AudioRolloffMode.Linear;
		EAudio.maxDistance = 500;
		EAudio.loop = true;
		EAudio.playOnAwake = false;
		EAudio.clip = E;
		if (isAI)
			EAudio.volume = 0.3f;
		else
			EAudio.volume = 0.4f;
		EAudio.spatialBlend = 1.0f;
		// Base engine pitch; FixedUpdate raises it with throttle and forward speed while the
		// engine clip is playing.
		EAudio.pitch = 0.4f * EPitch;

		GAudio = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
		GAudio.rolloffMode = AudioRolloffMode.Linear;
		GAudio.maxDistance = 500;
		GAudio.loop = true;
		GAudio.playOnAwake = false;
		GAudio.clip = G;
		GAudio.volume = 0.5f;
		GAudio.spatialBlend = 1.0f;
	}
	/// <summary>
	/// Caches the manager before Start uses it; wRadius is read only when a wheel collider exists.
	/// </summary>
	public override void Awake () {
		GCtrl = (GameControl)FindObjectOfType (typeof(GameControl));
		InitSound ();
		if (wCollider.Length > 0) wRadius = wCollider [0].radius;
	}
	/// <summary>
	/// UpdateClearance runs before UpdateShadow so height is set when the shadow's visibility is
	/// decided.
	/// </summary>
	public override void Start () {
		UpdateClearance ();
		UpdateShadow ();
		if (isMenu){
			for (i = 0; i < wCollider.Length; i ++)
				wCollider[i].gameObject.SetActive(false);
			SetGearDown();
			grounded = true;
		}
		else{
			// AI planes disable their wheel colliders and launch either at rest on the ground or
			// at ai_initSpeed along their heading.
			if (isAI){
				for (i = 0; i < wCollider.Length; i ++)
					wCollider[i].gameObject.SetActive(false);
				if (grounded){
					SetGearDown();
					GetComponent<Rigidbody>().velocity = 0 * transform.forward;
				}
				else{
					SetGearUp();
					GetComponent<Rigidbody>().velocity = ai_initSpeed * transform.forward;
				}	
			}
			else{
				for (i = 0; i < wCollider.Length; i ++){
					wCollider[i].brakeTorque = 0;
					wCollider[i].motorTorque = 0.1f;
				}
				// The buffer must exist before LoadReplay, which writes into it.
				replay = new PlaneControl[ReplayMax];
				if (GCtrl.isReplay != 0)
					LoadReplay();
			}
			if (isAI && ai_state == (int)AIstate.ChaseB && enemy == null)
				enemy = GCtrl.player.transform;
			EAudio.Play ();
			// A fresh material built from trailMatO lets this plane change its trail alpha without
			// altering the source material.
			if (trailMatO != null){
				trailMat = new Material (trailShader);
				trailMat.CopyPropertiesFromMaterial(trailMatO);
			}
			for (i = 0;i < trail.Length; i ++){
				trail[i].gameObject.SetActive (true);
				trail[i].GetComponent<Renderer>().material = trailMat;
			}
		}
	}

	/// <summary>
	/// Control surfaces follow the joystick with a lag. With joystick.x at 0.5 the target is 30
	/// degrees, and a 0.02 s frame closes 40% of the gap. The ailerons take opposite signs.
	/// </summary>
	public override void Update () {
		float delay;
		float localVelY;
		Vector3 shadowPos;

		UpdateShadow ();

		if (isMenu) return;

		localE += Time.deltaTime * 20 * (joystick*60 - localE);
		AroneL.localEulerAngles = new Vector3(AroneL.localEulerAngles.x, localE.x, AroneL.localEulerAngles.z);
		AroneR.localEulerAngles = new Vector3(AroneR.localEulerAngles.x, -localE.x, AroneR.localEulerAngles.z);
		Rudder.localEulerAngles = new Vector3(Rudder.localEulerAngles.x, Rudder.localEulerAngles.y, -localE.z);
		if (RudderR != null){
			RudderR.localEulerAngles = new Vector3(RudderR.localEulerAngles.x, RudderR.localEulerAngles.y, -localE.z);
		}
		Vator.localEulerAngles = new Vector3(Vator.localEulerAngles.x, localE.y, Vator.localEulerAngles.z);
		if (VatorR != null){
			VatorR.localEulerAngles = new Vector3(VatorR.localEulerAngles.x, localE.y, VatorR.localEulerAngles.z);
		}
		if (isAI)
			return;

		// Time to fall height under gravity with downward speed u is (-u+sqrt(u²+2gh))/g; level
		// flight at 200 m gives about 6.4 s. The marker is set that far ahead along the velocity,
		// at shadow height, and eased toward it.
		localVelY = - GetComponent<Rigidbody> ().velocity.y;
		delay = (- localVelY + Mathf.Pow(Mathf.Pow(localVelY,2.0f)+ 9.8f * 2 * height , 0.5f))/9.8f;
		shadowPos = transform.position + GetComponent<Rigidbody> ().velocity * 0.98f * delay;
		shadowPos.y = shadow.position.y;
		GCtrl.mark.position = GCtrl.mark.position + Time.deltaTime * 5 * (shadowPos - GCtrl.mark.position);
	}

	/// <summary>
	/// Casts down from 10 m above the plane with mask 528 and lays the shadow on the hit point,
	/// aligned to the surface normal. It is hidden above 200 m and shown between 1 and 200 m. At
	/// exactly 1, the floor UpdateClearance sets, visibility is left unchanged.
	/// </summary>
	public override void UpdateShadow(){
		if (Physics.Raycast (transform.position + new Vector3 (0, 10, 0), -Vector3.up, out hit, 5000.0f, 528)) {
			shadow.position = transform.position;
			shadow.position = new Vector3(shadow.position.x, hit.point.y, shadow.position.z);
			shadow.rotation = Quaternion.LookRotation (hit.normal, transform.forward);
			if (height > 200)
				shadow.gameObject.SetActive (false);
			else if (height > 1)
				shadow.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// height is never below 1. If the ray misses, the previous value stays.
	/// </summary>
	public override void UpdateClearance(){
		if (Physics.Raycast (transform.position + new Vector3 (0, 10, 0), -Vector3.up, out hit, 5000.0f, 528)) {
			height = transform.position.y - hit.point.y;
			if (height < 1)
				height = 1;
		}
	}

	/// <summary>
	/// rebornPoint.localScale.z is both the spawn speed and the switch: 0 means a grounded spawn in
	/// the Takeoff state with the gear down, and any other value means an airborne spawn chasing
	/// with the gear up.
	/// </summary>
	public override void Reborn(){
		blood = fullblood;
		isDead = false;
		isWater = false;
		transform.position = rebornPoint.position;
		transform.rotation = rebornPoint.rotation;
		if (rebornPoint.localScale.z == 0){
			SetGearDown ();
			grounded = true;
			Vector3 uu = transform.eulerAngles;
			transform.position = transform.position + GroundOffset.y * Vector3.up;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x + GroundOffset.x,uu.y,uu.z);
			ai_state = (int)AIstate.Takeoff;
		}
		else{
			SetGearUp ();
			grounded = false;
			ai_state = (int)AIstate.ChaseB;
		}
		GetComponent<Rigidbody> ().drag = 0.15f;
		GetComponent<Rigidbody> ().angularDrag = 0.05f;
		GetComponent<Rigidbody> ().velocity = rebornPoint.localScale.z * transform.forward;
		GetComponent<Rigidbody> ().angularVelocity = new Vector3 (0, 0, 0);
		shadow.gameObject.SetActive (true);
		EAudio.clip = E;
		EAudio.Play ();
	}

	/// <summary>
	/// SelectEnemy and UpdateClearance run even in menu mode. After UpdateControl, a dead plane has
	/// its inputs zeroed, and in water heavy drag brings it to rest.
	/// </summary>
	public override void FixedUpdate () {

		SelectEnemy ();

		UpdateClearance ();

		if (isMenu) return;

		UpdateControl ();

		if (isDead) {
			if (isWater){
				joystick = new Vector3(0,0,0);
				throttle = 0;
				GetComponent<Rigidbody> ().drag = 10;
				GetComponent<Rigidbody> ().angularDrag = 0.5f;
			}
			else{
				joystick = new Vector3(0,0,0);
				throttle = 0;
			}
		}

		// Player wheel pass. Each compression is measured from the wheel pose and clamped to 0 or
		// below, and susSum ends as the average compression; for example, offsets of -0.1 and -0.3
		// give 0.2.
		if (!isAI && wCollider.Length > 0) {
			susSum = 0;
			if (gearState == 2){
				for (i = 0; i < wCollider.Length; i ++){
					wCollider[i].GetWorldPose (out wPos, out wQuat);
					susPosition [i] = -wCollider [i].suspensionDistance - wCollider[i].transform.InverseTransformPoint(wPos).y;
					if (susPosition[i] > 0)
						susPosition[i] = 0;
					susSum -= susPosition[i];
					wheel[i].localPosition = susAxis * susPosition[i];
					wCollider[i].motorTorque = 0.1f;
					wCollider[i].brakeTorque = 0;				
				}
			}
			else{
				for (i = 0; i < wCollider.Length; i ++){
					susPosition [i] = 0;
					wheel[i].localPosition = Vector3.zero;
				}	
			}
			susSum /= wCollider.Length;
			// Any grounded wheel resets touchDown to 30. Tire smoke spawns only when the previous
			// count had reached 0 and speed is above 20 knots, which marks a fresh touchdown.
			for (j = 0; j < wCollider.Length; j ++){
				if (wCollider[j].isGrounded){
					if (touchDown == 0 && knots > 20 && tireSmoke != null){
						thisExplosion = Instantiate(tireSmoke,transform.position + tireOffset[1] * transform.up + tireOffset[2] * transform.forward,transform.rotation);
						thisExplosion.transform.parent = transform;
					}
					touchDown = 30;
					break;
				}
			}
			// After the decrement, touchDown is above 28 only in a step where a wheel touched, so
			// the check below reads as contact in this step.
			if (touchDown > 0)
				touchDown --;
			// With three or more wheels, grounded follows wheel index 2 alone.
			if (wCollider.Length > 2){
				if (wCollider[2].isGrounded)
					grounded = true;
				else
					grounded = false;
			}
			// Touching down faster than 140 knots destroys the plane.
			if (grounded || touchDown > 28){
				if (knots > 140 && !isDead)
					Explode();
			}
		}

		// A gear request starts the -1 or -2 transition with its sound. A request made during a
		// transition matches neither branch and is simply cleared.
		if (gearMove) {
			if (gearState == 2){
				XAudio.clip = Gr;
				XAudio.volume = 0.5f;
				XAudio.maxDistance = 50;
				XAudio.Play();
				anim.Play ("Takeoff");
				gearState = -1;
				grounded = false;
				collisions[0].enabled = true;
				collisions[1].enabled = false;
				GetComponent<Rigidbody> ().centerOfMass = CoM;
				if (!isAI)
					GCtrl.ui_gear.sprite = GCtrl.ui_gearIcon[0];
				if (!isAI){
					if (collisions.Length > 2)
						collisions[2].enabled = false;
					for (i = 0; i < wCollider.Length; i ++){
						if (wCollider[i].gameObject.layer == 10)
							wCollider[i].gameObject.layer = 2;
						susPosition[i] = 0;
						wheel[i].localPosition = Vector3.zero;
					}
				}
			}
			else if (gearState == 1) {
				XAudio.clip = Gr;
				XAudio.volume = 0.5f;
				XAudio.maxDistance = 50;
				XAudio.Play();
				anim.Play ("Land");
				gearState = -2;
				collisions[0].enabled = false;
				collisions[1].enabled = true;
				GetComponent<Rigidbody> ().centerOfMass = CoMLand;
				if (!isAI)
					GCtrl.ui_gear.sprite = GCtrl.ui_gearIcon[1];
				if (!isAI){
					if (collisions.Length > 2){
						collisions[1].enabled = false;
						collisions[2].enabled = true;
					}
					for (i = 0; i < wCollider.Length; i ++){
						if (wCollider[i].gameObject.layer == 2)
							wCollider[i].gameObject.layer = 10;
						susPosition[i] = 0;
						wheel[i].localPosition = Vector3.zero;
					}
				}
			}
			gearMove = false;
		}

		// Counts down a scheduled respawn and calls Reborn when the count reaches 1.
		if (rebornCount > 0) {
			if (rebornCount == 1)
				Reborn ();
			rebornCount --;
		}

		bulletCount ++;
		if (bulletCount > 4)
			bulletCount = 0;
		// bombCount 1 means the cooldown ends in this step, so the weapon button and label are
		// restored. Weapons 0 and 4 show no text, rockets show ammo, and others show "1".
		if (!isAI && bombCount == 1) {
			GCtrl.ui_bomb.interactable = true;
			GCtrl.ui_circle.enabled = false;
			if (sec_weapon == 0 || sec_weapon == 4)
				GCtrl.ui_weapon.text = string.Empty;
			else if (sec_weapon == 1)
				GCtrl.ui_weapon.text = rocketAmmo.ToString ();
			else
				GCtrl.ui_weapon.text = "1";
		}

		// The cooldown ring shows the remaining fraction of 300; for example, 150 shows a
		// half-full ring.
		if (bombCount > 0) {
			bombCount --;
			GCtrl.ui_circle.fillAmount = bombCount / (300f);
		}

		// Forward speed in m/s times 1.94 gives knots, and height times 3.28 gives feet.
		relativeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
		knots = (int) (1.94f * relativeSpeed.z);
		feet = (int) (transform.position.y * 3.28f);

		// Torque authority reaches full at half the lift factor. Drag opposes the whole local
		// velocity, scaled by the lift factor.
		aeroFactor = Mathf.Clamp01 (aeroF_1 * (relativeSpeed.z - aeroF_2));
		aeroFactorTorq = Mathf.Clamp01 (2 * aeroFactor);
		addForce = -aeroF_3 * aeroFactor * relativeSpeed;
		// While the gear is down or extending, thrust drops to 80% and flap lift is 0.4 instead of
		// 0.2. The forces are velocity changes per step, so mass does not affect them.
		if (gearState == 2 || gearState == -2) {
			addForce.z = 0.8f * aeroPower * throttle;
			addForce.y = addForce.y + aeroFactor * aeroFlap;		// Flap

		} else {
			addForce.z = aeroPower * throttle;
			addForce.y = addForce.y + aeroFactor * aeroNoFlap;		// No Flap
		}

		// Rolling on gear cancels 90% of sideslip. At zero throttle the plane decelerates slowly
		// and fully stops below 0.5 m/s.
		if (grounded && gearState == 2) {
			addForce.x = -0.9f * relativeSpeed.x;
			if (throttle == 0){
				addForce.z = -0.05f;
				if (Mathf.Abs(relativeSpeed.z) < 0.5f)
					addForce.z = -1 * relativeSpeed.z;
			}
		}

		trailStrenth = 0.6f * Mathf.Abs (addForce.y);

		// Below y = 3, waterFactor grows to 2 at y = 1 (y = 2 gives 1) and adds hull lift and side
		// drag. Each float below y = 0 gets an upward push scaled by how deep it is, up to 0.5.
		if (isSeaplane && !isDead) {
			if (transform.position.y < 3){
				waterFactor = Mathf.Clamp (3 - transform.position.y, 0.0f, 2.0f);
				addForce.x = addForce.x + -0.03f * waterFactor * relativeSpeed.x;
				addForce.y = addForce.y + waterFactor * (0.3f + 0.01f * Mathf.Clamp (relativeSpeed.z, 0.0f, 10.0f) - 0.1f * relativeSpeed.y);
			}
			for (i = 0; i < floats.Length; i ++){
				if (floats[i].position.y < 0)
					GetComponent<Rigidbody>().AddForceAtPosition(0.2f * transform.up * Mathf.Clamp(0-floats[i].position.y,0.0f,0.5f),floats[i].position,ForceMode.VelocityChange);
			}
		}
		joystick.x = Mathf.Clamp (joystick.x, -0.5f, 0.5f);
		joystick.y = Mathf.Clamp (joystick.y, -0.5f, 0.5f);

		float cross_up_pitch;

		// cross_fu is horizontal and perpendicular to forward, and cross_ur is forward's
		// horizontal direction. cross_ff is zero only when the nose is level and cross_rr is zero
		// only when the wings are level, so they serve as self-levelling torques.
		if (!isDead) {
			cross_fu = Vector3.Cross (Vector3.up, transform.forward);
			cross_ur = Vector3.Cross (cross_fu, Vector3.up);
			cross_ff = Vector3.Cross (transform.forward, cross_ur);
			cross_rr = Vector3.Cross (transform.right, cross_fu);


			// In arcade mode, a nose-down input acts at full strength and a nose-up input at 75%.
			// Roll brings coordinated yaw, joystick.z mirrors half of x for the rudder visual, and
			// levelling torques are added.
			if (isArcade) {
				if (joystick.y < 0)
					addTorq = aeroPitch * (joystick.y * transform.right);
				else
					addTorq = 0.75f * aeroPitch * (joystick.y * transform.right);
				addTorq += aeroRow * (-joystick.x * transform.forward);
				addTorq += aeroYaw * joystick.x * transform.up;
				joystick.z = 0.5f * joystick.x;
				addTorq += 2.0f * (aeroLevelP * cross_ff + aeroLevelR * cross_rr);
			} else {
				cross_up_pitch = Vector3.Dot (cross_fu, transform.up);
				if (joystick.y < 0)
					addTorq = aeroPitch * (joystick.y * transform.right);
				else
					addTorq = 0.75f * aeroPitch * (joystick.y * transform.right);
				addTorq += 2 * aeroRow * (-joystick.x * transform.forward);
				addTorq += aeroYaw * joystick.z * transform.up;
				addTorq += 0.2f * aeroYaw * cross_up_pitch * Vector3.up;
			}
		} else{
			gunOn = false;
			addTorq = aeroDead * Vector3.Cross (-transform.forward, Vector3.up);
			addTorq -= 5 * aeroDead * transform.forward;
		}

		// Angular damping is applied, then everything is scaled by aeroFactorTorq, so control
		// torque vanishes at low speed. The weathervane term, which turns the nose into the
		// velocity, is added after the scaling and so acts at any speed.
		addTorq -= aeroDrag * GetComponent<Rigidbody> ().angularVelocity;
		addTorq *= aeroFactorTorq;
		addTorq += 0.006f * Vector3.Cross (transform.forward, GetComponent<Rigidbody> ().velocity);

		// Ground steering targets a yaw rate of 0.05*min(speed,10)*x; 10 m/s with x at 0.5 targets
		// 0.25 rad/s.
		if (grounded) {
			groundAV = 0.05f * Mathf.Clamp (relativeSpeed.z, 0.0f, 10.0f) * joystick.x;
			addTorq += 5 * (groundAV - GetComponent<Rigidbody> ().angularVelocity.y) * Vector3.up;
			addTorq += aeroTaxiLean * throttle * transform.right;
		}

		if (isSeaplane && transform.position.y < 3 && !isDead) {
			groundAV = 0.07f * Mathf.Clamp (relativeSpeed.z, 0.0f, 10.0f) * joystick.x;
			addTorq += waterFactor * (4 * cross_ff + 4 * cross_rr + groundAV * (transform.up + transform.forward) - 0.5f * GetComponent<Rigidbody> ().angularVelocity);
		}

		GetComponent<Rigidbody> ().AddRelativeForce (addForce, ForceMode.VelocityChange);
		// Multiplying by mass makes the torque's effect independent of the Rigidbody's mass.
		GetComponent<Rigidbody> ().AddTorque (addTorq * aeroMult * GetComponent<Rigidbody> ().mass);

		// While hooked, the hook point is pulled 2% of its offset toward the catch point each
		// step; outside 0.5 to 50 m/s the hook releases.
		if (isHooked) {
			if (Mathf.Abs(relativeSpeed.z) > 0.5f && Mathf.Abs(relativeSpeed.z) < 50)
				GetComponent<Rigidbody> ().AddForceAtPosition ((hookPos - Hook.position) * 0.02f, Hook.position, ForceMode.VelocityChange);
			else
				isHooked = false;		
		}

		// The first drop below y = 1 counts as a water crash, with a splash at sea level. type 0
		// is removed after 20 s; type -2 respawns after 300 steps while bossState is 1.
		if (transform.position.y < 1 && !isWater) {
			isWater = true;
			isDead = true;
			if (!isAI)
				GCtrl.mark.gameObject.SetActive (false);
			shadow.gameObject.SetActive (false);
			if (splash != null){
				wpv = transform.position;
				wpv.y = 0;
				Instantiate(splash,wpv,Quaternion.identity);
			}
			if (type == 0)
				Destroy (gameObject, 20.0f);
			else if (type == -2){
				if (GCtrl.bossState == 1) {
					rebornCount = 300;
					Destroy (thisExplosion,10.0f);
				}
				else
					Destroy (gameObject, 20.0f);
			}
		}
		if (!anim.isPlaying && gearState == -1)
			gearState = 1;
		else if (!anim.isPlaying && gearState == -2)
			gearState = 2;
		// Starting fire resets bulletCount so the gun pattern begins at 0, and switches on sound
		// and muzzle flash; stopping reverses both.
		if (gunOn && !gunOnLast) {
			bulletCount = 0;
			GAudio.Play();
			for (i = 0; i < GunFire.Length; i ++)
				GunFire[i].gameObject.SetActive(true);
		}
		if (!gunOn && gunOnLast) {
			GAudio.Stop();
			for (i = 0; i < GunFire.Length; i ++)
				GunFire[i].gameObject.SetActive(false);
		}

		gunOnLast = gunOn;

		// For example, gunCount {0,2} fires gun 0 and gun 1 two steps apart within every five-step
		// cycle.
		for (i = 0; i < gunCount.Length; i ++) {
			if (gunOn && bulletCount == gunCount [i]) {
				iBullet = Instantiate (bullet, Gun [i].position, transform.rotation);
				iBullet.strength = bStrength;
				iBullet.self = this;
			}
		}

		// A secondary shot fires only when the cooldown is 0. Bombs (3) and torpedoes (2) set a
		// 300-step cooldown and small bombs (5) a 10-step one; other weapon values fire nothing.
		if (bombdrop && bombCount == 0) {
			if (sec_weapon == 3) {
				GameObject thisBomb = Instantiate (bomb, transform.position + BombRack.y * transform.up + BombRack.z * transform.forward, transform.rotation);
				thisBomb.GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity;
				((Bomb)thisBomb.GetComponent (typeof(Bomb))).self = this;
				((Bomb)thisBomb.GetComponent (typeof(Bomb))).strength = 500 * bStrength;
				bombCount = 300;
				if (!isAI) {
					GCtrl.ui_bomb.interactable = false;
					GCtrl.ui_circle.enabled = true;
					GCtrl.ui_weapon.text = "0";
				}
			}
			else if (sec_weapon == 5){
				GameObject thisBomb = Instantiate (bomb, transform.position + BombRack.y * transform.up + BombRack.z * transform.forward, transform.rotation);
				thisBomb.GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity;
				((Bomb)thisBomb.GetComponent (typeof(Bomb))).self = this;
				((Bomb)thisBomb.GetComponent (typeof(Bomb))).strength = 500 * bStrength;
				bombCount = 10;
				if (!isAI) {
					GCtrl.ui_bomb.interactable = false;
					GCtrl.ui_circle.enabled = true;
					GCtrl.ui_weapon.text = "0";
				}
			}
			else if (sec_weapon == 1){
				// Rockets leave 1 m/s below the plane's velocity. Between shots the cooldown is 5
				// steps; after the fourth, ammo refills to 4 behind a 300-step reload.
				RocketRack.x = RocketRack.x * -1;
				GameObject thisRocket = Instantiate (rocket, transform.position + RocketRack.x * transform.right + RocketRack.y * transform.up, transform.rotation);
				thisRocket.GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity - Vector3.up;
				((Rocket)thisRocket.GetComponent (typeof(Rocket))).self = this;
				((Rocket)thisRocket.GetComponent (typeof(Rocket))).strength = 100*bStrength;
				rocketAmmo --;
				if (!isAI)
					GCtrl.ui_weapon.text = rocketAmmo.ToString();
				if (rocketAmmo == 0){
					rocketAmmo = 4;
					bombCount = 300;
					if (!isAI) {
						GCtrl.ui_bomb.interactable = false;
						GCtrl.ui_circle.enabled = true;
					}
				}
				else
					bombCount = 5;
			}
			else if (sec_weapon == 2){
				GameObject thisTorpedo = Instantiate (torpedo, transform.position + BombRack.y * transform.up + BombRack.z * transform.forward, transform.rotation);
				thisTorpedo.GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity;
				((Torpedo)thisTorpedo.GetComponent (typeof(Torpedo))).self = this;
				((Torpedo)thisTorpedo.GetComponent (typeof(Torpedo))).strength = 500*bStrength;
				bombCount = 300;
				if (!isAI) {
					GCtrl.ui_bomb.interactable = false;
					GCtrl.ui_circle.enabled = true;
					GCtrl.ui_weapon.text = "0";
				}
			}
		}
		// Cleared every step, so a drop request not taken in this step is discarded.
		bombdrop = false;

		// Trail alpha is lift*0.6 plus angular speed times forward speed over 70, minus 0.7,
		// clamped to 0–1. For example, lift 0.2, 1 rad/s and 70 m/s give 0.12+1-0.7 = 0.42.
		if (trailMat != null){
			if (isDead)
				trailStrenth = 0;
			else
				trailStrenth = Mathf.Clamp01 (trailStrenth + GetComponent<Rigidbody>().angularVelocity.magnitude * relativeSpeed.z/ 70 - 0.7f);
			trailMat.color = new Color(trailMat.color.r, trailMat.color.g, trailMat.color.b, trailStrenth);
		}

		// Only the engine clip gets speed-based pitch; after Explode, EAudio plays B at a fixed
		// pitch.
		if (EAudio.clip == E)
			EAudio.pitch = 0.4f * EPitch + 0.1f * throttle + 0.005f * relativeSpeed.z;

	}

	/// <summary>
	/// Sends control to the death, player, replay, end-of-mission or AI routine. During live player
	/// play, each step's inputs are appended to the replay buffer until ReplayMax is reached.
	/// </summary>
	public override void UpdateControl(){
		if (isDead) {
			DeadControl ();
		}
		else if (!isAI) {
			if (GCtrl.gameState < (int)Mode.End){
				GCtrl.distance = GCtrl.distance + relativeSpeed.z;
				if (GCtrl.isReplay == 0) {
					PlayerControl ();
				} else {
					ReplayControl ();
				}
			}
			else
				EndControl ();
		}
		else {
			if (ai_state == (int)AIstate.WayP)
				WPControl ();
			else if (ai_state == (int)AIstate.Wingman)
				WingmanControl ();
			else if (ai_state == (int)AIstate.Patrol)
				PatrolControl ();
			else if (ai_state == (int)AIstate.ChaseB)
				ChaseControl ();
			else if (ai_state == (int)AIstate.GrondAttackB)
				GroundAttackControl ();
			else if (ai_state == (int)AIstate.Takeoff)
				TakeoffControl ();
			else if (ai_state == (int)AIstate.Bombing)
				BombingControl ();
			else if (ai_state == (int)AIstate.Break)
				BreakControl ();		
		}
		if (!isAI && GCtrl.isReplay == 0 && GCtrl.gameState < (int)Mode.End && replay_i < ReplayMax) {
			replay [replay_i] = new PlaneControl ();
			replay [replay_i].throttle = throttle;
			replay [replay_i].joystick = joystick;
			replay [replay_i].gearMove = gearMove;
			replay [replay_i].gunOn = gunOn;
			replay [replay_i].bombdrop = bombdrop;
			replay [replay_i].sec_weapon = sec_weapon;
			replay_i++;
		}
	}

	/// <summary>
	/// The plane explodes on a hit faster than 70 m/s, or when the closing speed along the contact
	/// normal exceeds 14 with the gear down or 2 otherwise. A ship struck this way takes
	/// 500*bStrength. A softer contact with the gear down just marks the plane grounded.
	/// </summary>
	public override void OnCollisionEnter(Collision collision){
		GameObject thisHit = null;
		float angle;
		if (isDead)
			return;
		if (gearState == 2)
			angle = 14f;
		else
			angle = 2;
		if(collision.relativeVelocity.magnitude > 70 || Vector3.Dot (collision.relativeVelocity, collision.contacts [0].normal) > angle) {
			// When an AI plane explodes and the camera is in mode 0, the camera is pointed at it
			// for 4 s.
			if (isAI && GCtrl.GameCam.CameraMode == 0){
				GCtrl.GameCam.CamSet = false;
				GCtrl.GameCam.bomb = transform;
				GCtrl.GameCam.TargetCamCount = 4.0f;
			}
			Explode();
			if (collision.transform.GetComponent(typeof(TargetShip)) != null)
				((TargetShip)collision.transform.GetComponent(typeof(TargetShip))).Hit(500 * bStrength,this);
		}else if(gearState == 2){
			grounded = true;
			// Tire smoke here serves only planes without wheel colliders, whose landings the wheel
			// pass in FixedUpdate never sees.
			if(!isMenu && knots > 20 && tireSmoke != null && wCollider.Length == 0){
				thisHit = Instantiate(tireSmoke,transform.position + tireOffset[1] * transform.up + tireOffset[2] * transform.forward,transform.rotation);
				thisHit.transform.parent = transform;
			}
		}
	}
	/// <summary>
	/// Contact with a layer-9 collider keeps the plane grounded while the gear is down.
	/// </summary>
	public override void OnCollisionStay(Collision collision){
		if (collision.collider.gameObject.layer == 9 && gearState == 2)
			grounded = true;
	}
	/// <summary>
	/// Leaving any collider clears grounded, and the next stay or entry sets it again.
	/// </summary>
	public override void OnCollisionExit(Collision collision){
		grounded = false;
	}

	/// <summary>
	/// Hooking stores a catch point 2 m below the trigger. Touching another Target's trigger
	/// destroys both.
	/// </summary>
	public override void OnTriggerEnter(Collider other) {
		if (Hook && other.tag == "hook" && !isHooked && gearState == 2) {
			isHooked = true;
			hookPos = Hook.position;
			hookPos.y = other.transform.position.y - 2;
		} else if (other.GetComponent (typeof(Target)) != null) {
			((Target)other.GetComponent(typeof(Target))).Explode ();
			Explode ();
		}
	}
	/// <summary>
	/// Leaving a Bound trigger during play fails the mission.
	/// </summary>
	public override void OnTriggerExit(Collider other) {
		if (!isAI && GCtrl.gameState == (int)Mode.Playing && other.tag == "Bound")
			GCtrl.MissionFailOut ();
	}

	
	/// <summary>
	/// On Windows during replay, the camera and pause buttons each act once per press through their
	/// latches.
	/// </summary>
	public override void OnGUI () {
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			if (!isAI && GCtrl.isReplay != 0) {
				if (GCtrl.gameState == (int)Mode.Playing || GCtrl.gameState == (int)Mode.Replay) {
					if (Input.GetButton ("Jump") && GCtrl.GameCam.CameraMode == 0) {
						if (!CamKey) {
							CamKey = true;
							GCtrl.UICamera ();
						}
					} else {
						CamKey = false;
					}
					if (Input.GetButton ("Switch")) {
						if (!switchKey) {
							switchKey = true;
							GCtrl.PauseTime ();
						}
					} else {
						switchKey = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Inputs are ignored for the first 90 frames. Keyboard axes are eased 30% per step, and the
	/// trigger moves throttle by 0.03 per step, about 34 steps from idle to full.
	/// </summary>
	public override void PlayerControl () {
		Vector2 acc2D = Vector2.zero;
		if (GCtrl.frame_i < 90) {
			joystick = Vector3.zero;
		}
		else {
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
				temp_acc.x = 0.7f * Input.GetAxis ("Horizontal");
				temp_acc.y = 0.7f * Input.GetAxis ("Vertical");
				temp_acc.z = 0.35f * Input.GetAxis ("Rudder");
				joystick += 0.3f * (temp_acc - joystick);
				float accTrigger = Input.GetAxis ("Trigger");
				if (accTrigger > 0.5f)
					throttle -= 0.03f;
				else if (accTrigger < -0.5f)
					throttle += 0.03f;
				if (Input.GetButton ("Fire3")){
					gearMove = true;
				}
				if (Input.GetButton ("Fire1")) {
					gunOnPC = true;
				} else {
					gunOnPC = false;
				}
				// The latch turns a held button into a single drop request.
				if (Input.GetButton ("Fire2")) {
					if (!bombkey) {
						bombkey = true;
						bombdrop = true;
					}
				} else {
					bombkey = false;
				}
				if (Input.GetButton ("Jump") && GCtrl.GameCam.CameraMode == 0) {
					if (!CamKey) {
						CamKey = true;
						GCtrl.UICamera ();
					}
				} else {
					CamKey = false;
				}
				throttle = Mathf.Clamp01 (throttle);
				GCtrl.ui_throttle.value = throttle;
			}else {
				// On touch devices, the stick or the tilt projected onto calibrate gives raw
				// input. A sign-keeping power of 1.4 softens small moves, then the result is
				// scaled by 1.8; for example, 0.5 becomes 0.38, then 0.68, which FixedUpdate
				// clamps to 0.5.
				if (GCtrl.controlMode == 1) {
					temp_acc.x = GCtrl.ui_touchStick.joystick.x;
					if (GCtrl.invertY == 0)
						temp_acc.y = -GCtrl.ui_touchStick.joystick.y;
					else
						temp_acc.y = GCtrl.ui_touchStick.joystick.y;
				} else if (GCtrl.controlMode == 0) {
					temp_acc = Input.acceleration;
					acc2D.x = Input.acceleration.z;
					acc2D.y = -Input.acceleration.y;
					temp_acc.y = 0.7071f * Vector2.Dot (calibrate, acc2D);
				}
				if (temp_acc.x > 0)
					temp_acc.x = Mathf.Pow (temp_acc.x, 1.4f);
				else
					temp_acc.x = -Mathf.Pow (-temp_acc.x, 1.4f);
				if (temp_acc.y > 0)
					temp_acc.y = Mathf.Pow (temp_acc.y, 1.4f);
				else
					temp_acc.y = -Mathf.Pow (-temp_acc.y, 1.4f);
				temp_acc = 1.8f * temp_acc;
				if (GCtrl.controlMode == 1) {
					joystick += 0.4f * (temp_acc - joystick);
				} else if (GCtrl.controlMode == 0) {
					joystick += 0.6f * (temp_acc - joystick);
				}
				joystick.z = 0;
				// Throttle below 0.05 on the slider counts as idle.
				if (GCtrl.ui_throttle.value > 0.05f) {
					throttle = GCtrl.ui_throttle.value;
				} else {
					throttle = 0;
				}
			}
			// Weapon 4 disables the gun. A bombing run, camera mode 1 or a launch objective with
			// gearState 10 then overrides the inputs just read.
			gunOn = gunOnTouch || gunOnPC;
			if (sec_weapon == 4)
				gunOn = false;
			GCtrl.GameCam.shake = gunOn;
			if (ai_state == (int)AIstate.Bombing)
				BombingControl ();
			else if (GCtrl.GameCam.CameraMode == 1)
				NeutralControl ();
			else if (GCtrl.objectives[GCtrl.obj_index].type == (int)ObjectiveType.launch && GCtrl.objectives[GCtrl.obj_index].gearState == 10)
				NeutralControl ();
		}
	}
	/// <summary>
	/// A player-side turret picks the nearest living enemy of the current objective within 1000 m
	/// and hands it to its guns; if none is that close, the previous enemy stays.
	/// </summary>
	public override void SelectEnemy () {
		if (!isAI && isTurret && GCtrl.objectives[GCtrl.obj_index].type == (int)ObjectiveType.enemy) {
			mag = 1000;
			for (i = 0; i < GCtrl.objectives[GCtrl.obj_index].enemy.Length; i++) {
				if (GCtrl.objectives[GCtrl.obj_index].enemy[i] != null){
				if (!((Target)GCtrl.objectives[GCtrl.obj_index].enemy[i].GetComponent(typeof(Target))).isDead) {
					if ((GCtrl.objectives[GCtrl.obj_index].enemy[i].position - transform.position).magnitude < mag) {
						enemy = GCtrl.objectives[GCtrl.obj_index].enemy[i];
						mag = (GCtrl.objectives[GCtrl.obj_index].enemy[i].position - transform.position).magnitude;
					}
				}
				}
			}
			if (enemy != null){
				for (i = 0; i < antiAir.Length; i ++){
					antiAir[i].enemy = enemy; 
				}
			}
		}		
	}
	/// <summary>
	/// After the mission ends, a stopped plane idles and a moving one flies its patrol route.
	/// </summary>
	public override void EndControl(){
		gunOn = false;
		gunOnPC = false;
		if (!isAI)
			GCtrl.GameCam.shake = false;
		bombkey = false;
		switchKey = false;
		if (knots < 1)
			NeutralControl();
		else
			PatrolControl();
	}
	public override void NeutralControl(){
		joystick = Vector3.zero;
		if (knots < 1)
			throttle = 0;
		else if (isAI)
			throttle = 0.7f;
		gunOn = false;
		gunOnPC = false;
		if (!isAI)
			GCtrl.GameCam.shake = false;
		bombkey = false;
		switchKey = false;
	}
	/// <summary>
	/// Replays recorded inputs one per step; once the last entry is reached, the final applied
	/// values remain.
	/// </summary>
	public override void ReplayControl(){
		if (replay_i < total_i - 1) {
			throttle = replay [replay_i].throttle;
			joystick = replay [replay_i].joystick;
			gearMove = replay [replay_i].gearMove;
			gunOn = replay [replay_i].gunOn;
			bombdrop = replay [replay_i].bombdrop;
			sec_weapon = replay [replay_i].sec_weapon;
			GCtrl.GameCam.shake = gunOn;
			replay_i++;
		}
		if (ai_state == (int)AIstate.Bombing)
			BombingControl ();
	}
	public override void DeadControl(){
		throttle = 0;
		joystick = Vector3.zero;
		gunOn = false;
		gunOnPC = false;
		if (!isAI)
			GCtrl.GameCam.shake = false;
		bombkey = false;
		switchKey = false;
	}
	/// <summary>
	/// Throttle chases the waypoint's localScale.z as a speed target. Within 50 m the next waypoint
	/// is taken, and its localScale.y requests the gear down (2) or up (1). Otherwise the target's
	/// components across the velocity steer roll and pitch, clamped to ±0.3 and ±0.2.
	/// </summary>
	public override void WPControl () {
		if (isHooked || wp_i >= waypoint.Length) {
			throttle = 0;
			joystick.x = 0;
			joystick.y = 0;
		} else {
			
			throttle += 0.001f * (waypoint [wp_i].localScale.z - relativeSpeed.z);
			throttle = Mathf.Clamp (throttle, 0.2f, 1);

			wpv = waypoint [wp_i].position - transform.position;

			if (wpv.magnitude < 50) {
				wp_i++;
				if (wp_i >= waypoint.Length)
					return;
				gearMove = false;
				if (waypoint [wp_i].localScale.y == 2 && gearState == 1)
					gearMove = true;
				if (waypoint [wp_i].localScale.y == 1 && gearState == 2)
					gearMove = true;
			} else {
				wpv.Normalize ();
				Vector3 r = Vector3.Normalize (Vector3.Cross (GetComponent<Rigidbody> ().velocity, Vector3.up));
				Vector3 u = Vector3.Normalize (Vector3.Cross (r, GetComponent<Rigidbody> ().velocity));
				joystick.x = 1.0f * Mathf.Clamp (-0.5f * Vector3.Dot (r, wpv), -0.3f, 0.3f);
				joystick.y = 1.0f * Mathf.Clamp (-0.5f * Vector3.Dot (u, wpv), -0.2f, 0.2f);
			}
		}
	}
	/// <summary>
	/// The evade countdown set by HitByPlayer ends by returning to levelled ground attack. A dead
	/// target makes AirR planes turn on the player and others patrol. A grounded target plane
	/// switches to ground attack.
	/// </summary>
	public override void ChaseControl(){
		if (evadeCount > 0) {
			if (evadeCount == 1) {
				evadeCount = 0;
				ai_state = (int)AIstate.GrondAttackB;
				sub_state = 2;
				gunOn = false;
				enemy = null;
				return;
			} else
				evadeCount --;
		}
		if (((Target)enemy.GetComponent (typeof(Target))).isDead || !enemy.gameObject.activeSelf) {
			if (tag == "AirR" && !GCtrl.player.isDead)
				enemy = GCtrl.player.transform;
			else {
				ai_state = (int)AIstate.Patrol;
				gunOn = false;
				return;
			}				
		}
		if (((Airplane)enemy.GetComponent (typeof(Airplane))) != null && ((Airplane)enemy.GetComponent (typeof(Airplane))).grounded) {
			ai_state = (int)AIstate.GrondAttackB;
			sub_state = 2;
			gunOn = false;
		} else {
			mag = (enemy.position - transform.position).magnitude;
			// The lead aim point adds mag/500 seconds of the target's velocity, so at 500 m it
			// leads by one second.
			wpv = enemy.position + mag / 500 * enemy.GetComponent<Rigidbody> ().velocity - transform.position;
			wpv.Normalize ();
			Vector3 r = Vector3.Normalize (Vector3.Cross (GetComponent<Rigidbody> ().velocity, Vector3.up));

			float dotP = Vector3.Dot (transform.forward, wpv);
			float dotE = Vector3.Dot (transform.forward, enemy.forward);

			Vector3 localV = enemy.transform.InverseTransformDirection (enemy.GetComponent<Rigidbody>().velocity);
			Vector3 vToWP = waypoint [wp_i].position - transform.position;

			// A head-on pass within 300 m, or any target close ahead within 80 m, triggers a
			// full-deflection break.
			if ((dotP > 0.8f && dotE < -0.8f && mag < 300) || (dotP > 0.7f && mag < 80)) {
				sub_state = 1;
				joystick.x = 1;
				joystick.y = -1;
				throttle = 1;
			} else {
				// Throttle matches the target's forward speed and holds chaseDistance; being 20 m
				// too far adds 0.04 per step.
				throttle += 0.002f * (localV.z - relativeSpeed.z) + 0.002f * (mag - chaseDistance);
				levelDot = Vector3.Dot (transform.forward, -Vector3.up);
				if (dotP > 0) {
					sub_state = 3;
					joystick.x = -10 * Vector3.Dot (r, wpv);
					joystick.y = -10 * Vector3.Dot (transform.up, wpv);
				} else if (dotP > -0.7f || dotE < 0.7f || mag > 400) {
					sub_state = 4;
					joystick.x = -10 * Vector3.Dot (r, wpv);
					joystick.y = -10 * levelDot;
				} else if (vToWP.magnitude > 5000) {			//fly away from border						
					sub_state = 5;
					vToWP.Normalize ();
					joystick.x = -10 * Vector3.Dot (r, vToWP);
					joystick.y = -10 * levelDot;
					throttle = 1;
				} else {
					sub_state = 6;
					joystick.x = 5f * Mathf.Sin (GCtrl.frame_i * 0.015f + EPitch * 30f);
					joystick.y = -5f * levelDot + Mathf.Sin (GCtrl.frame_i * 0.019f + EPitch * 30f);
					throttle = 1;
				}			
				// Hard pursuit inputs are clamped to ai_strenthR and ai_strenthP unless the target
				// is well ahead or beyond 1000 m, which is reported as sub_state 2.
				if (dotP < 0.7f && mag < 1000) {
					joystick.x = Mathf.Clamp (joystick.x, -ai_strenthR, ai_strenthR);
					joystick.y = Mathf.Clamp (joystick.y, -ai_strenthP, ai_strenthP);
				} else
					sub_state = 2;
				
				// Below 200 m, or below 800 m in a steep dive, the plane pulls up at full
				// throttle.
				if ((height < 800 && levelDot > 0.7f) || height < 200) {
					joystick.y = -10 * (levelDot + 0.4f);
					throttle = 1;
				}
				throttle = Mathf.Clamp (throttle, 0.5f, 1);
			}
			// The plane fires within 400 m when the aim point lies within about 18 degrees of the
			// nose.
			if (mag < 400 && dotP > 0.95f)
				gunOn = true;
			else
				gunOn = false;	
		}
	}
	/// <summary>
	/// Targets are the waypoints in order, skipping empty slots; when the next one is not a Target,
	/// the plane falls back to chasing the player or patrolling. An airborne target plane switches
	/// to chase.
	/// </summary>
	public override void GroundAttackControl(){
		if (enemy == null) {
			wp_i = 0;
			while(waypoint [wp_i] == null)
				wp_i ++;
			enemy = waypoint[wp_i];
		} else if (((Target)enemy.GetComponent (typeof(Target))).isDead) {
			if (enemy == GCtrl.player.transform) {
				ai_state = (int)AIstate.Patrol;
				gunOn = false;
				return;
			}
			wp_i ++;
			while(waypoint [wp_i] == null)
				wp_i ++;
			if (((Target)waypoint[wp_i].GetComponent (typeof(Target))) != null) {
				enemy = waypoint[wp_i];
				sub_state = 2;
			}
			else {
				if (tag == "AirR" && !GCtrl.player.isDead) {
					ai_state = (int)AIstate.ChaseB;
					enemy = GCtrl.player.transform;
					return;
				}
				else {
					ai_state = (int)AIstate.Patrol;
					gunOn = false;
					return;
				}
			}
		} else if (((Airplane)enemy.GetComponent (typeof(Airplane))) != null && !((Airplane)enemy.GetComponent (typeof(Airplane))).grounded) {
			ai_state = (int)AIstate.ChaseB;
			sub_state = 0;
			gunOn = false;
			return;
		}
		wpv = enemy.position - transform.position;
		if (enemy.GetComponent<Rigidbody>() != null)
			wpv += 1.0f * enemy.GetComponent<Rigidbody>().velocity;
		mag = wpv.magnitude;
		// sub_state 0 climbs toward a point 500 m above the target, and within 1000 m it becomes
		// 1, a dive at 0.3 throttle. Within 200 m it becomes 2, a level breakaway held between 300
		// and 400 m. It returns to 0 only beyond 1000 m with height between 300 and 600. A
		// kamikaze stays in the dive.
		if (sub_state == 2 && mag > 1000 && !(height <= 300f || height >= 600f))
			sub_state = 0;
		else if (sub_state == 0 && !(mag >= 1000))
			sub_state = 1;
		else if (sub_state == 1 && !(mag >= 200) && !kamikaze)
			sub_state = 2;

		if (sub_state == 0) {
			wpv.y += 500;
			throttle = 1;
		} else if (sub_state == 1) {
			throttle = 0.3f;
		} else if (sub_state == 2) {
			wpv = cross_ur + 0.01f * cross_fu;
			if (height < 300)
				wpv.y = 0.25f;
			else if (height > 400)
				wpv.y = -0.25f;
			throttle = 1;
		}
		wpv.Normalize ();
		Vector3 r = Vector3.Normalize (Vector3.Cross (GetComponent<Rigidbody> ().velocity, Vector3.up));

		if (sub_state == 2) {
			joystick.x = -Vector3.Dot (r, wpv);
			joystick.y = -Vector3.Dot (transform.up, wpv);
		} else {
			joystick.x = -5 * Vector3.Dot (r, wpv);
			joystick.y = -10 * Vector3.Dot (transform.up, wpv);
		}
		levelDot = Vector3.Dot (transform.forward, -Vector3.up);

		if ((height < 800 && levelDot > 0.7f) || height < 200) {
			if (sub_state == 2) {
				joystick.y = -10 * (levelDot + 0.4f);
				throttle = 1;
			}
		}

		// Guns fire only in the dive, within 800 m, when aligned within about 18 degrees, and
		// never for a kamikaze.
		if (sub_state == 1 && (!(mag >= 800)) && Vector3.Dot (transform.forward, wpv) > 0.95f && !kamikaze)
			gunOn = true;
		else
			gunOn = false;
	}
	/// <summary>
	/// Patrols while takeoffDelay is positive, then holds breakVector until the counter passes
	/// -150; from 0 that is 151 steps. It then enters next_state.
	/// </summary>
	public override void BreakControl(){
		if (takeoffDelay > 0)
			PatrolControl ();
		else
			joystick = breakVector;
		takeoffDelay --;
		if (takeoffDelay < -150) {
			ai_state = next_state;
			if (next_state == (int)AIstate.ChaseB && enemy == null)
				enemy = GCtrl.player.transform;
			takeoffDelay = 0;
		}
	}
	/// <summary>
	/// Waits out takeoffDelay at idle, then climbs with the nose eased toward level, or slightly up
	/// above 90 knots, and throttle easing to 0.9. Above 200 m it raises the gear and chooses
	/// waypoint, patrol or chase by sec_weapon and tag.
	/// </summary>
	public override void TakeoffControl () {
		if (takeoffDelay > 0) {
			joystick = Vector3.zero;
			throttle = 0;
			takeoffDelay --;
		} else if (height > 200) {
			if (gearState == 2)
				gearMove = true;
			if (sec_weapon == 6)
				ai_state = (int)AIstate.WayP;
			else if (tag == "AirG" || sec_weapon == 4) {
				ai_state = (int)AIstate.Patrol;
			} else {
				ai_state = (int)AIstate.ChaseB;
				if (enemy == null)
					enemy = GCtrl.player.transform;
			}
		} else {
			joystick.x = 0;
			joystick.z = 0;
			if (knots < 90)
				joystick.y = joystick.y + 0.1f * (-2 * Vector3.Dot (transform.forward, -Vector3.up) - joystick.y);
			else
				joystick.y = joystick.y + 0.1f * (-2 * (Vector3.Dot (transform.forward, -Vector3.up) + 0.2f) - joystick.y);
			throttle += 0.1f * (0.9f - throttle);
		}
	}
	/// <summary>
	/// A timed run. At step 30 the bay opens and small bombs are armed. From 61 to 119 a drop is
	/// requested every fifth step, which the 10-step cooldown limits to about one drop every ten
	/// steps. At 150 the bay closes and the plane patrols with weapons off.
	/// </summary>
	public override void BombingControl () {
		joystick = Vector3.zero;
		throttle = 0.8f;
		if (bombingCount == 30) {
			anim.Play ("Open");
			sec_weapon = 5;
		} else if (bombingCount == 150) {
			anim.Play ("Close");
			ai_state = (int)AIstate.Patrol;
			sec_weapon = 4;
			bombingCount = 0;
			return;
		}
		if (bombingCount > 60 && bombingCount < 120 && bulletCount == 0)
			bombdrop = true;
		bombingCount ++;
	}
	/// <summary>
	/// Holds a slot 50 m to the side of and 50 m behind the enemy-field plane, aiming 100 m ahead
	/// of the slot. Throttle moves by up to 0.02 per step with the slot's forward distance; 20 m
	/// ahead adds 0.01.
	/// </summary>
	public override void WingmanControl () {
		if (((Target)enemy.GetComponent (typeof(Target))).isDead) {
			ai_state = (int)AIstate.Patrol;
			gunOn = false;
			return;
		}
		Vector3 r = Vector3.Normalize (Vector3.Cross (Vector3.up, enemy.forward));
		wpv = enemy.position - transform.position - 50 * r - 50 * enemy.forward;
		mag = transform.InverseTransformDirection (wpv).z;
		wpv += 100 * enemy.forward;
		throttle += Mathf.Clamp (0.0005f * mag, -0.02f, 0.02f);
		throttle = Mathf.Clamp (throttle, 0.4f, 1);
		wpv.Normalize ();
		r = Vector3.Normalize (Vector3.Cross (GetComponent<Rigidbody> ().velocity, Vector3.up));
		joystick.x = Mathf.Clamp (-3 * Vector3.Dot (r, wpv), -ai_strenthR, ai_strenthR);
		if (height > 400) {
			joystick.y = -3 * Vector3.Dot (transform.up, wpv);
			joystick.y = Mathf.Clamp (joystick.y, - 0.3f, 0.3f);
		} else {
			// Below 400 m the aim is blended toward straight up, by 0.8 at 200 m or lower.
			pullup = Vector3.Slerp (wpv, Vector3.up, 0.8f * Mathf.Clamp01 ((400 - height) * 0.005f));
			joystick.y = -3 * Vector3.Dot (transform.up, pullup);
		}
	}
	public override void PatrolControl () {
		float mag;
		float yp;
		Vector3 uu;
		// AirG planes on an enemy objective switch to chasing the first living enemy airplane.
		if (tag == "AirG" && GCtrl.objectives[GCtrl.obj_index].type == (int)ObjectiveType.enemy) {
			for (i = 0; i < GCtrl.objectives[GCtrl.obj_index].enemy.Length; i ++){
				if (GCtrl.objectives[GCtrl.obj_index].enemy[i] != null){
					if (!((Target)GCtrl.objectives[GCtrl.obj_index].enemy[i].GetComponent(typeof(Target))).isDead){
						if (((Airplane)GCtrl.objectives[GCtrl.obj_index].enemy[i].GetComponent(typeof(Airplane))) != null){
							enemy = GCtrl.objectives[GCtrl.obj_index].enemy[i];
							ai_state = (int)AIstate.ChaseB;
							break;
						}
					}
				}
			}
			if (ai_state == (int)AIstate.ChaseB)
				return;
		}
		throttle += 0.001f * (waypoint [wp_i].localScale.z - relativeSpeed.z);
		throttle = Mathf.Clamp (throttle, 0.5f, 1);
		wpv = waypoint[wp_i].position - transform.position;
		mag = wpv.magnitude;
		// The climb request is 0.005 per metre of height difference, capped at ±0.25, so 50 m
		// above already saturates it.
		yp = Mathf.Clamp (0.005f * wpv.y, - 0.25f, 0.25f);
		uu = transform.forward;
		uu.y = yp;
		joystick.y = Mathf.Clamp (-0.5f * Vector3.Dot (transform.up, uu), -0.15f, 0.15f);
		// Near the final waypoint the plane holds a slight constant roll instead of steering to
		// it.
		if (wp_i == waypoint.Length - 1 && !(mag >= 1000))
			joystick.x = 0.01f;
		else {
			Vector3 r = Vector3.Normalize (Vector3.Cross (GetComponent<Rigidbody> ().velocity, Vector3.up));
			wpv.Normalize ();
			joystick.x = Mathf.Clamp (-0.5f * Vector3.Dot (r, wpv), -0.25f, 0.25f);
		}
		levelDot = Vector3.Dot (transform.forward, -Vector3.up);
		if ((height < 800 && levelDot > 0.7f) || height < 200) {
			joystick.y = -10 * (levelDot + 0.4f);
			throttle = 1;
		}
		// Waypoints advance within 100 m, except the last, which is never passed.
		if (wp_i < waypoint.Length - 1 && mag < 100)
			wp_i ++;
	}
	/// <summary>
	/// The smoke is stored in thisExplosion so a respawning type -2 plane can remove it after 10 s.
	/// type -1 skips the health bar and removal. With the gear not up, the gear-up colliders and
	/// centre of mass are restored and the wreck gets a 4 m/s hop and a roll spin.
	/// </summary>
	public override void Explode(){
		blood = 0;
		isDead = true;
		if (!isAI)
			GCtrl.mark.gameObject.SetActive (false);
		XAudio.clip = X;
		XAudio.volume = 1.0f;
		XAudio.maxDistance = 1000;
		XAudio.Play ();

		EAudio.clip = B;
		EAudio.pitch = 0.8f;
		EAudio.Play ();
		if (smoke != null){
			thisExplosion = Instantiate(smoke,transform.position,Quaternion.identity);
			thisExplosion.transform.parent = transform;
		}
		if (bigExp != null)
			Instantiate(bigExp,transform.position,Quaternion.identity);

		if (type != -1) {
			GCtrl.ui_eblood.localScale = new Vector3 (0, GCtrl.ui_eblood.localScale.y, GCtrl.ui_eblood.localScale.z);
			if (type == 0)
				Destroy (gameObject, 20.0f);
			else if (type == -2){
				if (GCtrl.bossState == 1) {
					rebornCount = 300;
					Destroy (thisExplosion,10.0f);
				}
				else
					Destroy (gameObject, 20.0f);
			}
		}
		if (gearState != 1) {
			collisions [0].enabled = true;
			collisions [1].enabled = false;
			if (!isAI){
				if (collisions.Length > 2)
					collisions[2].enabled = false;
				for (i = 0; i < wCollider.Length; i ++){
					if (wCollider[i].gameObject.layer == 10)
						wCollider[i].gameObject.layer = 2;
					susPosition[i] = 0;
					wheel[i].localPosition = Vector3.zero;
				}
			}
			GetComponent<Rigidbody> ().centerOfMass = CoM;
			GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity + new Vector3 (0, 4, 0);
			GetComponent<Rigidbody> ().angularVelocity = GetComponent<Rigidbody> ().angularVelocity + 0.5f * transform.forward;
		}
	}
	/// <summary>
	/// Writes the count as an int, then for each step one float throttle, three joystick floats,
	/// three bools and an int weapon; LoadReplay must read back the same order.
	/// </summary>
	public override void SaveReplay(){
		string filepath = Application.persistentDataPath + "/Replay.dat";
		FileStream file = new FileStream (filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
		BinaryWriter w = new BinaryWriter (file);
		total_i = replay_i;
		w.Write (total_i);
		for (i = 0; i < total_i; i ++) {
			w.Write (replay [i].throttle);
			w.Write (replay [i].joystick.x);
			w.Write (replay [i].joystick.y);
			w.Write (replay [i].joystick.z);
			w.Write (replay [i].gearMove);
			w.Write (replay [i].gunOn);
			w.Write (replay [i].bombdrop);
			w.Write (replay [i].sec_weapon);
		}
		w.Close ();
		file.Close ();		
	}
	/// <summary>
	/// Fills the buffer allocated in Start, in the same field order SaveReplay writes.
	/// </summary>
	public override void LoadReplay(){
		string filepath = Application.persistentDataPath + "/Replay.dat";
		FileStream file = new FileStream (filepath, FileMode.Open, FileAccess.Read);
		BinaryReader r = new BinaryReader (file);
		total_i = r.ReadInt32 ();
		for (i = 0; i < total_i; i ++){
			replay[i] = new PlaneControl();
			replay[i].throttle = r.ReadSingle ();
			replay[i].joystick.x = r.ReadSingle ();
			replay[i].joystick.y = r.ReadSingle ();
			replay[i].joystick.z = r.ReadSingle ();
			replay[i].gearMove = r.ReadBoolean ();
			replay[i].gunOn = r.ReadBoolean ();
			replay[i].bombdrop = r.ReadBoolean ();
			replay[i].sec_weapon = r.ReadInt32 ();
		}
		r.Close ();
		file.Close ();
	}
	/// <summary>
	/// A ground attacker hit by the player turns on them for 150 steps, after which ChaseControl
	/// returns it to ground attack.
	/// </summary>
	public override void HitByPlayer(){
		if (ai_state == (int)AIstate.GrondAttackB) {
			ai_state = (int)AIstate.ChaseB;
			enemy = GCtrl.player.transform;
			evadeCount = 150;
		}
	}
	/// <summary>
	/// Restores speed from knots, so 194 knots becomes 100 m/s along the heading. A transitional
	/// gear state is settled to its final state.
	/// </summary>
	public override void ReEnable(){
		gameObject.SetActive (true);
		if (knots != 0)
			transform.GetComponent<Rigidbody>().velocity = (knots/1.94f) * transform.forward;
		EAudio.Play ();
		if (gearState == 1 || gearState == -1)
			SetGearUp ();
		else
			SetGearDown ();
	}
} 

//AI states: GameControl sets 2 patrol (survival planes, turrets), 3 chase (friendlies, chasing waves), 4 ground attack (delay with AI), 6 bombing (cinematic)
public enum AIstate { WayP = 0, Wingman = 1, Patrol = 2, ChaseB = 3, GrondAttackB = 4, Takeoff = 5, Bombing = 6, Break = 7 }
//GameControl.gameState: below End (1 loading, 2 flying) the player flies; Replay is the debug pause (10) that PauseTime toggles with 2
public enum Mode { End = 3, Playing = 2, Replay = 10 }
//Objective.type codes of GameControl's objective branches that Airplane reads
public enum ObjectiveType { enemy = 1, launch = 100 } //1 destroy enemies, 100 place the player
