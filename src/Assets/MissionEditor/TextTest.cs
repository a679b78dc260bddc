using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CAMPAIGNMAPS
{
	public Transform[] maps;
}

[System.Serializable]
public class TextTest : MonoBehaviour
{
	 public int gameMode = 0;
	 public int[] missionID;
	 public int lang_i = 0;

	 public Sky[] skies;
	 public CAMPAIGNMAPS[] campaignMaps;
	 public Transform[] mapsSV;
	 public Transform[] mapsFF;

	 public Mission mission;

	 public Sky sky;

	 public int mapID;
	 public int skyID;

	 public int gameState;

	 public int obj_index = 0;
	 public Objective[] objectives;

	 public SurvivalWave[] survivalWaves;
     public int wave = 0;
     public int waveClamp;

     public CameraControl GameCam;

     public Transform ui_msgbox;
     public Text ui_msg;
     public Text ui_msgCine;

	 public Transform ui_letterH;
	 public Transform ui_letterL;

	 public int frameCount;
	 public int msgCountdown;
	 public int msgCountUp;

	 public AudioSource sndDialog;

	 public int msg_i;

	 public int isReplay = 0;

	 public GameText gameText;

	 //-------------------------------------------------
	 public virtual void Awake ()
	 {
       // Modes 20 and 10 pick a map by mapID. Modes below 10 index campaignMaps and missionID by
       // mode. Any other mode spawns nothing and relies on a Mission already in the scene.
       if(gameMode == 20)
          Instantiate(mapsFF[mapID]);
       else if(gameMode == 10)
          Instantiate(mapsSV[mapID]);
       else if(gameMode < 10)
          Instantiate(campaignMaps[gameMode].maps[missionID[gameMode]]);

	    Car car = FindObjectOfType<Car>();
	    if(car != null)
	      car.gameObject.SetActive(false);

       mission = FindObjectOfType<Mission>();
       gameText.lang_i = lang_i;
       mission.texts = gameText.FindText(mission.texts);
	   mission.Init();

       objectives = mission.objectives;
       survivalWaves = mission.survivalWaves;

       // Modes 10 and 20 use the skyID set here, while campaign modes use the mission's own skyID.
       if(gameMode == 10 || gameMode == 20)
         sky = Instantiate(skies[skyID]);
	   else
         sky = Instantiate(skies[mission.skyID]);

       RenderSettings.fogMode = sky.fogMode;
       RenderSettings.fogColor = sky.fogColor;
       RenderSettings.fogDensity = sky.fogDensity;
       RenderSettings.ambientLight = sky.ambientLight;
       // The clear colour equals the fog colour, so fully fogged geometry matches the empty
       // background.
       GameCam.GetComponent<Camera>().backgroundColor = sky.fogColor;

       Shader.SetGlobalColor("GlobalColor", sky.globalColor);
       Shader.SetGlobalTexture("CubeMap", sky.cubeMap);
       Shader.SetGlobalTexture("FogMap", sky.fogMap);
     }

	 //------------------------------------------------
     public virtual void Update ()
     {
         // Cycles through 0..59.
         frameCount++;
         if(frameCount == 60)
            frameCount = 0;
     }

     //------------------------------------------
     public virtual void FixedUpdate ()
     {
         if(msgCountUp == 1)
           ui_msg.gameObject.SetActive(true);

         // These checks run before the decrement. With countdown N, the text hides on tick N-1 and
         // the box on tick N.
         if( msgCountdown == 1 )
            ui_msgbox.gameObject.SetActive(false);
         else if( msgCountdown == 2)
            ui_msg.gameObject.SetActive(false);

         if(msgCountdown > 0)
         {
            msgCountdown--;
            msgCountUp++;
         }

         // This runs after the decrement, so 1 here means the value was 2 this tick.
         if( objectives[obj_index].type == 3 )
         {
             if( msgCountdown == 1)
             {
			 
                ui_letterH.gameObject.SetActive(false);
                ui_letterL.gameObject.SetActive(false);
                obj_index++;
                ObjInit(obj_index);
             }
	     }
	     else if(objectives[obj_index].type == 4) //Msg
	     {
	        if( msgCountdown == 1)
		    {
		        // Once every message has been shown, the box closes and the next objective starts.
		        // Each message restarts the countdown.
		        if(msg_i >= objectives[obj_index].msgs.Length)
		        {
			        ui_msgbox.gameObject.SetActive(false);
			        obj_index++;
			        ObjInit(obj_index);
		        }
		        else
		        {
		            ui_msg.text = objectives[obj_index].msgs[msg_i].Replace("\\n","\n");
		            // An empty message hides the box and acts as a pause.
		            if(objectives[obj_index].msgs[msg_i] != "")
		            {
		                // A nonzero isReplay still sets the text but skips the box and the sound.
		                if(isReplay == 0)
		                {
		                  ui_msgbox.gameObject.SetActive(true);
			              sndDialog.Play();
		                }
		            }
		            else
			            ui_msgbox.gameObject.SetActive(false);

		            msgCountdown = objectives[obj_index].countdown;
		            msgCountUp = 1;
		            msg_i++;
		        }
		    }
	     }
	     else if(objectives[obj_index].type == 7) //Survival
	     {
	         // Counts down in 30-tick steps: 120, 90, 60 and 30 show 4 to 1, and 0 advances.
	         if(msgCountdown == 120)
	            ui_msg.text = "Wave " + (wave+1).ToString() + " starts in 4...";
	         else if(msgCountdown == 90)
	            ui_msg.text = "Wave " + (wave+1).ToString() + " starts in 3...";
	   	     else if(msgCountdown == 60)
	            ui_msg.text = "Wave " + (wave+1).ToString() + " starts in 2...";
	         else if(msgCountdown == 30)
	            ui_msg.text = "Wave " + (wave+1).ToString() + " starts in 1...";
	   	     else if(msgCountdown == 0)
	         {
                 obj_index++;
                 ObjInit(obj_index);
            }
	     }
		 else
		 {
		     // Type 101 never advances by itself.
		     if(objectives[obj_index].type == 101)
		        return;

		     if(msgCountdown == 0)
		     {
                obj_index++;
                ObjInit(obj_index);
		     }
		 }
     }

     /// <summary>
     /// Type 3 writes only the cinematic text. Other types open the box only for non-empty texts.
     /// </summary>
     public virtual void ObjInit(int index)
     {
	     msgCountdown = objectives[index].countdown;
         msgCountUp = 1;
		 
		 //----Msgbox
		 if(objectives[index].type == 3)
		   ui_msgCine.text = objectives[index].texts.Replace("\\n","\n");
		 else 
         if(objectives[index].texts != "")
         {
             ui_msg.text = objectives[index].texts.Replace("\\n","\n");
             if(isReplay == 0)
             {
         		ui_msgbox.gameObject.SetActive(true);
             	sndDialog.Play();
             }
         }

         // The first message appears when the countdown reaches 1.
         if(objectives[index].type == 4) //InMsg
           msg_i = 0;
     }

     public virtual void Main ()
     {
     }
}
