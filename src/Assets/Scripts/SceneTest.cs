/*
 * On wake, caps the frame rate at 60 and switches to a 960×540 fullscreen mode. It then copies
 * fog, ambient light, the camera background and shader-global colour and textures from the scene's
 * Sky.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SceneTest : MonoBehaviour {
	public Sky sky;
	public Camera GameCam;
	public Transform rotateCam;
	
	public virtual void Awake () {
		Application.targetFrameRate = 60;
		Screen.SetResolution (960, 540, true, 60);

		// If the scene has no Sky, this lookup returns null and the next line throws.
		sky = (Sky)FindObjectOfType(typeof(Sky));
		RenderSettings.fogMode = sky.fogMode;
		RenderSettings.fog = true;
		RenderSettings.fogColor = sky.fogColor;
		RenderSettings.fogDensity = sky.fogDensity;
		RenderSettings.ambientLight = sky.ambientLight;
		GameCam.backgroundColor = sky.fogColor;
		Shader.SetGlobalColor("GlobalColor", sky.globalColor);
		Shader.SetGlobalTexture("CubeMap", sky.cubeMap);
		Shader.SetGlobalTexture("FogMap", sky.fogMap);
	}
	
	public virtual void Update () {
	}
}
