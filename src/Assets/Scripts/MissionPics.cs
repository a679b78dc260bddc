/*
 * Fades the mission picture out and back in whenever the selected campaign or mission changes
 * while menu 10 is shown, and swaps the sprite at the moment the picture is fully transparent.
 * FixedUpdate runs a state machine on dir (-1 fading out, 1 fading in, 0 showing), with alphaCount
 * stepping between 0 and 10 and the alpha set to alphaCount / 10. lastGameMode and lastMapID
 * remember which picture is shown, so a later change can be detected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MissionPics : MonoBehaviour
{
	public MenuControl menuCtrl;
	public Sprite picsLocked;
	public Sprite[] picsTrain;
	public Sprite[] picsCamp01;
	public Sprite[] picsCamp02;
	public Image missionPic;
	public int lastGameMode;
	public int lastMapID;
	public int dir = -1;
	/// <summary>
	/// Starts at 1 so the first fade-out step reaches 0 at once and picks a sprite without a
	/// visible fade.
	/// </summary>
	public int alphaCount = 1;

	public virtual void Start()
	{
		dir = -1;
		alphaCount = 1;
	}
	
	public virtual void FixedUpdate()
	{
		// On any other menu the state is reset and the image hidden. Returning to menu 10 then
		// takes one step to pick the sprite and ten steps to fade it in.
		if (menuCtrl.menuID != 10)
		{
			dir = -1;
			alphaCount = 1;
			Color c = missionPic.color;
			c.a = 0;
			missionPic.color = c;
			return;
		}
		if (dir == 0)
		{
			if (menuCtrl.gameMode != lastGameMode || menuCtrl.missionID[menuCtrl.gameMode] != lastMapID)
			{
				dir = -1;
			}
		}
		else
		{
			if (dir == -1)
			{
				alphaCount--;
				// The locked picture is not faded out: the count jumps to 0 so the swap happens on
				// this step.
				if (missionPic.sprite == picsLocked)
				{
					alphaCount = 0;
				}
				float alpha = (float)alphaCount / 10;
				Color c2 = missionPic.color;
				c2.a = alpha;
				missionPic.color = c2;
				if (alphaCount == 0)
				{
					dir = 1;
					// A mission state of -1 shows the locked sprite. Otherwise the sprite comes
					// from the current campaign's array, indexed by mission ID, so each array
					// needs an entry for every ID it can receive. A game mode matching none of the
					// three campaigns keeps the previous sprite.
					if (GameData.gameSave.campaignSave[menuCtrl.gameMode].missionState[menuCtrl.missionID[menuCtrl.gameMode]] == -1)
					{
						missionPic.sprite = picsLocked;
					}
					else
					{
						if (menuCtrl.gameMode == (int)enumCampaign.Camp0)
						{
							missionPic.sprite = picsTrain[menuCtrl.missionID[menuCtrl.gameMode]];
						}
						else
						{
							if (menuCtrl.gameMode == (int)enumCampaign.Camp1)
							{
								missionPic.sprite = picsCamp01[menuCtrl.missionID[menuCtrl.gameMode]];
							}
							else
							{
								if (menuCtrl.gameMode == (int)enumCampaign.Camp2)
								{
									missionPic.sprite = picsCamp02[menuCtrl.missionID[menuCtrl.gameMode]];
								}
							}
						}
					}
					// Recorded at the swap, so a selection changed during fade-out is shown
					// directly. A selection changed during fade-in is caught by the dir 0 check
					// once the fade-in ends.
					lastGameMode = menuCtrl.gameMode;
					lastMapID = menuCtrl.missionID[menuCtrl.gameMode];
					return;
				}
			}
			else
			{
				if (dir == 1)
				{
					alphaCount++;
					// A locked picture appears at full opacity in one step instead of fading in.
					if (missionPic.sprite == picsLocked)
					{
						alphaCount = 10;
					}
					float alpha = (float)alphaCount / 10;
					Color c3 = missionPic.color;
					c3.a = alpha;
					missionPic.color = c3;
					if (alphaCount == 10)
					{
						dir = 0;
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
