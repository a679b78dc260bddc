/*
 * Copies fog, ambient and shader globals from the sky settings on Awake, then each frame eases upV
 * and toV toward the target's up and a velocity-biased backward direction. UICamMode 0 builds a
 * chase view from those two vectors and 1 orbits the target through rotateCam; UICamera cycles the
 * mode and clears CamSet so the next frame reinitialises the field of view.
 */
using UnityEngine;

[System.Serializable]
public class WaveCamera : MonoBehaviour
{
	public Transform target;
	public Transform rotateCam;
	public Vector3 ThirdCam = new Vector3(0,3.5f,-15);
	public Vector3 FPCam = new Vector3(0,1,-1);
	public Vector3 FlyVel = Vector3.zero;

 	public void Awake()
 	{
	    RenderSettings.fogMode = sky.fogMode;
	    RenderSettings.fogColor = sky.fogColor;
	    RenderSettings.fogDensity = sky.fogDensity;
	    RenderSettings.ambientLight = sky.ambientLight;
	    GetComponent<Camera>().backgroundColor = sky.fogColor;
	    Shader.SetGlobalColor("GlobalColor", sky.globalColor);
	    Shader.SetGlobalTexture("CubeMap",sky.cubeMap);
	    Shader.SetGlobalTexture("FogMap",sky.fogMap);
 	}

	public bool isLevel = false;

	public float camStartTime;
	public Vector3 targetV;
	public Vector3 newTargetPosition;
	public Vector3 lookat;
	int i;
	public Vector3 initRight;
	public Vector3 cross_ur;
	public Vector3 cross_fu;
	public Vector2 randXY;
	public int CameraMode;
	public int UICamMode=1;
	public int CineCamMode;	
	public float TargetCamCount;
	public bool CamSet = false;
	public bool shake = false;
	public bool reset = false;
	public bool isHome = false;
	public Vector3 pivot = Vector3.zero;
	public RaycastHit hit;

	public void Start()
	{
		// Seeds the view direction behind the target, tilted by cross_ur, so the first Slerp steps
		// start from a sensible origin.
		toV = -Vector3.Normalize(target.transform.forward + 0.3f*cross_ur);
		upV = target.up;
	}

	public Vector3 toV;
	public Vector3 upV;

	public void Update()
	{
		upV = Vector3.Slerp(upV,target.transform.up,Time.deltaTime*3);
		// Velocity is weighted by 0.02, so at 50 units per second it counts as much as the unit
		// forward vector; each frame closes about 3*deltaTime of the gap.
		toV = Vector3.Slerp(toV,-Vector3.Normalize(0.02f*target.GetComponent<Rigidbody>().velocity + target.transform.forward),Time.deltaTime*3);
		if (UICamMode==0)
		{
			if (!CamSet)
			{
				ThirdPCamera(true);
				CamSet = true;
			}
			else
				ThirdPCamera(false);
		}
		else if (UICamMode==1)
		{
			shake = false;
			if (!CamSet)
			{
				RotateCamera(true);
				CamSet = true;
			}
			else
				RotateCamera(false);
		}
	}

	public Sky sky;

	public void OnGUI()
	{
	}

	public virtual void ThirdPCamera (bool init)
	{
		newTargetPosition = target.position;
		if (init)
			GetComponent<Camera>().fieldOfView = 55;
		// With ThirdCam (0,3.5,-15) the camera sits 15 units along toV, which points backward, and
		// 2.8 along upV, then aims 1.4 above the target.
		transform.position = newTargetPosition + upV*0.8f*ThirdCam.y - toV*ThirdCam.z;
		newTargetPosition = newTargetPosition + 0.4f*ThirdCam.y*upV;
		transform.LookAt(newTargetPosition ,Vector3.up);
	}
	
	public virtual void RotateCamera (bool init)
	{
		if (init)
			GetComponent<Camera>().fieldOfView = 40;
		rotateCam.Rotate(10*Vector3.up*Time.deltaTime);
		newTargetPosition = target.position;
		// With the defaults this is 5.25 units up and 22.5 along rotateCam.forward, which turns 10
		// degrees per second around world up.
		transform.position = newTargetPosition + 1.5f*(Vector3.up*ThirdCam.y - rotateCam.forward*ThirdCam.z);
		transform.LookAt(newTargetPosition ,Vector3.up);
	}



	public virtual void UICamera ()
	{
		CamSet = false;
		UICamMode++;
		// Wraps 0 to 1 to 0, so only the two handled modes are ever selected from here.
		if (UICamMode==2) UICamMode = 0;
	}

	public virtual void Main()
	{
	}


}//class
