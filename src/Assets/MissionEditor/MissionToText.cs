/*
 * Exports objective texts and messages to a text file, or reads them back into the scene's
 * Mission, with the direction chosen once in Start by writeText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

[System.Serializable]
public class MissionToText : MonoBehaviour
{
  public Mission mission;
  public bool writeText = true;
  public int i;
  public int j;
  public string fileName = "D:/test.txt";

  public virtual void Start ()
  {
     mission = FindObjectOfType<Mission>();
	 if(mission == null)
	   return;

     if(writeText)
        WriteText();
      else
	    ReadText();
  }

  public virtual void WriteText ()
  {
      var sr = File.CreateText(fileName);
      // The layout is one line of texts per objective, followed by one line per message.
      for(i=0 ; i<mission.objectives.Length ; i++)
      {
          sr.WriteLine(mission.objectives[i].texts);
	      for(j=0 ; j<mission.objectives[i].msgs.Length ; j++)
	         sr.WriteLine(mission.objectives[i].msgs[j]);
      }
      sr.Close();
  }
   public virtual void ReadText ()
   {
      var sr = new StreamReader(fileName);
      // Lines are read in write order, so the objective and message counts must match those at
      // write time; past the end of the file, ReadLine yields null.
      for(i=0 ; i<mission.objectives.Length ; i++)
      {
          mission.objectives[i].texts = sr.ReadLine();
	      for(j=0 ; j<mission.objectives[i].msgs.Length ; j++)
	         mission.objectives[i].msgs[j] = sr.ReadLine();
      }
      sr.Close();
   }

   public virtual void Update ()
   {
   }

   public virtual void Main()
   {
   }
}
