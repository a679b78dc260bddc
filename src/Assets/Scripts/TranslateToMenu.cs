/*
 * Reads translated text from two TextAssets and writes it back out as text files on the local D:
 * drive, laid out to match existing text. Start calls only TextMission. TextMission splits the
 * mission text into lines and spreads them over the non-empty lines of each mission text in
 * gameText.missionLangs[1], writing one file per mission. TextMenu picks lines of the menu text by
 * fixed index into four arrays and writes each array to its own file. Both methods reuse the same
 * buffer, writer, file name and counter fields, so each pass overwrites what the previous one left
 * there.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class TranslateToMenu : MonoBehaviour
{
	/// <summary>
	/// Supplies the reference layout; only missionLangs[1] is read.
	/// </summary>
	public GameText gameText;

	/// <summary>
	/// When either asset is unassigned, the method that reads it returns at once and writes
	/// nothing.
	/// </summary>
	public TextAsset txtMenu;
	public TextAsset txtMission;
	
	public string[] tarrMenu;
	public string[] tarrMission;
	/// <summary>
	/// Output buffer, replaced with a new array before each file is built.
	/// </summary>
	public string[] tarrWrite;
	public string[] tarrRef;

	public object fileName;
	public StreamWriter writer;

	public int i;
	public int j;
	/// <summary>
	/// Read position in tarrMission; it advances across missions, not within one.
	/// </summary>
	public int line_i;

	public void Start()
	{
		TextMission();
	}
	
	public void TextMission()
	{
		if(!txtMission) return;
		// Splits on the '\n' character only, so a "\r" from CRLF line endings stays at the end of
		// each line.
		tarrMission = txtMission.text.Split("\n"[0]);
		line_i = 0;
		j = 0;
		
		while(j < gameText.missionLangs[1].missionTexts.Length)
		{
			tarrRef = gameText.missionLangs[1].missionTexts[j].text.Split("\n"[0]);
			tarrWrite = new string[tarrRef.Length];
			
			for(i = 0; i < tarrRef.Length; i++)
			{
				// Blank reference lines stay blank and use up no source line, which keeps the
				// reference's paragraph breaks in the output.
				if(tarrRef[i] == String.Empty)
					tarrWrite[i] = String.Empty;
				else
				{
					// Throws IndexOutOfRangeException if the mission text has fewer lines than all
					// the reference texts' non-empty lines together.
					tarrWrite[i] = tarrMission[line_i];
					line_i++;
				}
			}
			
			// File name is numbered by the mission index; File.CreateText overwrites an existing
			// file.
			fileName = "D:/temp/Mission" + j.ToString() + ".txt";
			writer = File.CreateText((string)fileName);
			
			for(i = 0; i < tarrWrite.Length; i++)
			{
				// The last line gets no trailing newline, so the file splits back into exactly
				// tarrRef.Length lines.
				if(i == tarrWrite.Length - 1)
					writer.Write(tarrWrite[i]);
				else
					writer.Write(tarrWrite[i] + "\n");
			}
			
			writer.Close();
			
			j++;
		}
	}
	
	public void TextMenu()
	{
		if(!txtMenu) return;
		tarrMenu = txtMenu.text.Split("\n"[0]);
		// Each slot takes one menu line by fixed index; some source lines fill several slots, and
		// the highest index used here is 88.
		tarrWrite = new string[84];
		tarrWrite[0] = tarrMenu[0];
		tarrWrite[1] = tarrMenu[1];
		tarrWrite[2] = tarrMenu[2];
		tarrWrite[3] = tarrMenu[3];
		tarrWrite[4] = tarrMenu[4];
		tarrWrite[5] = tarrMenu[5];
		tarrWrite[6] = tarrMenu[6] + "\\n" + tarrMenu[7] + "\\n" + tarrMenu[8] + "\\n" + tarrMenu[9] + "\\n" + tarrMenu[10] + "\\n" + tarrMenu[11] + "\\n" + tarrMenu[12] + "\\n" + tarrMenu[13] + "\\n" + tarrMenu[14] + "\\n" + tarrMenu[15] + "\\n" + tarrMenu[16] + "\\n" + tarrMenu[17] + "\\n" + tarrMenu[18] + "\\n" + tarrMenu[19] + "\\n" + tarrMenu[20] + "\\n" + tarrMenu[21] + "\\n" + tarrMenu[22] + "\\n" + tarrMenu[23] + "\\n" + tarrMenu[24];
		tarrWrite[7] = tarrMenu[25];
		tarrWrite[8] = tarrMenu[26];
		tarrWrite[9] = tarrMenu[27];
		tarrWrite[10] = tarrMenu[28];
		tarrWrite[11] = tarrMenu[28];
		tarrWrite[12] = tarrMenu[3];
		tarrWrite[13] = tarrMenu[29];
		tarrWrite[14] = tarrMenu[30];
		tarrWrite[15] = tarrMenu[31];
		tarrWrite[16] = tarrMenu[32];
		tarrWrite[17] = tarrMenu[33];
		tarrWrite[18] = tarrMenu[34];
		tarrWrite[19] = tarrMenu[35];
		tarrWrite[20] = tarrMenu[36];
		tarrWrite[21] = tarrMenu[37];
		tarrWrite[22] = tarrMenu[38];
		tarrWrite[23] = tarrMenu[39];
		tarrWrite[24] = tarrMenu[34];
		tarrWrite[25] = tarrMenu[36];
		tarrWrite[26] = tarrMenu[37];
		tarrWrite[27] = tarrMenu[35];
		tarrWrite[28] = tarrMenu[30];
		tarrWrite[29] = tarrMenu[31];
		tarrWrite[30] = tarrMenu[32];
		tarrWrite[31] = tarrMenu[33];
		tarrWrite[32] = tarrMenu[40];
		tarrWrite[33] = tarrMenu[40];
		tarrWrite[34] = tarrMenu[40];
		tarrWrite[35] = tarrMenu[40];
		tarrWrite[36] = tarrMenu[41];
		tarrWrite[37] = tarrMenu[41];
		tarrWrite[38] = tarrMenu[41];
		tarrWrite[39] = tarrMenu[41];
		tarrWrite[40] = tarrMenu[42];
		tarrWrite[41] = tarrMenu[43];
		tarrWrite[42] = tarrMenu[44];
		tarrWrite[43] = tarrMenu[45];
		tarrWrite[44] = tarrMenu[46];
		tarrWrite[45] = tarrMenu[47];
		tarrWrite[46] = tarrMenu[48];
		tarrWrite[47] = tarrMenu[49];
		tarrWrite[48] = tarrMenu[50];
		tarrWrite[49] = tarrMenu[51];
		tarrWrite[50] = tarrMenu[52];
		tarrWrite[51] = tarrMenu[3];
		tarrWrite[52] = tarrMenu[53];
		tarrWrite[53] = tarrMenu[54];
		tarrWrite[54] = tarrMenu[55];
		tarrWrite[55] = tarrMenu[56];
		tarrWrite[56] = tarrMenu[57];
		tarrWrite[57] = tarrMenu[58];
		tarrWrite[58] = tarrMenu[59];
		tarrWrite[59] = tarrMenu[60];
		tarrWrite[60] = tarrMenu[61];
		tarrWrite[61] = tarrMenu[62];
		tarrWrite[62] = tarrMenu[63];
		tarrWrite[63] = tarrMenu[64];
		tarrWrite[64] = tarrMenu[65];
		// Appends two spaces and "5" to the source line.
		tarrWrite[65] = tarrMenu[66] + "  5";
		tarrWrite[66] = tarrMenu[67];
		tarrWrite[67] = tarrMenu[68];
		tarrWrite[68] = tarrMenu[69];
		tarrWrite[69] = tarrMenu[70];
		tarrWrite[70] = tarrMenu[71];
		tarrWrite[71] = tarrMenu[69];
		tarrWrite[72] = tarrMenu[71];
		tarrWrite[73] = tarrMenu[69];
		tarrWrite[74] = tarrMenu[72];
		tarrWrite[75] = tarrMenu[73];
		tarrWrite[76] = tarrMenu[74];
		tarrWrite[77] = tarrMenu[74];
		tarrWrite[78] = tarrMenu[75];
		tarrWrite[79] = tarrMenu[76];
		tarrWrite[80] = tarrMenu[74];
		tarrWrite[81] = tarrMenu[74];
		tarrWrite[82] = tarrMenu[87] + " :";
		tarrWrite[83] = tarrMenu[88];

		fileName = "D:/MenuStatic.txt";
		writer = File.CreateText((string)fileName);
		// WriteLine ends every entry, including the last, with a newline, unlike the mission
		// files.
		for(i = 0; i < tarrWrite.Length; i++)
			writer.WriteLine(tarrWrite[i]);
		
		writer.Close();
		
		// Second file: 56 entries drawn from menu lines up to index 113.
		tarrWrite = new string[56];
		tarrWrite[0] = tarrMenu[0];
		tarrWrite[1] = tarrMenu[1];
		tarrWrite[2] = tarrMenu[2];
		tarrWrite[3] = tarrMenu[3];
		tarrWrite[4] = tarrMenu[4];
		tarrWrite[5] = tarrMenu[5];
		tarrWrite[6] = tarrMenu[61];
		tarrWrite[7] = tarrMenu[25];
		tarrWrite[8] = tarrMenu[26];
		tarrWrite[9] = tarrMenu[27];
		tarrWrite[10] = tarrMenu[36];
		tarrWrite[11] = tarrMenu[71];
		tarrWrite[12] = tarrMenu[77];
		tarrWrite[13] = tarrMenu[78];
		tarrWrite[14] = tarrMenu[79];
		tarrWrite[15] = tarrMenu[80];
		tarrWrite[16] = tarrMenu[81];
		tarrWrite[17] = tarrMenu[82];
		tarrWrite[18] = tarrMenu[83];
		tarrWrite[19] = tarrMenu[84];
		tarrWrite[20] = tarrMenu[85] + " " + tarrMenu[84];
		tarrWrite[21] = tarrMenu[85];
		tarrWrite[22] = tarrMenu[86];
		tarrWrite[23] = tarrMenu[87];
		tarrWrite[24] = tarrMenu[77];
		tarrWrite[25] = tarrMenu[88];
		tarrWrite[26] = tarrMenu[89];
		tarrWrite[27] = tarrMenu[90];
		tarrWrite[28] = tarrMenu[91];
		tarrWrite[29] = tarrMenu[92];
		tarrWrite[30] = tarrMenu[93];
		tarrWrite[31] = tarrMenu[94];
		tarrWrite[32] = tarrMenu[79];
		tarrWrite[33] = tarrMenu[95];
		tarrWrite[34] = tarrMenu[95];
		tarrWrite[35] = tarrMenu[96];
		tarrWrite[36] = tarrMenu[97];
		tarrWrite[37] = tarrMenu[98];
		tarrWrite[38] = tarrMenu[99];
		tarrWrite[39] = tarrMenu[100];
		tarrWrite[40] = tarrMenu[101];
		tarrWrite[41] = tarrMenu[102];
		tarrWrite[42] = tarrMenu[105];
		tarrWrite[43] = tarrMenu[105];
		tarrWrite[44] = tarrMenu[105];
		tarrWrite[45] = tarrMenu[105];
		tarrWrite[46] = tarrMenu[105];
		tarrWrite[47] = tarrMenu[105];
		tarrWrite[48] = tarrMenu[106];
		tarrWrite[49] = tarrMenu[107];
		tarrWrite[50] = tarrMenu[108];
		tarrWrite[51] = tarrMenu[109];
		tarrWrite[52] = tarrMenu[110];
		tarrWrite[53] = tarrMenu[111];
		tarrWrite[54] = tarrMenu[112];
		tarrWrite[55] = tarrMenu[113];

		fileName = "D:/MenuDynamic.txt";
		writer = File.CreateText((string)fileName);
		for(i = 0; i < tarrWrite.Length; i++)
			writer.WriteLine(tarrWrite[i]);
		
		writer.Close();
		
		tarrWrite = new string[29];
		tarrWrite[0] = tarrMenu[114];
		tarrWrite[1] = tarrMenu[115];
		tarrWrite[2] = tarrMenu[116];
		tarrWrite[3] = tarrMenu[117];
		tarrWrite[4] = tarrMenu[114];
		tarrWrite[5] = tarrMenu[116];
		tarrWrite[6] = tarrMenu[118];
		tarrWrite[7] = tarrMenu[119];
		tarrWrite[8] = tarrMenu[120];
		tarrWrite[9] = tarrMenu[121];
		tarrWrite[10] = tarrMenu[122];
		tarrWrite[11] = tarrMenu[123];
		tarrWrite[12] = tarrMenu[119];
		tarrWrite[13] = tarrMenu[124];
		tarrWrite[14] = tarrMenu[125];
		tarrWrite[15] = tarrMenu[121];
		tarrWrite[16] = tarrMenu[114];
		tarrWrite[17] = tarrMenu[116];
		tarrWrite[18] = tarrMenu[115];
		tarrWrite[19] = tarrMenu[126];
		tarrWrite[20] = tarrMenu[127];
		tarrWrite[21] = tarrMenu[128];
		tarrWrite[22] = tarrMenu[129];
		tarrWrite[23] = tarrMenu[65];
		// Same suffix as slot 65 of the first file.
		tarrWrite[24] = tarrMenu[66] + "  5";
		tarrWrite[25] = tarrMenu[67];
		tarrWrite[26] = tarrMenu[68];
		tarrWrite[27] = tarrMenu[74];
		tarrWrite[28] = tarrMenu[74];

		fileName = "D:/GameStatic.txt";
		writer = File.CreateText((string)fileName);
		for(i = 0; i < tarrWrite.Length; i++)
			writer.WriteLine(tarrWrite[i]);
		
		writer.Close();
		
		// Fourth file: 36 entries reaching index 150, so the menu text needs at least 151 lines or
		// this method throws before this file is written; the first three files are already on
		// disk by then.
		tarrWrite = new string[36];
		tarrWrite[0] = tarrMenu[130];
		tarrWrite[1] = tarrMenu[131];
		tarrWrite[2] = tarrMenu[132];
		tarrWrite[3] = tarrMenu[133];
		tarrWrite[4] = tarrMenu[134];
		tarrWrite[5] = tarrMenu[134];
		tarrWrite[6] = tarrMenu[134];
		tarrWrite[7] = tarrMenu[134];
		tarrWrite[8] = tarrMenu[134];
		tarrWrite[9] = tarrMenu[134];
		tarrWrite[10] = tarrMenu[79];
		tarrWrite[11] = tarrMenu[135];
		tarrWrite[12] = tarrMenu[135];
		tarrWrite[13] = tarrMenu[85];
		tarrWrite[14] = tarrMenu[84];
		tarrWrite[15] = tarrMenu[86];
		tarrWrite[16] = tarrMenu[136];
		tarrWrite[17] = tarrMenu[137];
		tarrWrite[18] = tarrMenu[125];
		tarrWrite[19] = tarrMenu[119];
		tarrWrite[20] = tarrMenu[120];
		tarrWrite[21] = tarrMenu[138];
		tarrWrite[22] = tarrMenu[139];
		tarrWrite[23] = tarrMenu[140];
		tarrWrite[24] = tarrMenu[141];
		tarrWrite[25] = tarrMenu[142];
		tarrWrite[26] = tarrMenu[143];
		tarrWrite[27] = tarrMenu[144];
		tarrWrite[28] = tarrMenu[145];
		tarrWrite[29] = tarrMenu[146];
		tarrWrite[30] = tarrMenu[147];
		tarrWrite[31] = tarrMenu[148];
		tarrWrite[32] = tarrMenu[149];
		tarrWrite[33] = tarrMenu[91];
		tarrWrite[34] = tarrMenu[92];
		tarrWrite[35] = tarrMenu[150];
			
		// Writer is closed after each file, so a failure in a later file leaves the earlier ones
		// complete.
		fileName = "D:/GameDynamic.txt";
		writer = File.CreateText((string)fileName);
		for(i = 0; i < tarrWrite.Length; i++)
			writer.WriteLine(tarrWrite[i]);
		
		writer.Close();
	}
}
