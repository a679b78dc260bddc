// Stand-in for the platform's ads and cloud-save bridge (outside service): the component on JSInterface's
// object that receives the cs* messages JSInterface sends and answers through that object's js* messages.
// Ads: the interstitial and the banner it is asked to show are printed; a rewarded ad is shown and answered jsHandleFill then
// jsHandleReward. Cloud (for the signed-in player): csSaveGame keeps the bytes in a file under
// persistentDataPath, csLoadGame hands them back through jsCloudToLocal; the state goes back through
// jsCloudButtons: 4 saved, 1 loaded, 2 save failed, 3 load failed.
using System;
using System.IO;

namespace UnityEngine
{
	public class PlatformBridge : MonoBehaviour
	{
		internal PlatformBridge() {}
		internal const int Saved = 4, Loaded = 1, SaveFailed = 2, LoadFailed = 3;

		// The cloud's copy of the save.
		internal static string CloudFile
		{
			get { return Path.Combine(Application.persistentDataPath, "Cloud.dat"); }
		}

		internal void csShowInterstitial()
		{
			Debug.Write("Ads: interstitial");
		}

		internal void csShowReward()
		{
			Debug.Write("Ads: rewarded video");
			SendMessage("jsHandleFill");
			SendMessage("jsHandleReward");
		}

		internal void csShowBanner()
		{
			Debug.Write("Ads: banner shown");
		}

		internal void csHideBanner()
		{
			Debug.Write("Ads: banner hidden");
		}

		// The platform's play time and progress: kept by the platform, read by nothing here.
		internal void csSetTime(double time)
		{
		}

		internal void csSetProgress(float percent)
		{
		}

		internal void csSaveGame(byte[] data)
		{
			int state = SaveFailed;
			if (Social.localUser.authenticated && data != null)
			{
				try
				{
					File.WriteAllBytes(CloudFile, data);
					state = Saved;
				}
				catch (IOException e)
				{
					Debug.Log("Cloud save failed: " + e.Message);
				}
			}
			SendMessage("jsCloudButtons", state);
		}

		internal void csLoadGame()
		{
			byte[] data = null;
			if (Social.localUser.authenticated && File.Exists(CloudFile))
			{
				try
				{
					data = File.ReadAllBytes(CloudFile);
				}
				catch (IOException e)
				{
					Debug.Log("Cloud load failed: " + e.Message);
				}
			}
			if (data != null)
				SendMessage("jsCloudToLocal", data);
			SendMessage("jsCloudButtons", data != null ? Loaded : LoadFailed);
		}

		internal void csCloudSaveUI()
		{
			Debug.Write("Cloud: saved games UI");
		}
	}
}
