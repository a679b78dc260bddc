/*
 * An empty component with no fields and an empty Main.
 */
using UnityEngine;

[System.Serializable]
public class MenuTest : MonoBehaviour
{
	public virtual void Main ()
	{
	}
}
