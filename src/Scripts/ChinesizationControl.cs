/*
 * Replaces the text of fixed UI labels in several named canvases with Chinese strings, and hides
 * some elements by setting their scale to zero. OnChinesization is a coroutine, so it must be run
 * with StartCoroutine: it looks up the canvases, waits one real-time second, then edits each label
 * by its hierarchy path. OnHideAll hides three buttons on the main canvas. OnShowChild and
 * OnShowText only log names and text, which helps find the paths used here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class ChinesizationControl : MonoBehaviour {

	/// <summary>
	/// Walks the hierarchy depth first by recursion, logging each parent and child pair before
	/// descending into that child.
	/// </summary>
	public void  OnShowChild (Transform  parent){
		for (int i = 0; i < parent.childCount; i++) {
			Debug.Log("父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}
	public void  OnShowText (Transform  parent){
		// The array also holds a Text on the parent itself, and by default it skips inactive
		// objects.
		Text[] childrentext =parent.transform.GetComponentsInChildren<Text> ();
		for (int i = 0; i < childrentext.Length; i++) {
			Debug.Log("字体父对象的名字是："+childrentext[i].transform.parent.name+"字体的名字是："+childrentext[i].transform.name+"字体是"+childrentext[i].text);
		}
	}
	/// <summary>
	/// Zero scale hides the buttons while leaving them active. GameObject.Find only sees active
	/// objects, so Canvas-main must be active when this runs.
	/// </summary>
	public static void  OnHideAll (){
		GameObject Canvasmain=GameObject.Find("Canvas-main");
		Canvasmain.transform.Find("ButtonFacebook").localScale=Vector3.zero;
		Canvasmain.transform.Find("ButtonLeader").localScale=Vector3.zero;
		Canvasmain.transform.Find("ButtonAchieve").localScale=Vector3.zero;
	}
	//获取UI
	public static IEnumerator  OnChinesization (){
		// The canvases are found before the wait, so each must be active when the coroutine
		// starts. The label paths are only resolved after the wait.
		GameObject Canvasmenu=GameObject.Find("Canvas-main");
		GameObject CanvasStore=GameObject.Find("Canvas-Store");
		GameObject CanvasScene=GameObject.Find("Canvas-Scene");
		GameObject CanvasMission=GameObject.Find("Canvas-Mission");
		GameObject Canvassettings=GameObject.Find("Canvas-settings");
		GameObject Canvascampaign=GameObject.Find("Canvas-Campaign");

		// A realtime wait ignores Time.timeScale, so the delay still passes while the game is
		// paused.
		yield return new WaitForSecondsRealtime(1.00f);



		///main
		Canvasmenu.transform.Find("Contents/Item-campaign/Text").GetComponent<Text>().text = ("战役模式");
			
		Canvasmenu.transform.Find("Contents/Item-freeflight/Text").GetComponent<Text>().text = ("自由飞行");
		
		Canvasmenu.transform.Find("Contents/Item-hangar/Text").GetComponent<Text>().text = ("机库");
		
		Canvasmenu.transform.Find("Contents/Item-settings/Text").GetComponent<Text>().text = ("设置");
		
		Canvasmenu.transform.Find("Contents/Item-stats/Text").GetComponent<Text>().text = ("统计资料");




		///store
		CanvasStore.transform.Find("Panel-black/Toggle-pack/Label").GetComponent<Text>().text = ("组合包");
		
		CanvasStore.transform.Find("Panel-black/Toggle-funds/Label").GetComponent<Text>().text = ("军费");
		
		CanvasStore.transform.Find("Panel-black/Toggle-diamond/Label").GetComponent<Text>().text = ("金币");

		///Scene

		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene01/Text").GetComponent<Text>().text = ("环礁");
		
		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene02/Text").GetComponent<Text>().text = ("太平洋");
		
		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene03/Text").GetComponent<Text>().text = ("内陆");
		
		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene04/Text").GetComponent<Text>().text = ("群岛");
		
		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene05/Text").GetComponent<Text>().text = ("塞班岛");

		// Hides the sixth scene item by zero scale, not by renaming it.
		CanvasScene.transform.Find("ScrollRect-scene/Contents/Item-scene06").transform.localScale=Vector3.zero;

		CanvasScene.transform.Find("Panel-toggle/Toggle-evening/Label").GetComponent<Text>().text=("黄昏");
		
		CanvasScene.transform.Find("Panel-toggle/Toggle-overcast/Label").GetComponent<Text>().text=("多云");

		CanvasScene.transform.Find("bar-unlocked/Button-Hangar/Label").GetComponent<Text>().text=("机库");

		///Setting
		Canvassettings.transform.Find("Panel-toggle/Toggle-control/Label").GetComponent<Text>().text = ("操控");
		
		Canvassettings.transform.Find("Panel-toggle/Toggle-audio/Label").GetComponent<Text>().text = ("声音");

		// Order matters: the cloud toggle is hidden first, and then its position is copied to the
		// audio toggle on the next line. This moves audio into the hidden toggle's slot. Scaling
		// does not change localPosition.
		Canvassettings.transform.Find("Panel-toggle/Toggle-cloud").transform.localScale=Vector3.zero;

		Canvassettings.transform.Find("Panel-toggle/Toggle-audio").localPosition	=Canvassettings.transform.Find("Panel-toggle/Toggle-cloud").localPosition; 

		Canvassettings.transform.Find("Panel-control/Text-control").GetComponent<Text>().text=("操控");

		Canvassettings.transform.Find("Panel-control/Toggle-Tilt/Label").GetComponent<Text>().text=("体感");
		
		Canvassettings.transform.Find("Panel-control/Toggle-Touch/Label").GetComponent<Text>().text=("触控");

		Canvassettings.transform.Find("Panel-control/Toggle-invertY/Label").GetComponent<Text>().text=("Y轴反向");

		Canvassettings.transform.Find("Button-Credit/Label").GetComponent<Text>().text=("制作人员");
		
		// The campaign labels live on a separate canvas, found before the wait.
		Canvascampaign.transform.Find("Contents-pack/Item-train/Label").GetComponent<Text>().text=("训练任务");
		
		Canvascampaign.transform.Find("Contents-pack/Item-c01/Label").GetComponent<Text>().text=("太平洋-同盟国");
		
		Canvascampaign.transform.Find("Contents-pack/Item-c02/Label").GetComponent<Text>().text=("太平洋-轴心国");

		Canvassettings.transform.Find("Text-version (1)").transform.localScale=Vector3.zero;
		
		
		
		
		CanvasMission.transform.Find("Panel-page0/icon-reward/Text").GetComponent<Text>().text=(" 任务奖励：");

		// This keeps the existing text and only strips "PR" from it, so "PR 500" becomes " 500".
		CanvasMission.transform.Find("Panel-page0/TextPV").GetComponent<Text>().text=(CanvasMission.transform.Find("Panel-page0/TextPV").GetComponent<Text>().text).Replace("PR","");


		
		
		CanvasMission.transform.Find("Panel-page1/icon-reward/Text").GetComponent<Text>().text=(" 任务奖励：");

		// Page one strips "PV" instead of "PR".
		CanvasMission.transform.Find("Panel-page1/TextPV").GetComponent<Text>().text=(CanvasMission.transform.Find("Panel-page1/TextPV").GetComponent<Text>().text).Replace("PV","");
		
		// Logged only after every lookup above has succeeded.
		Debug.Log ("汉化完成");
		
		 
	}

}
