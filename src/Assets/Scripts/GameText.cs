/*
 * Loads per-language UI strings from newline-separated text assets, overwrites the leading entries
 * with fixed Chinese strings, and fills the UI Text components from the static list. Init must run
 * first. It picks the language index lang_i from the system language and builds both string
 * arrays, and FindText and any reader of tarrStatic or tarrDynamic depend on that index and those
 * arrays. Mission texts are looked up by position, with missionLangs[0] serving as the key list.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class MissionLangugage
{
    public TextAsset[] missionTexts;
}


[Serializable]
public class GameText : MonoBehaviour

{
	/// <summary>
	/// Indexed by lang_i, so it needs at least lang_i + 1 elements; element 0 doubles as the lookup
	/// key list in FindText.
	/// </summary>
	public MissionLangugage[] missionLangs;

	public TextAsset[] txtStatic;
	public TextAsset[] txtDynamic;
	
	/// <summary>
	/// Lines of the chosen static text asset; entry i feeds uiTexts[i].
	/// </summary>
	public string[] tarrStatic;
	public string[] tarrDynamic;
	
	public Text[] uiTexts;
	
	/// <summary>
	/// Language slot chosen by Init: 2 for Russian, 3 for Chinese and 1 otherwise; Init never picks
	/// 0.
	/// </summary>
	public int lang_i;

	public virtual void Init()
	{
        //Chinesization
        lang_i = 1;
		// Any system language outside these lists keeps the default of 1, so for example Japanese
		// reads the same assets as English.
		if(Application.systemLanguage == SystemLanguage.English || 
	      	Application.systemLanguage == SystemLanguage.Catalan || 
	      	Application.systemLanguage == SystemLanguage.Czech ||
		  	Application.systemLanguage == SystemLanguage.Danish || 
	      	Application.systemLanguage == SystemLanguage.Dutch || 
	      	Application.systemLanguage == SystemLanguage.Estonian || 
		 	Application.systemLanguage == SystemLanguage.Finnish || 
	      	Application.systemLanguage == SystemLanguage.French ||
	      	Application.systemLanguage == SystemLanguage.German || 
	      	Application.systemLanguage == SystemLanguage.Icelandic || 
		  	Application.systemLanguage == SystemLanguage.Italian || 
	      	Application.systemLanguage == SystemLanguage.Norwegian || 
	      	Application.systemLanguage == SystemLanguage.Polish ||
	      	Application.systemLanguage == SystemLanguage.Portuguese || 
		  	Application.systemLanguage == SystemLanguage.Romanian || 
	      	Application.systemLanguage == SystemLanguage.Slovak || 
	      	Application.systemLanguage == SystemLanguage.Slovenian ||
	      	Application.systemLanguage == SystemLanguage.Spanish || 
		  	Application.systemLanguage == SystemLanguage.Swedish || 
	      	Application.systemLanguage == SystemLanguage.Turkish )
	         	lang_i = 1; // English + Western Europe
		else if (Application.systemLanguage == SystemLanguage.Russian) 
		  	lang_i = 2; // Russian
		else if (Application.systemLanguage == SystemLanguage.ChineseSimplified ||
			Application.systemLanguage == SystemLanguage.ChineseTraditional) 
		  	lang_i = 3; // Chinese
		
		// txtStatic must have more than lang_i elements, or indexing throws before the null check
		// runs.
		if(txtStatic[lang_i]!=null)
		{
			// Splitting on the newline character gives one entry per line, so line n of the asset
			// becomes tarrStatic[n].
			tarrStatic = txtStatic[lang_i].text.Split("\n"[0]);
            // Runs after the split and before uiTexts are filled, so entries 0 to 29 show the
            // Chinese strings whatever lang_i is; the asset needs at least 30 lines or the
            // assignment throws.
            OnChinesizationStatic();

            // Each label takes the entry at its own index, so uiTexts may not be longer than
            // tarrStatic; the literal two-character sequence backslash-n becomes a real line
            // break.
            for (var i=0; i<uiTexts.Length; i++)
				uiTexts[i].text = tarrStatic[i].Replace("\\n", "\n");
		}
		if(txtDynamic[lang_i]!=null) 
		{
			tarrDynamic = txtDynamic[lang_i].text.Split("\n"[0]);
            // Overwrites entries 0 to 35, so the asset needs at least 36 lines; later entries keep
            // the asset text.
            OnChinesizationTarrDynamin();

			// Escape conversion runs after the overwrite, over every entry including the fixed
			// ones.
			for (var i=0; i<tarrDynamic.Length; i++)
				tarrDynamic[i] = tarrDynamic[i].Replace("\\n", "\n");
		}

        // Only logs the two array lengths.
        OnFanToChinesization();
    }
	
	/// <summary>
	/// Finds textA by reference in missionLangs[0] and returns the asset at the same index for
	/// lang_i; with lang_i 2, a match at index 4 returns missionLangs[2].missionTexts[4]. The first
	/// match wins, and null comes back when textA is absent.
	/// </summary>
	public virtual TextAsset FindText(TextAsset textA)
	{
		for (var i=0; i<missionLangs[0].missionTexts.Length; i++)
		if(textA==missionLangs[0].missionTexts[i])
			return missionLangs[lang_i].missionTexts[i];
		return null;
	}

    public virtual void Main()
    {
        


        
    }

    //Chinesization

    private void OnChinesizationTarrDynamin()
    {
        Debug.Log("sasa汉化OnChinesizationTarrDynamin");

        tarrDynamic[0] = "你的飞机被摧毀了";
        tarrDynamic[1] = "你超过时间了";
        tarrDynamic[2] = "你飞太高了";
        tarrDynamic[3] = "我方重要物资被摧毀";
        // Entry 4 opens a colored tag and entries 5 to 9 each close it, so a wave number placed
        // between entry 4 and one of them appears colored, followed by a countdown digit from 5
        // down to 1.
        tarrDynamic[4] = "第 <color=#FFEB04FF>";
        tarrDynamic[5] = "</color>波倒数 <color=#FFEB04FF>5</color>...";
        tarrDynamic[6] = "</color> 波倒数 <color=#FFEB04FF>4</color>...";
        tarrDynamic[7] = "</color> 波倒数 <color=#FFEB04FF>3</color>...";
        tarrDynamic[8] = "</color> 波倒数 <color=#FFEB04FF>2</color>...";
        tarrDynamic[9] = "</color> 波倒数 <color=#FFEB04FF>1</color>...";
        
        tarrDynamic[10] = "油料";
        // Entries 11 and 12 likewise wrap an amount between opening and closing bold, colored
        // tags.
        tarrDynamic[11] = "您需要 <color=#d08000ff><b>";
        tarrDynamic[12] = "</b></color> 油料才能重玩此任务。";
        tarrDynamic[13] = "</b></color> 油料才能重玩此任务。";
        tarrDynamic[14] = "您的油料已满。";
        tarrDynamic[15] = "现在没有免费油料，请稍后重试。";

        tarrDynamic[16] = "剩余时间";
        tarrDynamic[17] = "波数";
        tarrDynamic[18] = "击落数";
        tarrDynamic[19] = "时间";
        tarrDynamic[20] = "距离";
        tarrDynamic[21] = "高度低于";
        tarrDynamic[22] = "敌军";
        tarrDynamic[23] = "友军";
        tarrDynamic[24] = "到达<color=#FFEB04FF>航点</color>";
        tarrDynamic[25] = "指令 : 摧毀<color=red>敌军</color>";
        tarrDynamic[26] = "指令 : 保护<color=lime>友军</color>";
        tarrDynamic[27] = "指令 : 打败<color=red>大王</color>";
        tarrDynamic[28] = "指令 : 待命";
        tarrDynamic[29] = "指令 : 尽可能击落更多敌军";
        tarrDynamic[30] = "自由飞行";
        tarrDynamic[31] = "指令 : 降落飞机";
        tarrDynamic[32] = "任务完成";
        tarrDynamic[33] = "黄金不足";
        tarrDynamic[34] = "请增加黄金。";
        tarrDynamic[35] = "你超出了任务的区域";
        
        
    }

    /// <summary>
    /// Positions must line up with uiTexts, since Init copies entry i to uiTexts[i].
    /// </summary>
    private void OnChinesizationStatic()
    {
        Debug.Log("sasa汉化static");

        tarrStatic[0] = "结束";
        tarrStatic[1] = "重试";
        tarrStatic[2] = "观看直播";
        tarrStatic[3] = "任务失败";
        tarrStatic[4] = "结束";
        tarrStatic[5] = "观看直播";
        tarrStatic[6] = "任务成功";
        tarrStatic[7] = "时间";
        tarrStatic[8] = "距离";
        tarrStatic[9] = "任务奖励";
        tarrStatic[10] = "额外奖励";
        tarrStatic[11] = "生存模式结果";
        tarrStatic[12] = "时间";
        tarrStatic[13] = "生存波数";
        tarrStatic[14] = "击落数";
        tarrStatic[15] = "奖励";
        tarrStatic[16] = "结束";
        tarrStatic[17] = "观看直播";
        tarrStatic[18] = "重试";
        tarrStatic[19] = "游戏暂停";
        tarrStatic[20] = "继续任务";
        tarrStatic[21] = "重新开始";
        tarrStatic[22] = "终止任务";
        tarrStatic[23] = "下一分油料还要 :";
        tarrStatic[24] = "立刻加满 5";
        tarrStatic[25] = "关闭";
        tarrStatic[26] = "";
        tarrStatic[27] = "确定";
        tarrStatic[28] = "确定";
        tarrStatic[29] = "校正";
    }

    private void OnFanToChinesization()
    {
        Debug.Log("sasamenu字体--tarrDynamic--：" + tarrDynamic.Length + "sasamenu字体--tarrStatic--：" + tarrStatic.Length);
    }

    /// <summary>
    /// Logs every entry of both arrays, dynamic entries first.
    /// </summary>
    private void OnShowOrigine()
    {
        for (var i = 0; i < tarrDynamic.Length; i++)

            Debug.Log("sasamenu字体--tarrDynamic--：" + tarrDynamic[i]);


        for (var i = 0; i < tarrStatic.Length; i++)

            Debug.Log("sasamenu字体--tarrStatic--：" + tarrStatic[i]);
    }

}
