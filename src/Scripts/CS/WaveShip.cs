/*
 * Floats a ship on an analytic two-sine wave surface whose coefficients come from WaveTest._wave,
 * the same array WaveTest sends to shaders. Start sets the launch velocity, audio sources,
 * per-instance fade materials and the kinematic/collider setup. While alive and non-kinematic,
 * FixedUpdate samples wave height and slope, measures submersion dd, and derives buoyancy,
 * levelling torque, drag and how much throttle and steering apply. Explode switches to the dead
 * branch, which sinks, rolls and fades the ship; UpdateShadow places the shadow from the last
 * sampled hitpos and hitnrm.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WaveShip : Target
{
	public bool isKinematic;
	public MeshCollider[] collisions;
	public Vector3 relativeSpeed = Vector3.zero;
	public Vector3 relativeAV = Vector3.zero;

	public Vector3 addForce = Vector3.zero;
	public Vector3 addTorq = Vector3.zero;

	public Vector3 deadTorq = new Vector3(-10,0,0.3f);
	private Vector3 levelTorq = Vector3.zero;
	public Transform shadow;
	public Transform[] canons;
	public GameObject canonExp;
	private int canonI;

	private int randCount;
	public AudioClip C;
	private AudioSource CAudio;

	public Material[] fadeMats;
	public Transform[] fadeObjects;
	public float alpha = 1f;
	public float scrollSpeedV = 0.25f;

	public override void Start ()
	{
		if (AI_mesh != null)
			AI_count = AI_mesh.vertexCount;

        GetComponent<Rigidbody>().velocity = 40*addForce.z*transform.forward;

        // Random.value lies in 0..1, so randCount ends up between 5 and 60.
        randCount = (int)(UnityEngine.Random.value*55 + 5);

		if(XAudio == null)
		{
			XAudio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            XAudio.rolloffMode = AudioRolloffMode.Linear;
            XAudio.maxDistance = 1000;
			XAudio.loop = false;
			XAudio.playOnAwake = false;
			XAudio.volume = 0.4f;
			XAudio.spatialBlend=1;
		}
		XAudio.clip = H;

		if(C != null)
		{
			CAudio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            CAudio.rolloffMode = AudioRolloffMode.Linear;
            CAudio.maxDistance = 4000;
			CAudio.loop = false;
			CAudio.playOnAwake = false;
			CAudio.clip = C;
			CAudio.volume = 0.4f;
			CAudio.spatialBlend=1;
		}


		if(fadeObjects.Length > 0)
		{
			// Each fade object gets its own material copy, index-aligned with fadeObjects so
			// FixedUpdate can fade them by the same index.
			fadeMats = new Material[fadeObjects.Length];
			for (i=0;i<fadeObjects.Length;i++)
			{
				fadeMats[i] = new Material(fadeObjects[i].GetComponent<Renderer>().material);
				fadeObjects[i].GetComponent<Renderer>().material = fadeMats[i];
			}
		}

		// The collider toggling applies only when exactly three mesh colliders are assigned; a
		// non-kinematic Rigidbody needs convex mesh colliders in Unity.
		if (isKinematic)
		{
			GetComponent<Rigidbody>().isKinematic = true;
			if ( collisions.Length == 3 )
			{
				collisions[0].enabled = true;
				collisions[1].convex = false;
				collisions[2].convex = false;
			}
		}
		else
		{
			GetComponent<Rigidbody>().isKinematic = false;
			if (collisions.Length == 3)
		    {
				collisions[0].enabled = false;
				collisions[1].convex = true;
				collisions[2].convex = true;
			}
		}
	}


	public override void Update ()
	{
		UpdateShadow();

		if (!isDead)
		{
			offsetV += scrollSpeedV*Time.deltaTime;
			// Keeps the scroll offset in 0..1 so the float does not grow without bound.
			if (offsetV > 1)
				offsetV -= 1;
			if (fadeMats.Length > 0)
				fadeMats[0].mainTextureOffset = new Vector2(0, offsetV);
		}
	}
	private float offsetV;
	private int i;

	public override void UpdateShadow ()
	{
		shadow.position = transform.position;
		// hitpos is refreshed only in the live non-kinematic physics branch, so otherwise the
		// shadow keeps its last sampled height.
		shadow.position = new Vector3(shadow.position.x,hitpos.y,shadow.position.z);
		// The shadow's forward axis follows the wave normal.
		shadow.rotation = Quaternion.LookRotation(hitnrm,-transform.forward);
	}

    public Vector3 orgPos;
    public Vector3 upv;


    public override void FixedUpdate ()
	{
		if (isDead)
		{
			addForce = Vector3.zero;
			// Applied as a velocity change every physics step, so the downward speed keeps growing
			// while dead.
			addForce.y = -0.03f;

            levelTorq = deadTorq.x*transform.right + deadTorq.z*transform.forward;
            GetComponent<Rigidbody>().AddForce(addForce, ForceMode.VelocityChange);
			// Scaling by mass makes the roll and pitch behave like a fixed angular acceleration
			// regardless of ship weight.
			GetComponent<Rigidbody>().AddTorque(levelTorq*GetComponent<Rigidbody>().mass);

			// From 1 the alpha reaches 0 after 500 physics steps.
			alpha -= 0.002f;
			if (alpha<0)
				alpha = 0;

			for (i=0;i<fadeObjects.Length;i++)
			{
				Color fadeColor = fadeMats[i].color;
				fadeColor.a = alpha;
				fadeMats[i].color = fadeColor;
			}
		}
		else
		{
			if (!isKinematic)
			{
				relativeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
				relativeAV = transform.InverseTransformDirection(GetComponent<Rigidbody>().angularVelocity);

				// Damps sideslip and vertical motion in local space.
				addForce.x = -aeroTrack*relativeSpeed.x;
				addForce.y = -4*relativeSpeed.y;

				xx = wave._wave[0]*transform.position.x + 0.57f*Time.fixedTime;
				zz = wave._wave[1]*transform.position.z + 0.81f*Time.fixedTime;
				hitpos = transform.position;
				// Needs at least four _wave entries: two frequencies then two amplitudes.
				hitpos.y = wave._wave[2]*Mathf.Sin(xx)+wave._wave[3]*Mathf.Sin(zz);


	    		// Example: wave height 0, ship y 2, hullBottom 4 gives dd 2 and aeroFactor 0.2;
	    		// since hullMax 7 caps dd, the default aeroFactor never exceeds 0.7.
	    		dd = Mathf.Clamp(hitpos.y + hullBottom - transform.position.y,0,hullMax);
				aeroFactor = Mathf.Clamp(aeroDD*dd,0,1); //horizontal flight control condition & turn velocity

            	// Approximates the surface slope from the sine phases with fixed small factors.
            	hitnrm.x = -0.08f*Mathf.Cos(xx);
            	hitnrm.z = -0.05f*Mathf.Cos(zz);
            	hitnrm.y = 1;
            	hitnrm = hitnrm.normalized;

	            // The cross product turns the hull's up toward the wave normal, growing with tilt
	            // and submersion.
	            levelTorq = aeroLevel*dd*Vector3.Cross(transform.up,hitnrm); //수평으로...


				// Converted to local space so the pitch component can be amplified by aeroLevelX
				// before AddRelativeTorque.
				levelTorq = transform.InverseTransformDirection(levelTorq);
				levelTorq.x = levelTorq.x*aeroLevelX;

				// Example: dd 2 gives drag 0.2 and angular drag 0.8.
				GetComponent<Rigidbody>().drag = 0.1f + 0.05f*dd;
				GetComponent<Rigidbody>().angularDrag = 0.4f + 0.2f*dd;

				// Stick eases 20% per step toward half the axis; throttle targets 1.05 at axis -1,
				// 0.5 at 0 and -0.05 at 1.
				joystick.x = joystick.x + 0.2f*(0.5f*Input.GetAxis("Horizontal") - joystick.x);
				throttle   = throttle + 0.3f*(-0.5f*(1.1f*Input.GetAxis("Throttle")-1) - throttle);

				addTorq.x = 0;
				addTorq.y = 20*aeroTurn*throttle*joystick.x;
				// The yaw turn torque is countered by twice the current local yaw rate.
				addTorq.y = addTorq.y - 2*relativeAV.y;
				addTorq.z = 5*aeroTurn*throttle*joystick.x;
				addForce.z = aeroPower*throttle;

				GetComponent<Rigidbody>().AddRelativeForce(aeroFactor*addForce, ForceMode.Acceleration);
				// Buoyancy pushes along the wave normal in proportion to submersion.
				GetComponent<Rigidbody>().AddForce(floatFactor*dd*hitnrm, ForceMode.Acceleration);

				GetComponent<Rigidbody>().AddRelativeTorque(levelTorq+aeroFactor*addTorq, ForceMode.Acceleration);
			}//if iskinematic
		}
	}

	public override void Explode ()
	{
		blood = 0;
		isDead = true;

		XAudio.clip = X;
		XAudio.volume = 1f;
		XAudio.Play();
		
		if (BAudio != null)
		{
			BAudio.clip = B;
			BAudio.Play();
		}
		
		if (smoke!=null)
		{
			thisExplosion = Instantiate(smoke,transform.position,transform.rotation);
			thisExplosion.transform.parent = transform;
		}
		if (bigExp!=null)
			Instantiate(bigExp, transform.position, Quaternion.identity);

		// When type is -1 the enemy gauge is untouched and the object is not scheduled for
		// destruction.
		if (type != -1)
		{
			GCtrl.ui_eblood.localScale = new Vector3(0,GCtrl.ui_eblood.localScale.y,GCtrl.ui_eblood.localScale.z);
			Destroy(gameObject,40);
		}
        
		if (isKinematic)
		{
			// Switches to dynamic physics so the dead branch of FixedUpdate can sink and roll the
			// ship.
			isKinematic = false;
			GetComponent<Rigidbody>().isKinematic = false;
			if (collisions.Length == 3)
		    {
				collisions[0].enabled = false;
				collisions[1].convex = true;
				collisions[2].convex = true;
			}
		}
	}//explode


	public Vector3 hitpos;
	public Vector3 hitnrm;
	public float cosx;
	public float cosz;
	public float xx,zz;
	public float dd;
	public float throttle = 0;
	public Vector3 joystick = Vector3.zero;

	public float aeroFactor = 0;//control power
	public float aeroPower = 1;
	public float aeroDD = 0.1f;
	public float aeroTurn = 1;
	public float aeroTrack = 0.3f;
	public float aeroLevel = 20;
	public float aeroLevelX = 10;
	public float aeroDrag = 1;
	public float hullBottom = 4;
	public float hullMax = 7;
	public float floatFactor = 0.1f;
	public WaveTest wave;


	private int AI_count;
	/// <summary>
	/// Wraps an index at most one count out of range: with count 10, 10 gives 0 and -1 gives 9.
	/// </summary>
	public virtual int CircleIndex (int index, int count)
	{
		if( index > (count-1) )
			return index - count;
		else if( index < 0 )
			return index + count;

		return index; 
	}

	private Vector3 wpv;
	public Mesh AI_mesh;
	public int AI_index;

	public virtual Vector3 AICenter (int index)
	{
		Vector3 center = new Vector3();
		Vector3 wv = new Vector3();
		wv = AI_mesh.vertices[index];
		// Negates x and swaps y and z, so vertex (1,2,3) becomes (-1,3,2).
		center.x = -wv.x;
		center.y = wv.z;
		center.z = wv.y;
		return center;
	}


	public virtual void Main()
	{
	}

}//waveShip
