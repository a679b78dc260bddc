/*
 * Holds a position index and a Mission reference; Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class DeleteMission : MonoBehaviour
{
	public int position;
	public Mission mission;

	public virtual void Start ()
	{
	}

	public virtual void Main ()
	{
	}
}
