/*
 * Shows one splash picture per launch, rotating through splashPics with an index kept in
 * PlayerPrefs. Update then counts frames, fades the overlay's alpha from 1 to 0 over 30 frames,
 * and loads scene 1. Awake sets 60 fps, keeps the screen awake, and on Android limits fullscreen
 * resolution to 1280 wide or 720 high depending on aspect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public 
class Splash : MonoBehaviour {
	public RawImage splash;
	public Texture[] splashPics;
	public Image fadeImage;
	public int splash_i = 0;
	private int splash_count=0;
	private int fadeDir = 0;
	private int fadeCount = 60;
	
	
	virtual public void Awake () {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = -1;
		if(Application.platform == RuntimePlatform.Android)
		{
			// Example: 2560x1600 has ratio 1.6, narrower than 16:9 and wider than 1280, so it
			// becomes 1280x800.
			if(1f*Screen.width/Screen.height<1.7778f&&Screen.width>1280)
			{
				Screen.SetResolution(1280,(int)(1280f*Screen.height/Screen.width),true,60);
			}
			else if(1f*Screen.width/Screen.height>1.7778f&&Screen.height>720)
			{
				Screen.SetResolution((int)(720f*Screen.width/Screen.height),720,true,60);
			}
			else
			{
				Screen.SetResolution(Screen.width,Screen.height,true,60);
			}
		}
		else
		{
			Screen.SetResolution(Screen.width,Screen.height,true,60);
		}
	}
	
	virtual public void Start () {
		splash.transform.parent.Find("Text").localScale=Vector3.zero;
		Debug.Log("lordetec--Splash--Start");
		if(PlayerPrefs.HasKey("splash_i")) splash_i = PlayerPrefs.GetInt("splash_i");
		splash.texture = splashPics[splash_i];
		
		splash_i++;
		if(splash_i > splashPics.Length-1){
			splash_i = 0;
		}
		PlayerPrefs.SetInt("splash_i", splash_i);
		
		fadeCount = 60;
		fadeDir = 0;
	}
	
	virtual public void Update () {
		// Counts frames, not seconds: the fade starts at frame 60 and the menu scene loads at
		// frame 300.
		if(splash_count==60){
			fadeDir = -2;
			fadeCount = 60;
		}
		else if(splash_count == 300){
			PlayerPrefs.SetInt("MenuID", 0);
			SceneManager.LoadScene(1);
		}
		
		splash_count++;
	    UpdateFade ();
	}
	
	
	virtual public void UpdateFade (){
		if(fadeDir!=0){
			fadeCount += fadeDir;
			
			float alpha = (fadeCount)/60f;
			alpha = Mathf.Clamp01(alpha);
			
			Color color = fadeImage.color;
			color.a = alpha;
			fadeImage.color = color;
			
			// The exact-zero stop holds only because fadeCount starts at 60 and moves by 2.
			if(fadeDir<0&&fadeCount==0){
				fadeDir = 0;
				return;
			}
			else if(fadeDir>0&&fadeCount==60){
				fadeDir = 0;
				return;
			}
		}
	}
	
	public void OnShowChild(Transform parent)
	{
		for(int i=0;i<parent.childCount;i++)
		{
			Debug.Log("父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild (i).name);
			OnShowChild(parent.GetChild (i));
		}
	}
	
	public void OnShowText(Transform parent)
	{
		Text[] texts=parent.transform.GetComponentsInChildren<Text>();
		for(int j=0;j<texts.Length;j++)
		{
			Debug.Log("字体父对象的名字是："+texts[j].transform.parent.name +"字体的名字是："+ texts[j].transform.name+"字体是"+ texts[j].text);
		}
	}
}
