using UnityEngine;

//地圖字串讀取格式-城市名
[System.Serializable]
public class MAPSTRINGS
{
	//城市名
	public string[] names;
}
