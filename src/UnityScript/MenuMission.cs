/// <summary>
/// Drives the menu's mission-detail panel. While menu screen 10 is shown, a change in the current
/// game mode's selected mission index fills a second page with that mission's title, fuel cost, PV
/// value, reward, description, picture and completed badge. It then slides the first page one page
/// width left or right with eased motion. When the slide ends, the second page's contents are
/// copied onto the first page and the first page snaps back to x = 0, so pages[0] ends up showing
/// the new mission. InitMission fills both pages and records the index so that no slide starts.
/// </summary>
[System.Serializable]
public class MenuMission : UnityEngine.MonoBehaviour
{
    public MenuControl menuCtrl;
    public MenuText menuText;
    public UnityEngine.Sprite picsLocked;
    /// <summary>
    /// Indexed by mission index within the training, campaign 1 and campaign 2 modes. Each array
    /// needs a sprite for every mission of its campaign.
    /// </summary>
    public UnityEngine.Sprite[] picsTrain;
    public UnityEngine.Sprite[] picsCamp01;
    public UnityEngine.Sprite[] picsCamp02;
    public UnityEngine.UI.Image missionPic;
    public int lastGameMode;
    /// <summary>
    /// The mission index last shown. Update compares the current selection with it to choose a
    /// slide direction, and it is updated as soon as a slide starts.
    /// </summary>
    public int lastMissionID;
    /// <summary>
    /// Slide state read by Update: 0 is idle, 1 moves page 0 left toward -1280 for a higher index,
    /// and -1 moves it right toward +1280 for a lower index.
    /// </summary>
    public int dir = -1;
    public int alphaCount = 1;
    /// <summary>
    /// These UI arrays are indexed by page: element 0 belongs to the page that slides and element 1
    /// to the page filled ahead of it. Each array needs at least two entries.
    /// </summary>
    public UnityEngine.UI.Text[] textMissionTitle;
    public UnityEngine.UI.Text[] textMissionDescp;
    public UnityEngine.UI.Text[] textMissionReward;
    public UnityEngine.UI.Text[] textMissionCost;
    public UnityEngine.UI.Text[] textMissionPV;
    public UnityEngine.UI.Image[] PicsMission;
    public UnityEngine.Transform[] imageCompleted;
    /// <summary>
    /// Only pages[0] is animated by Update; pages[1] is only repositioned to ±1280 before a slide.
    /// </summary>
    public UnityEngine.Transform[] pages;
    public virtual void Start()
    {
        // Update treats 0 as idle, so no slide is in progress when the panel first updates,
        // whatever dir held before.
        this.dir = 0;
    }

    public virtual void Update()
    {
        // Selection changes made on other screens are not lost. lastMissionID keeps its old value,
        // so the comparison below starts a slide once screen 10 is active again.
        if (this.menuCtrl.menuID != 10) return;
        // page transision //
        if (this.dir == 0)
        {
            // A higher index puts pages[1] one page width (80 × 16 = 1280) to the right, fills it
            // and starts a leftward slide. lastMissionID is synced at once so each change triggers
            // one slide; changes during a slide wait until dir is back to 0.
            if (this.menuCtrl.missionID[this.menuCtrl.gameMode] > this.lastMissionID)
            {
                int toX = 80 * 16;
                UnityEngine.Vector3 v = pages[1].localPosition;
                v.x = toX;
                pages[1].localPosition = v;
                UpdateMission(1);
                this.lastMissionID = this.menuCtrl.missionID[this.menuCtrl.gameMode];
                this.dir = 1;
            }
            else if (this.menuCtrl.missionID[this.menuCtrl.gameMode] < this.lastMissionID)
            {
                // A lower index mirrors this: pages[1] goes to -1280 and the slide runs rightward.
                int toX = -80 * 16;
                UnityEngine.Vector3 v = pages[1].localPosition;
                v.x = toX;
                pages[1].localPosition = v;
                UpdateMission(1);
                this.lastMissionID = this.menuCtrl.missionID[this.menuCtrl.gameMode];
                this.dir = -1;
            }
        }
        else if (this.dir == 1)
        {
            // Eased approach toward -1280: each frame closes 6 × deltaTime of the remaining gap
            // until the page passes halfway (-640). At 60 fps that factor is 0.1, so the first
            // step from 0 lands at -128.
            if (pages[0].localPosition.x > -80 * 16 / 2)
            {
                float toX = pages[0].localPosition.x + 6 * UnityEngine.Time.deltaTime * ((-80 * 16) - pages[0].localPosition.x);
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
            }
            else if (pages[0].localPosition.x > -80 * 16 + 2)
            {
                // Past halfway the factor doubles to 12 × deltaTime to shorten the tail. An
                // exponential approach never reaches its target, which is why the stop test allows
                // a 2-unit margin.
                float toX = pages[0].localPosition.x + 12 * UnityEngine.Time.deltaTime * ((-80 * 16) - pages[0].localPosition.x);
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
            }
            else
            {
                // Reached once within 2 units of -1280, or past it after a long frame. Page 0
                // takes page 1's content and then snaps back to 0; UpdateMission(0) copies from
                // page 1, so it must run here, after page 1 was filled.
                this.UpdateMission(0);
                int toX = 0;
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
                this.dir = 0;
            }
        }
        else if (this.dir == -1)
        {
            // Mirror of the leftward slide toward +1280, with the same switch at +640 and the same
            // 2-unit stop margin.
            if (pages[0].localPosition.x < 80 * 16 / 2)
            {

                float toX = pages[0].localPosition.x + 6 * UnityEngine.Time.deltaTime * ((80 * 16) - pages[0].localPosition.x);
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
            }
            else if (pages[0].localPosition.x < 80 * 16 - 2)
            {
                float toX = pages[0].localPosition.x + 12 * UnityEngine.Time.deltaTime * ((80 * 16) - pages[0].localPosition.x);
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
            }
            else
            {
                this.UpdateMission(0);
                int toX = 0;
                UnityEngine.Vector3 v = pages[0].localPosition;
                v.x = toX;
                pages[0].localPosition = v;
                this.dir = 0;
            }
        }

    }

    /// <summary>
    /// Page 1 is built from GameData for the current gameMode and mission index. Page 0 only copies
    /// page 1, so page 1 must be filled first.
    /// </summary>
    public virtual void UpdateMission(int page)
    {
        if (page == 1)
        {
            // The title is tarrDynamic[13] followed by the 1-based mission number; for example,
            // missionID 4 shows 5.
            this.textMissionTitle[1].text = this.menuText.tarrDynamic[13] + (this.menuCtrl.missionID[this.menuCtrl.gameMode] + 1).ToString();
            this.textMissionCost[1].text = this.menuText.tarrDynamic[14] + "<b>" + GameData.campaignData[this.menuCtrl.gameMode].missionData[this.menuCtrl.missionID[this.menuCtrl.gameMode]].fuel.ToString() + "</b>";
            // Format #,##0.0 turns 1234.56 into 1,234.6. The reward below uses #,##0, so 25000
            // shows as 25,000.
            this.textMissionPV[1].text = this.menuText.tarrDynamic[15] + "<b>" + GameData.campaignData[this.menuCtrl.gameMode].missionData[this.menuCtrl.missionID[this.menuCtrl.gameMode]].PV.ToString("#,##0.0") + "</b>";
            this.textMissionReward[1].text = GameData.campaignData[this.menuCtrl.gameMode].missionData[this.menuCtrl.missionID[this.menuCtrl.gameMode]].rewardFund.ToString("#,##0");

            // A negative missionState shows the locked text tarrDynamic[51] and hides the badge. A
            // state of 0 or more shows the description, and 1 or more also shows the completed
            // badge.
            if (GameData.gameSave.campaignSave[this.menuCtrl.gameMode].missionState[this.menuCtrl.missionID[this.menuCtrl.gameMode]] >= 0)
            {
                this.textMissionDescp[1].text = GameData.campaignData[this.menuCtrl.gameMode].missionData[this.menuCtrl.missionID[this.menuCtrl.gameMode]].descript;
                if (GameData.gameSave.campaignSave[this.menuCtrl.gameMode].missionState[this.menuCtrl.missionID[this.menuCtrl.gameMode]] >= 1)
                    imageCompleted[1].gameObject.SetActive(true);
                else
                    imageCompleted[1].gameObject.SetActive(false);
            }
            else
            {
                this.textMissionDescp[1].text = this.menuText.tarrDynamic[51];
                this.imageCompleted[1].gameObject.SetActive(false);
            }
            // picsLocked is used only for state -1. Otherwise the sprite comes from the campaign's
            // array at the mission index, and a gameMode outside 0–2 leaves the sprite unchanged.
            if (GameData.gameSave.campaignSave[this.menuCtrl.gameMode].missionState[this.menuCtrl.missionID[this.menuCtrl.gameMode]] == -1)
                this.PicsMission[1].sprite = this.picsLocked;
            else if (this.menuCtrl.gameMode == (int)enumCampaign.Camp0)
                this.PicsMission[1].sprite = this.picsTrain[this.menuCtrl.missionID[this.menuCtrl.gameMode]];
            else if (this.menuCtrl.gameMode == (int)enumCampaign.Camp1)
                this.PicsMission[1].sprite = this.picsCamp01[this.menuCtrl.missionID[this.menuCtrl.gameMode]];
            else if (this.menuCtrl.gameMode == (int)enumCampaign.Camp2)
                this.PicsMission[1].sprite = this.picsCamp02[this.menuCtrl.missionID[this.menuCtrl.gameMode]];
           
        }
        else if (page == 0)
        {
            // Mirrors every text, the sprite and the badge state of page 1 onto page 0 without
            // reading GameData.
            this.textMissionTitle[0].text = this.textMissionTitle[1].text;
            this.textMissionDescp[0].text = this.textMissionDescp[1].text;
            this.textMissionReward[0].text = this.textMissionReward[1].text;
            this.textMissionCost[0].text = this.textMissionCost[1].text;
            this.textMissionPV[0].text = this.textMissionPV[1].text;
            this.PicsMission[0].sprite = this.PicsMission[1].sprite;

            if (this.imageCompleted[1].gameObject.activeSelf)
                this.imageCompleted[0].gameObject.SetActive(true);
            else
                this.imageCompleted[0].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills page 1 and then copies it to page 0. It syncs lastMissionID so the next Update sees no
    /// change and starts no slide.
    /// </summary>
    public virtual void InitMission()
    {
        UpdateMission(1);
        UpdateMission(0);
        this.lastMissionID = this.menuCtrl.missionID[this.menuCtrl.gameMode];
    }

    public virtual void Main()
    {
    }

}

//campaigns by gameMode: 0 training, 1 Pacific Allies, 2 Pacific Axis
public enum enumCampaign { Camp0 = 0, Camp1 = 1, Camp2 = 2 }
