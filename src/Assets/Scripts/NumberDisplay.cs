/*
 * Shows funds, diamonds and fuel from GameData.gameSave and moves the shown numbers toward the
 * saved values each frame instead of jumping. Awake copies the saved values and writes the text
 * once. Update calls UpdateNumbers, which rewrites a Text only while its number still differs from
 * the save. The "#,##0" format shows 1234567 as 1,234,567, and fuel is shown as current/maximum.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NumberDisplay : MonoBehaviour
{
	public Text textFund;
	public Text textDiamond;

	public Text textFuel;

	public long funds;

	public long diamonds;

	public int fuel;

	public virtual void Awake()
	{
		funds = GameData.gameSave.funds;
		diamonds = GameData.gameSave.diamonds;
		fuel = GameData.gameSave.fuel;
		textFund.text = funds.ToString("#,##0");
		textDiamond.text = diamonds.ToString("#,##0");
		textFuel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(fuel.ToString("#,##0"), "/"), GameData.maxFuel.ToString("#,##0"));
	}

	public virtual void Update()
	{
		UpdateNumbers();
	}

	public virtual void UpdateNumbers()
	{
		if (funds != GameData.gameSave.funds)
		{
			// Moves 5% of the remaining gap per frame, cut to a whole number by the cast; from 0
			// toward 10000 it shows 500, then 975.
			funds = (long)((float)funds + 0.05f * (float)(GameData.gameSave.funds - funds));
			// The snap is needed because, when rising, a gap under 20 gives a step under 1 that
			// the cast drops, so the number would never reach the target.
			if (Mathf.Abs((float)(GameData.gameSave.funds - funds)) < 20)
			{
				funds = GameData.gameSave.funds;
			}
			textFund.text = funds.ToString("#,##0");
		}
		if (diamonds != GameData.gameSave.diamonds)
		{
			// Diamond gaps over 100 shrink by 5% per frame like funds; within 100 the count steps
			// by one per frame, so the last 100 take 100 frames.
			if (Mathf.Abs((float)(GameData.gameSave.diamonds - diamonds)) > 100)
			{
				diamonds = (long)((float)diamonds + 0.05f * (float)(GameData.gameSave.diamonds - diamonds));
			}
			else
			{
				if (diamonds < GameData.gameSave.diamonds)
				{
					diamonds++;
				}
				else
				{
					if (diamonds > GameData.gameSave.diamonds)
					{
						diamonds--;
					}
				}
			}
			textDiamond.text = diamonds.ToString("#,##0");
		}
		if (fuel != GameData.gameSave.fuel)
		{
			// Fuel moves by one per frame in either direction.
			if (fuel < GameData.gameSave.fuel)
			{
				fuel++;
			}
			else
			{
				if (fuel > GameData.gameSave.fuel)
				{
					fuel--;
				}
			}
			textFuel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(fuel.ToString("#,##0"), "/"), GameData.maxFuel.ToString("#,##0"));
		}
	}
	
	public virtual void Main()
	{
	}
}
