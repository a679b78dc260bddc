// Scene 0: the splash screen (Splash) and the object that lives through every scene: JSInterface with the
// billing (MyIAPManager, StoreControl) and the platform's ads and cloud bridge.
using UnityEngine;
using UnityEngine.UI;

public static class SplashScene
{
	public static void Build()
	{
		GameObject persistent = Blank.Obj("JSInterface");
		persistent.AddComponent<JSInterface>();
		MyIAPManager iap = persistent.AddComponent<MyIAPManager>();
		StoreControl store = persistent.AddComponent<StoreControl>();
		store.myIAP = iap;
		persistent.AddComponent<PlatformBridge>();

		Transform canvas = Blank.Obj("Canvas").transform;
		Splash splash = Blank.Obj("Splash").AddComponent<Splash>();
		splash.splash = Blank.Ui<RawImage>(canvas, "RawImage-splash");
		Blank.Ui<Text>(canvas, "Text");	// the line Splash.Start hides
		splash.fadeImage = Blank.Ui<Image>(canvas, "Image-fade");
		splash.fadeImage.color = new Color(0f, 0f, 0f, 1f);
		Blank.Fill(splash, ("splashPics", 3));
	}
}
