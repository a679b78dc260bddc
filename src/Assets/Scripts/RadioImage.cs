/*
 * Steps the sprite of this object's Image through ui_icon, completing one loop every cycle * 30
 * fixed steps and showing each sprite for a quarter of that time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RadioImage : MonoBehaviour
{
	public Sprite[] ui_icon;
	public float cycle;
	private int radioCount;
	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		radioCount++;
		// With cycle 0.4, the count wraps at 12 and the index is count / 3, giving 0 to 3. The
		// count stays below cycle * 30, so the index stays below 4 and ui_icon needs four sprites.
		if (radioCount >= cycle * 30f)
		{
			radioCount = 0;
		}
		((Image)this.transform.GetComponent(typeof(Image))).sprite = ui_icon[(int)((float)radioCount / (cycle * 7.5f))];
	}

	public virtual void Main()
	{
	}
	public RadioImage()
	{
		cycle = 0.4f;
	}
}
