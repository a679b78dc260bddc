/*
 * A ground gun that targets one enemy transform, which defaults to the player. Each physics step
 * it leads the enemy by its rigidbody velocity, eases its aim toward that point, turns a rotor
 * flat toward the aim and the turret fully, and fires every interval steps while the aim is not
 * behind it. Awake and Start set up the controller, parent Target, looping 3D sound and first aim.
 * FixedUpdate keeps the on or off state in gunOnLast, so sound and muzzle flash toggle only on
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class AntiAir : MonoBehaviour {
	public GameControl GCtrl;
	public Transform enemy;
	public Transform rotor;
	public Transform turret;
    public Bullet bullet;
    public int initial;
    public int interval = 5;
    public float range = 500;
    public float angleLimit = -1;
    public float accuracy=1;
    public float aimSpeed=0.2f;
    public int strength=2;
     
    private int bulletCount;
    private bool gunOn;
    
    private Vector3 TargetPosition;
    private Vector3 AimPosition;
    private Vector3 vec;
    private float mag;
    
    public Target self;
    public bool gunOnLast;
    
    public AudioClip G;
    public AudioSource GAudio;
    
    public Transform GunFire;
    
	public void Awake () {
		GCtrl = (GameControl)GameControl.FindObjectOfType(typeof(GameControl));
		if(transform.parent!=null) self=transform.parent.GetComponent<Target>();
	}
	
	public void Start () {
		GAudio = gameObject.AddComponent<AudioSource>();
		GAudio.rolloffMode = AudioRolloffMode.Linear;
		GAudio.maxDistance = 500;
		GAudio.loop = true;
		GAudio.playOnAwake=false;
		GAudio.clip = G;
		GAudio.volume = 0.3f;
		GAudio.spatialBlend = 1;


		if(GCtrl!=null && enemy==null && self!=GCtrl.player) enemy=GCtrl.player.transform;
        bulletCount = initial;
        if(enemy!=null) AimPosition=enemy.position;
        // The gun switches itself off unless its parent Target is flagged as a turret.
        if(self!=null && !self.isTurret) gameObject.SetActive(false);
	}
	public void FixedUpdate () {
		if(enemy==null) {
			gunOn=false;
			return;
		}
        bulletCount++;
        // bulletCount cycles from 0 to interval minus 1, so with interval 5 a bullet is due every
        // fifth step.
        if(bulletCount>=interval) bulletCount=0;
       
        mag=(enemy.position-transform.position).magnitude;
        gunOn=false;
        if(mag<range) {
			// The lead grows with distance: at 500 units and accuracy 1 it aims half a second of
			// enemy velocity ahead.
			TargetPosition=enemy.position+(mag/1000)*accuracy*enemy.GetComponent<Rigidbody>().velocity; 
			// Exponential smoothing: aimSpeed 0.2 closes 20% of the remaining gap each step.
			AimPosition+=aimSpeed*(TargetPosition-AimPosition);
			vec=AimPosition; vec.y=rotor.position.y;
			rotor.LookAt(vec);
			
			vec=Vector3.Normalize(AimPosition-transform.position);
			// With the default angleLimit of -1 this passes for every aim direction except exactly
			// behind.
			if(Vector3.Dot(vec,transform.forward)>angleLimit) {
				turret.LookAt(AimPosition);
				gunOn=true;
			}	
		}
        if(enemy==null) gunOn=false;
        else if(enemy.GetComponent<Target>().isDead==true) gunOn=false;
        if(self!=null && self.isDead) gunOn=false;
        if(gunOn && !gunOnLast) {
			// Resetting the counter makes the first bullet fire on the same step the gun turns on.
			bulletCount=0;
			GAudio.Play();
			if(GunFire!=null) GunFire.gameObject.SetActive(true);
		}
		else if(!gunOn && gunOnLast) {
			GAudio.Stop();
			if(GunFire!=null) GunFire.gameObject.SetActive(false);
		}
		gunOnLast=gunOn;
        if(gunOn && bulletCount==0) {
			Bullet spawnedBullet = Instantiate(bullet,turret.position,turret.rotation);
			spawnedBullet.strength=strength;
			spawnedBullet.self=self;
		}		
	}
}
