/*
 * Each fixed step either pins this object to the player's position or moves it by mov in world
 * space. GameControl is looked up once in Start, so linkPlayer needs one present in the scene by
 * then.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectTransform : MonoBehaviour
{
	public GameControl GCtrl;
	public bool linkPlayer;
	public Vector3 mov;
	public Vector3 rot;

	public virtual void Start()
	{
		GCtrl = (GameControl)UnityEngine.Object.FindObjectOfType(typeof(GameControl));
	}

	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		if (linkPlayer)
		{
			transform.position = GCtrl.player.transform.position;
		}
		else
		{
			// mov is added once per fixed step without any time scaling, so the speed is mov per
			// physics step.
			transform.position = transform.position + mov;
		}
	}

	public virtual void Main()
	{
	}
}
