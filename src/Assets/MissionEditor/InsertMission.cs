/*
 * Holds an insert index, a destination Mission, and a source Mission with its index; Start does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class InsertMission : MonoBehaviour
{
	public int insert;
	public Mission mission;
	public Mission missionFrom;
	public int indexFrom;

	public virtual void Start ()
	{
	}

	public virtual void Main ()
	{
	}
}
