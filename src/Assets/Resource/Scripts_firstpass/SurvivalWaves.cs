/*
 * Builds a fixed table of 40 survival waves on the referenced Mission. Each wave has an enemyCount
 * and four parallel arrays, planeID, transID, planeSpec and ai_strenth, each as long as that
 * count, so entry k of every array belongs to the same enemy. Waves come in blocks of one, two,
 * three and four enemies. Within a block, planeID steps through 0 to 9 (0 to 4 in the first and
 * last blocks) and planeSpec climbs. ai_strenth rises from block to block, and the two top out at
 * 0.5 and 0.48.
 */
using UnityEngine;
public
class SurvivalWaves : MonoBehaviour
{
	public Mission mission;
	void  Awake (){ // Awake: GameControl.Awake copies the table right after it instantiates the mission
		int i;
		// Replaces the array with exactly 40 entries, so valid wave indices are 0 to 39; adding a
		// wave means raising this size and the loop bound together.
		mission.survivalWaves = new SurvivalWave[40];
		// Gives every slot its own SurvivalWave before the field writes below, so no two waves
		// share an instance.
		i = 0;while(i < 40){mission.survivalWaves[i] = new SurvivalWave();i++;}
		// Waves 0-4: one enemy each, planeID 0 to 4, and ai_strenth 0.35, which holds through wave
		// 9.
		mission.survivalWaves[0].enemyCount = 1;
		// A new int[n] is zero-filled, so wave 0 gets planeID 0 and transID 0. The same form gives
		// all-zero arrays in waves 4, 5, 15, 25 and 35.
		mission.survivalWaves[0].planeID = new int[1];
		mission.survivalWaves[0].transID = new int[1];
		// planeSpec runs 0.1, 0.1, 0.15, 0.2, 0.25 across these five waves.
		mission.survivalWaves[0].planeSpec = new float[]{0.1f};
		mission.survivalWaves[0].ai_strenth = new float[]{0.35f};

		// transID equals the wave index for waves 0-3; wave 4 drops back to the zero-filled {0}.
		mission.survivalWaves[1].enemyCount = 1;
		mission.survivalWaves[1].planeID = new int[]{1};
		mission.survivalWaves[1].transID = new int[]{1};
		mission.survivalWaves[1].planeSpec = new float[]{0.1f};
		mission.survivalWaves[1].ai_strenth = new float[]{0.35f};

		mission.survivalWaves[2].enemyCount = 1;
		mission.survivalWaves[2].planeID = new int[]{2};
		mission.survivalWaves[2].transID = new int[]{2};
		mission.survivalWaves[2].planeSpec = new float[]{0.15f};
		mission.survivalWaves[2].ai_strenth = new float[]{0.35f};

		mission.survivalWaves[3].enemyCount = 1;
		mission.survivalWaves[3].planeID = new int[]{3};
		mission.survivalWaves[3].transID = new int[]{3};
		mission.survivalWaves[3].planeSpec = new float[]{0.2f};
		mission.survivalWaves[3].ai_strenth = new float[]{0.35f};

		mission.survivalWaves[4].enemyCount = 1;
		mission.survivalWaves[4].planeID = new int[]{4};
		mission.survivalWaves[4].transID = new int[1];
		mission.survivalWaves[4].planeSpec = new float[]{0.25f};
		mission.survivalWaves[4].ai_strenth = new float[]{0.35f};

		// Waves 5-14: two enemies sharing one planeID, counting from 0 (zero-filled) up to 9.
		mission.survivalWaves[5].enemyCount = 2;
		mission.survivalWaves[5].planeID = new int[2];
		// In waves 5-9 the second transID is the first plus 4 (1,5 / 2,6 / 3,7 / 0,4 / 1,5),
		// reaching 7. From wave 10 on, every transID stays within 0-3.
		mission.survivalWaves[5].transID = new int[]{1,5};
		// planeSpec climbs 0.15 to 0.5 in steps of 0.05, repeating 0.35 at waves 9-10 and 0.5 at
		// waves 13-14.
		mission.survivalWaves[5].planeSpec = new float[]{0.15f,0.15f};
		mission.survivalWaves[5].ai_strenth = new float[]{0.35f,0.35f};

		mission.survivalWaves[6].enemyCount = 2;
		mission.survivalWaves[6].planeID = new int[]{1,1};
		mission.survivalWaves[6].transID = new int[]{2,6};
		mission.survivalWaves[6].planeSpec = new float[]{0.2f,0.2f};
		mission.survivalWaves[6].ai_strenth = new float[]{0.35f,0.35f};

		mission.survivalWaves[7].enemyCount = 2;
		mission.survivalWaves[7].planeID = new int[]{2,2};
		mission.survivalWaves[7].transID = new int[]{3,7};
		mission.survivalWaves[7].planeSpec = new float[]{0.25f,0.25f};
		mission.survivalWaves[7].ai_strenth = new float[]{0.35f,0.35f};

		mission.survivalWaves[8].enemyCount = 2;
		mission.survivalWaves[8].planeID = new int[]{3,3};
		mission.survivalWaves[8].transID = new int[]{0,4};
		mission.survivalWaves[8].planeSpec = new float[]{0.3f,0.3f};
		mission.survivalWaves[8].ai_strenth = new float[]{0.35f,0.35f};

		mission.survivalWaves[9].enemyCount = 2;
		mission.survivalWaves[9].planeID = new int[]{4,4};
		mission.survivalWaves[9].transID = new int[]{1,5};
		mission.survivalWaves[9].planeSpec = new float[]{0.35f,0.35f};
		mission.survivalWaves[9].ai_strenth = new float[]{0.35f,0.35f};

		mission.survivalWaves[10].enemyCount = 2;
		mission.survivalWaves[10].planeID = new int[]{5,5};
		// From here the pair differs by 2 mod 4: {3,1}, {0,2}, {1,3}, {2,0}, {3,1}.
		mission.survivalWaves[10].transID = new int[]{3,1};
		mission.survivalWaves[10].planeSpec = new float[]{0.35f,0.35f};
		// ai_strenth steps from 0.35 to 0.4 at wave 10 and holds through wave 14.
		mission.survivalWaves[10].ai_strenth = new float[]{0.4f,0.4f};

		mission.survivalWaves[11].enemyCount = 2;
		mission.survivalWaves[11].planeID = new int[]{6,6};
		mission.survivalWaves[11].transID = new int[]{0,2};
		mission.survivalWaves[11].planeSpec = new float[]{0.4f,0.4f};
		mission.survivalWaves[11].ai_strenth = new float[]{0.4f,0.4f};

		mission.survivalWaves[12].enemyCount = 2;
		mission.survivalWaves[12].planeID = new int[]{7,7};
		mission.survivalWaves[12].transID = new int[]{1,3};
		mission.survivalWaves[12].planeSpec = new float[]{0.45f,0.45f};
		mission.survivalWaves[12].ai_strenth = new float[]{0.4f,0.4f};

		mission.survivalWaves[13].enemyCount = 2;
		mission.survivalWaves[13].planeID = new int[]{8,8};
		mission.survivalWaves[13].transID = new int[]{2,0};
		mission.survivalWaves[13].planeSpec = new float[]{0.5f,0.5f};
		mission.survivalWaves[13].ai_strenth = new float[]{0.4f,0.4f};

		mission.survivalWaves[14].enemyCount = 2;
		mission.survivalWaves[14].planeID = new int[]{9,9};
		mission.survivalWaves[14].transID = new int[]{3,1};
		mission.survivalWaves[14].planeSpec = new float[]{0.5f,0.5f};
		mission.survivalWaves[14].ai_strenth = new float[]{0.4f,0.4f};

		// Waves 15-24: three enemies sharing one planeID, again 0 (zero-filled) to 9, with
		// ai_strenth 0.45.
		mission.survivalWaves[15].enemyCount = 3;
		mission.survivalWaves[15].planeID = new int[3];
		// transID is three consecutive values mod 4, and the start advances by one each wave:
		// 0,1,2 then 1,2,3 then 2,3,0 then 3,0,1, repeating.
		mission.survivalWaves[15].transID = new int[]{0,1,2};
		// planeSpec restarts at 0.3 and climbs by 0.05 to reach 0.5 at wave 19, where it stays.
		mission.survivalWaves[15].planeSpec = new float[]{0.3f,0.3f,0.3f};
		mission.survivalWaves[15].ai_strenth = new float[]{0.45f,0.45f,0.45f};

		mission.survivalWaves[16].enemyCount = 3;
		mission.survivalWaves[16].planeID = new int[]{1,1,1};
		mission.survivalWaves[16].transID = new int[]{1,2,3};
		mission.survivalWaves[16].planeSpec = new float[]{0.35f,0.35f,0.35f};
		mission.survivalWaves[16].ai_strenth = new float[]{0.45f,0.45f,0.45f};

		mission.survivalWaves[17].enemyCount = 3;
		mission.survivalWaves[17].planeID = new int[]{2,2,2};
		mission.survivalWaves[17].transID = new int[]{2,3,0};
		mission.survivalWaves[17].planeSpec = new float[]{0.4f,0.4f,0.4f};
		mission.survivalWaves[17].ai_strenth = new float[]{0.45f,0.45f,0.45f};

		mission.survivalWaves[18].enemyCount = 3;
		mission.survivalWaves[18].planeID = new int[]{3,3,3};
		mission.survivalWaves[18].transID = new int[]{3,0,1};
		mission.survivalWaves[18].planeSpec = new float[]{0.45f,0.45f,0.45f};
		mission.survivalWaves[18].ai_strenth = new float[]{0.45f,0.45f,0.45f};

		mission.survivalWaves[19].enemyCount = 3;
		mission.survivalWaves[19].planeID = new int[]{4,4,4};
		mission.survivalWaves[19].transID = new int[]{0,1,2};
		mission.survivalWaves[19].planeSpec = new float[]{0.5f,0.5f,0.5f};
		mission.survivalWaves[19].ai_strenth = new float[]{0.45f,0.45f,0.45f};

		// Waves 20-24 hold planeSpec at 0.5 and change only planeID and the transID rotation.
		mission.survivalWaves[20].enemyCount = 3;
		mission.survivalWaves[20].planeID = new int[]{5,5,5};
		mission.survivalWaves[20].transID = new int[]{1,2,3};
		mission.survivalWaves[20].planeSpec = new float[]{0.5f,0.5f,0.5f};
		// ai_strenth steps up to 0.48 here at wave 20 and keeps that value for every remaining
		// wave.
		mission.survivalWaves[20].ai_strenth = new float[]{0.48f,0.48f,0.48f};

		mission.survivalWaves[21].enemyCount = 3;
		mission.survivalWaves[21].planeID = new int[]{6,6,6};
		mission.survivalWaves[21].transID = new int[]{2,3,0};
		mission.survivalWaves[21].planeSpec = new float[]{0.5f,0.5f,0.5f};
		mission.survivalWaves[21].ai_strenth = new float[]{0.48f,0.48f,0.48f};

		mission.survivalWaves[22].enemyCount = 3;
		mission.survivalWaves[22].planeID = new int[]{7,7,7};
		mission.survivalWaves[22].transID = new int[]{3,0,1};
		mission.survivalWaves[22].planeSpec = new float[]{0.5f,0.5f,0.5f};
		mission.survivalWaves[22].ai_strenth = new float[]{0.48f,0.48f,0.48f};

		mission.survivalWaves[23].enemyCount = 3;
		mission.survivalWaves[23].planeID = new int[]{8,8,8};
		mission.survivalWaves[23].transID = new int[]{0,1,2};
		mission.survivalWaves[23].planeSpec = new float[]{0.5f,0.5f,0.5f};
		mission.survivalWaves[23].ai_strenth = new float[]{0.48f,0.48f,0.48f};

		mission.survivalWaves[24].enemyCount = 3;
		mission.survivalWaves[24].planeID = new int[]{9,9,9};
		mission.survivalWaves[24].transID = new int[]{1,2,3};
		mission.survivalWaves[24].planeSpec = new float[]{0.5f,0.5f,0.5f};
		mission.survivalWaves[24].ai_strenth = new float[]{0.48f,0.48f,0.48f};

		// Waves 25-34: four enemies sharing one planeID, 0 (zero-filled) to 9, with ai_strenth
		// 0.48 throughout.
		mission.survivalWaves[25].enemyCount = 4;
		mission.survivalWaves[25].planeID = new int[4];
		// Each transID is a rotation of 0,1,2,3, so every wave uses all four values. The starting
		// value keeps cycling from wave 24: 2, 3, 0, 1 and so on.
		mission.survivalWaves[25].transID = new int[]{2,3,0,1};
		// planeSpec restarts at 0.3 and reaches 0.5 at wave 29.
		mission.survivalWaves[25].planeSpec = new float[]{0.3f,0.3f,0.3f,0.3f};
		mission.survivalWaves[25].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};
	
		mission.survivalWaves[26].enemyCount = 4;
		mission.survivalWaves[26].planeID = new int[]{1,1,1,1};
		mission.survivalWaves[26].transID = new int[]{3,0,1,2};
		mission.survivalWaves[26].planeSpec = new float[]{0.35f,0.35f,0.35f,0.35f};
		mission.survivalWaves[26].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[27].enemyCount = 4;
		mission.survivalWaves[27].planeID = new int[]{2,2,2,2};
		mission.survivalWaves[27].transID = new int[]{0,1,2,3};
		mission.survivalWaves[27].planeSpec = new float[]{0.4f,0.4f,0.4f,0.4f};
		mission.survivalWaves[27].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[28].enemyCount = 4;
		mission.survivalWaves[28].planeID = new int[]{3,3,3,3};
		mission.survivalWaves[28].transID = new int[]{1,2,3,0};
		mission.survivalWaves[28].planeSpec = new float[]{0.45f,0.45f,0.45f,0.45f};
		mission.survivalWaves[28].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[29].enemyCount = 4;
		mission.survivalWaves[29].planeID = new int[]{4,4,4,4};
		mission.survivalWaves[29].transID = new int[]{2,3,0,1};
		mission.survivalWaves[29].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[29].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[30].enemyCount = 4;
		mission.survivalWaves[30].planeID = new int[]{5,5,5,5};
		mission.survivalWaves[30].transID = new int[]{3,0,1,2};
		mission.survivalWaves[30].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[30].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		// Waves 30-34 likewise change only planeID and the transID rotation.
		mission.survivalWaves[31].enemyCount = 4;
		mission.survivalWaves[31].planeID = new int[]{6,6,6,6};
		mission.survivalWaves[31].transID = new int[]{0,1,2,3};
		mission.survivalWaves[31].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[31].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[32].enemyCount = 4;
		mission.survivalWaves[32].planeID = new int[]{7,7,7,7};
		mission.survivalWaves[32].transID = new int[]{1,2,3,0};
		mission.survivalWaves[32].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[32].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[33].enemyCount = 4;
		mission.survivalWaves[33].planeID = new int[]{8,8,8,8};
		mission.survivalWaves[33].transID = new int[]{2,3,0,1};
		mission.survivalWaves[33].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[33].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[34].enemyCount = 4;
		mission.survivalWaves[34].planeID = new int[]{9,9,9,9};
		mission.survivalWaves[34].transID = new int[]{3,0,1,2};
		mission.survivalWaves[34].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[34].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		// Waves 35-39 repeat the planeID and transID of waves 25-29 with the same ai_strenth. Only
		// planeSpec differs: it is held at 0.5 instead of restarting at 0.3.
		mission.survivalWaves[35].enemyCount = 4;
		mission.survivalWaves[35].planeID = new int[4];
		mission.survivalWaves[35].transID = new int[]{2,3,0,1};
		mission.survivalWaves[35].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[35].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};
	
		mission.survivalWaves[36].enemyCount = 4;
		mission.survivalWaves[36].planeID = new int[]{1,1,1,1};
		mission.survivalWaves[36].transID = new int[]{3,0,1,2};
		mission.survivalWaves[36].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[36].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[37].enemyCount = 4;
		mission.survivalWaves[37].planeID = new int[]{2,2,2,2};
		mission.survivalWaves[37].transID = new int[]{0,1,2,3};
		mission.survivalWaves[37].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[37].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		mission.survivalWaves[38].enemyCount = 4;
		mission.survivalWaves[38].planeID = new int[]{3,3,3,3};
		mission.survivalWaves[38].transID = new int[]{1,2,3,0};
		mission.survivalWaves[38].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[38].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};

		// Wave 39 is the last entry: the array was sized to 40, so writing index 40 would throw
		// IndexOutOfRangeException.
		mission.survivalWaves[39].enemyCount = 4;
		mission.survivalWaves[39].planeID = new int[]{4,4,4,4};
		mission.survivalWaves[39].transID = new int[]{2,3,0,1};
		mission.survivalWaves[39].planeSpec = new float[]{0.5f,0.5f,0.5f,0.5f};
		mission.survivalWaves[39].ai_strenth = new float[]{0.48f,0.48f,0.48f,0.48f};
	}
}
