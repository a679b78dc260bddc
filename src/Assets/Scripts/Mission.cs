/*
 * Loads a mission's text asset into its objectives and fail message. Init splits the asset into
 * lines and rewrites every line from traditional to simplified Chinese characters. It then logs
 * the lines and hands them out in order, first each objective's title and messages, then the fail
 * text. Both helper methods work on textarr, so textarr must be filled before either runs, and
 * Init fills it before calling them.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Mission : MonoBehaviour
{
	public int skyID;
	public int gameMode;
	public int playerID;
	public int sec_weapon;
	public TextAsset texts;
	/// <summary>
	/// Null until Init finds a text asset; after that it holds one converted entry per line of the
	/// asset, and Init reads it with a running index.
	/// </summary>
	public string[] textarr = null;
	/// <summary>
	/// Init overwrites each objective's texts and msgs entries; the length of every msgs array is
	/// set beforehand and decides how many lines that objective takes.
	/// </summary>
	public Objective[] objectives;
	public SurvivalWave[] survivalWaves;
	public int waveRepeat;
	public Transform[] enemyTrans;
	public Transform homeCam;
	public int compCamDir = 1;
	public Target[] criticals;
	public float timeLimit;
	/// <summary>
	/// Init replaces this only when the line after the last objective message is not empty;
	/// otherwise the serialized value stays.
	/// </summary>
	public string failText;
	/// <summary>
	/// Does nothing when no text asset is assigned, because Unity's object truth test treats a
	/// missing or destroyed asset as false.
	/// </summary>
	public virtual void Init()
	{
		if (texts)
		{
			// Splits on '\n' only, so a file saved with CRLF endings keeps a trailing '\r' in each
			// entry, and a file ending in a newline yields an empty last entry.
			textarr = texts.text.Split(new char[]{"\n"[0]});
			//繁体转简体
			OnChinesization();
			// Only logs the entry count and the entries; it changes nothing.
			OnFanToChinesization();
			// Running index shared by both loops and the fail-text read. With two objectives
			// holding 1 and 2 messages, entries 0 and 1 go to the first objective, entries 2 to 4
			// go to the second, and entry 5 is checked for failText. Every read indexes textarr
			// directly, so an asset with fewer lines than this layout needs throws
			// IndexOutOfRangeException.
			int line = 0;
			for (int i = 0; i < objectives.Length; i++)
			{
				objectives[i].texts = textarr[line];
				line++;
				for (int j = 0; j < objectives[i].msgs.Length; j++)
				{

					// Writes into the existing msgs array and never resizes it, so an objective
					// with a zero-length msgs takes only its title line.
					objectives[i].msgs[j] = textarr[line];
					line++;
				}
			}
			// Reads one entry past the last message, so the asset needs that extra line; an empty
			// entry here keeps the existing failText.
			if (textarr[line] != string.Empty)
			{
				failText = textarr[line];
			}
		}
	}
	
	public virtual void Main()
	{
	}

	/// <summary>
	/// Reads textarr without checking it, so it must run after textarr is filled, as it does in
	/// Init.
	/// </summary>
	private void OnFanToChinesization(){

		Debug.Log("hahamission--textarr--："+textarr.Length);

		// Writes one console entry per line on every Init.
		for (int i = 0; i < textarr.Length; i++)
		{
			Debug.Log("hahamission字体--textarr--："+textarr[i]);
		}
	}

	//将任务中描述的繁体改为简体
	private void OnChinesization(){
		
		// Works entry by entry, so text is matched only within one line. Any character without a
		// rule below passes through unchanged.
		for (int i = 0; i < textarr.Length; i++)
		{
			// Every rule has the same shape: Contains first, then an ordinal Replace that swaps
			// every occurrence in the entry, so one pass per rule is enough. Strings are
			// immutable, so the result must be written back into textarr[i]; the Contains test
			// only skips Replace when there is nothing to change.
			if (textarr[i].Contains("試"))
			{
				textarr[i] = textarr[i].Replace("試", "试");
			}
			if (textarr[i].Contains("衝"))
			{
				textarr[i] = textarr[i].Replace("衝", "冲");
			}
			if (textarr[i].Contains("搖"))
			{
				textarr[i] = textarr[i].Replace("搖", "遥");
			}
			if (textarr[i].Contains("桿"))
			{
				textarr[i] = textarr[i].Replace("桿", "杆");
			}
			if (textarr[i].Contains("觸"))
			{
				textarr[i] = textarr[i].Replace("觸", "触");
			}
			if (textarr[i].Contains("頭"))
			{
				textarr[i] = textarr[i].Replace("頭", "头");
			}
			if (textarr[i].Contains("議"))
			{
				textarr[i] = textarr[i].Replace("議", "议");
			}
			if (textarr[i].Contains("適"))
			{
				textarr[i] = textarr[i].Replace("適", "适");
			}
			if (textarr[i].Contains("砲"))
			{
				textarr[i] = textarr[i].Replace("砲", "炮");
			}
			if (textarr[i].Contains("複"))
			{
				textarr[i] = textarr[i].Replace("複", "复");
			}
			if (textarr[i].Contains("當"))
			{
				textarr[i] = textarr[i].Replace("當", "当");
			}
			if (textarr[i].Contains("穩"))
			{
				textarr[i] = textarr[i].Replace("穩", "稳");
			}
			if (textarr[i].Contains("錯"))
			{
				textarr[i] = textarr[i].Replace("錯", "错");
			}
			if (textarr[i].Contains("樣"))
			{
				textarr[i] = textarr[i].Replace("樣", "样");
			}
			if (textarr[i].Contains("維"))
			{
				textarr[i] = textarr[i].Replace("維", "维");
			}
			if (textarr[i].Contains("魚"))
			{
				textarr[i] = textarr[i].Replace("魚", "鱼");
			}
			if (textarr[i].Contains("魚"))
			{
				textarr[i] = textarr[i].Replace("魚", "鱼");
			}
			if (textarr[i].Contains("較"))
			{
				textarr[i] = textarr[i].Replace("較", "较");
			}
			if (textarr[i].Contains("貨"))
			{
				textarr[i] = textarr[i].Replace("貨", "货");
			}
			// This pair rule must stay above the single 滅 rule further down. If that rule ran
			// first, 撲滅 would become 撲灭 and this pattern would no longer match, and 撲 would stay
			// traditional because it has no rule of its own.
			if (textarr[i].Contains("撲滅"))
			{
				textarr[i] = textarr[i].Replace("撲滅", "扑灭");
			}
			if (textarr[i].Contains("橋"))
			{
				textarr[i] = textarr[i].Replace("橋", "桥");
			}
			if (textarr[i].Contains("驅"))
			{
				textarr[i] = textarr[i].Replace("驅", "驱");
			}
			if (textarr[i].Contains("絕"))
			{
				textarr[i] = textarr[i].Replace("絕", "绝");
			}
			if (textarr[i].Contains("許"))
			{
				textarr[i] = textarr[i].Replace("許", "许");
			}
			if (textarr[i].Contains("開"))
			{
				textarr[i] = textarr[i].Replace("開", "开");
			}
			if (textarr[i].Contains("樑"))
			{
				textarr[i] = textarr[i].Replace("樑", "梁");
			}
			if (textarr[i].Contains("戰"))
			{
				textarr[i] = textarr[i].Replace("戰", "战");
			}
			if (textarr[i].Contains("並"))
			{
				textarr[i] = textarr[i].Replace("並", "并");
			}
			if (textarr[i].Contains("護"))
			{
				textarr[i] = textarr[i].Replace("護", "护");
			}
			if (textarr[i].Contains("彈"))
			{
				textarr[i] = textarr[i].Replace("彈", "弹");
			}
			if (textarr[i].Contains("於"))
			{
				textarr[i] = textarr[i].Replace("於", "于");
			}
			if (textarr[i].Contains("須"))
			{
				textarr[i] = textarr[i].Replace("須", "须");
			}
			if (textarr[i].Contains("駕"))
			{
				textarr[i] = textarr[i].Replace("駕", "驾");
			}
			if (textarr[i].Contains("駛"))
			{
				textarr[i] = textarr[i].Replace("駛", "驶");
			}
			if (textarr[i].Contains("歡"))
			{
				textarr[i] = textarr[i].Replace("歡", "欢");
			}
			if (textarr[i].Contains("盡"))
			{
				textarr[i] = textarr[i].Replace("盡", "尽");
			}
			if (textarr[i].Contains("飄"))
			{
				textarr[i] = textarr[i].Replace("飄", "飘");
			}
			if (textarr[i].Contains("們"))
			{
				textarr[i] = textarr[i].Replace("們", "们");
			}
			if (textarr[i].Contains("隊"))
			{
				textarr[i] = textarr[i].Replace("隊", "队");
			}
			if (textarr[i].Contains("隻"))
			{
				textarr[i] = textarr[i].Replace("隻", "只");
			}
			if (textarr[i].Contains("讓"))
			{
				textarr[i] = textarr[i].Replace("讓", "让");
			}
			if (textarr[i].Contains("裡"))
			{
				textarr[i] = textarr[i].Replace("裡", "里");
			}
			if (textarr[i].Contains("構"))
			{
				textarr[i] = textarr[i].Replace("構", "构");
			}
			if (textarr[i].Contains("脅"))
			{
				textarr[i] = textarr[i].Replace("脅", "胁");
			}
			if (textarr[i].Contains("敗"))
			{
				textarr[i] = textarr[i].Replace("敗", "败");
			}
			if (textarr[i].Contains("傭"))
			{
				textarr[i] = textarr[i].Replace("傭", "佣");
			}
			if (textarr[i].Contains("擊"))
			{
				textarr[i] = textarr[i].Replace("擊", "击");
			}
			if (textarr[i].Contains("從"))
			{
				textarr[i] = textarr[i].Replace("從", "从");
			}
			if (textarr[i].Contains("領"))
			{
				textarr[i] = textarr[i].Replace("領", "领");
			}
			if (textarr[i].Contains("厲"))
			{
				textarr[i] = textarr[i].Replace("厲", "厉");
			}
			if (textarr[i].Contains("國"))
			{
				textarr[i] = textarr[i].Replace("國", "国");
			}
			if (textarr[i].Contains("幹"))
			{
				textarr[i] = textarr[i].Replace("幹", "干");
			}
			if (textarr[i].Contains("間"))
			{
				textarr[i] = textarr[i].Replace("間", "间");
			}
			if (textarr[i].Contains("暫"))
			{
				textarr[i] = textarr[i].Replace("暫", "暂");
			}
			if (textarr[i].Contains("時"))
			{
				textarr[i] = textarr[i].Replace("時", "时");
			}
			if (textarr[i].Contains("後"))
			{
				textarr[i] = textarr[i].Replace("後", "后");
			}
			if (textarr[i].Contains("來"))
			{
				textarr[i] = textarr[i].Replace("來", "来");
			}
			if (textarr[i].Contains("襲"))
			{
				textarr[i] = textarr[i].Replace("襲", "袭");
			}
			if (textarr[i].Contains("衛"))
			{
				textarr[i] = textarr[i].Replace("衛", "卫");
			}
			if (textarr[i].Contains("艦"))
			{
				textarr[i] = textarr[i].Replace("艦", "舰");
			}
			if (textarr[i].Contains("氣"))
			{
				textarr[i] = textarr[i].Replace("氣", "气");
			}
			if (textarr[i].Contains("敵"))
			{
				textarr[i] = textarr[i].Replace("敵", "敌");
			}
			if (textarr[i].Contains("軍"))
			{
				textarr[i] = textarr[i].Replace("軍", "军");
			}
			if (textarr[i].Contains("傷"))
			{
				textarr[i] = textarr[i].Replace("傷", "伤");
			}
			if (textarr[i].Contains("萬"))
			{
				textarr[i] = textarr[i].Replace("萬", "万");
			}
			// Catches 滅 wherever it was not part of 撲滅, which the earlier pair rule has already
			// rewritten.
			if (textarr[i].Contains("滅"))
			{
				textarr[i] = textarr[i].Replace("滅", "灭");
			}
			if (textarr[i].Contains("餘"))
			{
				textarr[i] = textarr[i].Replace("餘", "余");
			}
			if (textarr[i].Contains("慶"))
			{
				textarr[i] = textarr[i].Replace("慶", "庆");
			}
			if (textarr[i].Contains("搶"))
			{
				textarr[i] = textarr[i].Replace("搶", "抢");
			}
			if (textarr[i].Contains("資"))
			{
				textarr[i] = textarr[i].Replace("資", "资");
			}
			if (textarr[i].Contains("鉤"))
			{
				textarr[i] = textarr[i].Replace("鉤", "钩");
			}
			if (textarr[i].Contains("沒"))
			{
				textarr[i] = textarr[i].Replace("沒", "没");
			}
			if (textarr[i].Contains("沒"))
			{
				textarr[i] = textarr[i].Replace("沒", "没");
			}
			if (textarr[i].Contains("勢"))
			{
				textarr[i] = textarr[i].Replace("勢", "势");
			}
			if (textarr[i].Contains("術"))
			{
				textarr[i] = textarr[i].Replace("術", "术");
			}
			if (textarr[i].Contains("儲"))
			{
				textarr[i] = textarr[i].Replace("儲", "储");
			}
			if (textarr[i].Contains("緊"))
			{
				textarr[i] = textarr[i].Replace("緊", "紧");
			}
			if (textarr[i].Contains("標"))
			{
				textarr[i] = textarr[i].Replace("標", "标");
			}
			if (textarr[i].Contains("運"))
			{
				textarr[i] = textarr[i].Replace("運", "运");
			}
			if (textarr[i].Contains("無"))
			{
				textarr[i] = textarr[i].Replace("無", "无");
			}
			if (textarr[i].Contains("風"))
			{
				textarr[i] = textarr[i].Replace("風", "风");
			}
			if (textarr[i].Contains("達"))
			{
				textarr[i] = textarr[i].Replace("達", "达");
			}
			if (textarr[i].Contains("殺"))
			{
				textarr[i] = textarr[i].Replace("殺", "杀");
			}
			if (textarr[i].Contains("視"))
			{
				textarr[i] = textarr[i].Replace("視", "视");
			}
			if (textarr[i].Contains("鄰"))
			{
				textarr[i] = textarr[i].Replace("鄰", "临");
			}
			if (textarr[i].Contains("電"))
			{
				textarr[i] = textarr[i].Replace("電", "电");
			}
			if (textarr[i].Contains("訊"))
			{
				textarr[i] = textarr[i].Replace("訊", "讯");
			}
			if (textarr[i].Contains("線"))
			{
				textarr[i] = textarr[i].Replace("線", "线");
			}
			if (textarr[i].Contains("損"))
			{
				textarr[i] = textarr[i].Replace("損", "损");
			}
			if (textarr[i].Contains("嚴"))
			{
				textarr[i] = textarr[i].Replace("嚴", "严");
			}
			if (textarr[i].Contains("還"))
			{
				textarr[i] = textarr[i].Replace("還", "还");
			}
			if (textarr[i].Contains("這"))
			{
				textarr[i] = textarr[i].Replace("這", "这");
			}
			if (textarr[i].Contains("務"))
			{
				textarr[i] = textarr[i].Replace("務", "务");
			}
			if (textarr[i].Contains("訓"))
			{
				textarr[i] = textarr[i].Replace("訓", "训");
			}
			if (textarr[i].Contains("換"))
			{
				textarr[i] = textarr[i].Replace("換", "换");
			}
			if (textarr[i].Contains("獲"))
			{
				textarr[i] = textarr[i].Replace("獲", "获");
			}
			if (textarr[i].Contains("攝"))
			{
				textarr[i] = textarr[i].Replace("攝", "摄");
			}
			if (textarr[i].Contains("練"))
			{
				textarr[i] = textarr[i].Replace("練", "练");
			}
			if (textarr[i].Contains("幾"))
			{
				textarr[i] = textarr[i].Replace("幾", "几");
			}
			if (textarr[i].Contains("導"))
			{
				textarr[i] = textarr[i].Replace("導", "导");
			}
			if (textarr[i].Contains("纏"))
			{
				textarr[i] = textarr[i].Replace("纏", "缠");
			}
			if (textarr[i].Contains("習"))
			{
				textarr[i] = textarr[i].Replace("習", "习");
			}
			if (textarr[i].Contains("著"))
			{
				textarr[i] = textarr[i].Replace("著", "着");
			}
			if (textarr[i].Contains("為"))
			{
				textarr[i] = textarr[i].Replace("為", "为");
			}
			if (textarr[i].Contains("趕"))
			{
				textarr[i] = textarr[i].Replace("趕", "赶");
			}
			if (textarr[i].Contains("麼"))
			{
				textarr[i] = textarr[i].Replace("麼", "么");
			}

			if (textarr[i].Contains("節"))
			{
				textarr[i] = textarr[i].Replace("節", "节");
			}

			if (textarr[i].Contains("關"))
			{
				textarr[i] = textarr[i].Replace("關", "关");
			}
			if (textarr[i].Contains("處"))
			{
				textarr[i] = textarr[i].Replace("處", "处");
			}
			if (textarr[i].Contains("顯"))
			{
				textarr[i] = textarr[i].Replace("顯", "显");
			}
			// Unlike the other rules, this one deletes text: every occurrence of the Latin letters
			// HUD is removed. A line reading "HUD 顯示" ends as " 显示", with the space kept, because
			// the 顯 rule above has already run.
			if (textarr[i].Contains("HUD"))
			{
				textarr[i] = textarr[i].Replace("HUD", "");
			}
			if (textarr[i].Contains("結"))
			{
				textarr[i] = textarr[i].Replace("結", "结");
			}
			if (textarr[i].Contains("覺"))
			{
				textarr[i] = textarr[i].Replace("覺", "觉");
			}
			if (textarr[i].Contains("門"))
			{
				textarr[i] = textarr[i].Replace("門", "门");
			}
			if (textarr[i].Contains("記"))
			{
				textarr[i] = textarr[i].Replace("記", "记");
			}
			if (textarr[i].Contains("繞"))
			{
				textarr[i] = textarr[i].Replace("繞", "绕");
			}
			if (textarr[i].Contains("鍵"))
			{
				textarr[i] = textarr[i].Replace("鍵", "键");
			}
			if (textarr[i].Contains("減"))
			{
				textarr[i] = textarr[i].Replace("減", "减");
			}
			// 榮 and 譽 have no single-character rules, so they are converted only when they appear
			// together as this pair.
			if (textarr[i].Contains("榮譽"))
			{
				textarr[i] = textarr[i].Replace("榮譽", "荣誉");
			}
			if (textarr[i].Contains("員"))
			{
				textarr[i] = textarr[i].Replace("員", "员");
			}
			if (textarr[i].Contains("請"))
			{
				textarr[i] = textarr[i].Replace("請", "请");
			}
			if (textarr[i].Contains("學"))
			{
				textarr[i] = textarr[i].Replace("學", "学");
			}
			if (textarr[i].Contains("測"))
			{
				textarr[i] = textarr[i].Replace("測", "测");
			}
			if (textarr[i].Contains("過"))
			{
				textarr[i] = textarr[i].Replace("過", "过");
			}
			if (textarr[i].Contains("檢"))
			{
				textarr[i] = textarr[i].Replace("檢", "检");
			}
			if (textarr[i].Contains("島"))
			{
				textarr[i] = textarr[i].Replace("島", "岛");
			}
			if (textarr[i].Contains("嶼"))
			{
				textarr[i] = textarr[i].Replace("嶼", "屿");
			}
			if (textarr[i].Contains("優"))
			{
				textarr[i] = textarr[i].Replace("優", "优");
			}
			if (textarr[i].Contains("陸"))
			{
				textarr[i] = textarr[i].Replace("陸", "陆");
			}
			if (textarr[i].Contains("將"))
			{
				textarr[i] = textarr[i].Replace("將", "将");
			}
			if (textarr[i].Contains("驗"))
			{
				textarr[i] = textarr[i].Replace("驗", "验");
			}
			if (textarr[i].Contains("進"))
			{
				textarr[i] = textarr[i].Replace("進", "进");
			}
			if (textarr[i].Contains("殘"))
			{
				textarr[i] = textarr[i].Replace("殘", "残");
			}
			if (textarr[i].Contains("夠"))
			{
				textarr[i] = textarr[i].Replace("夠", "够");
			}
			if (textarr[i].Contains("動"))
			{
				textarr[i] = textarr[i].Replace("動", "动");
			}
			if (textarr[i].Contains("雖"))
			{
				textarr[i] = textarr[i].Replace("雖", "虽");
			}
			if (textarr[i].Contains("計"))
			{
				textarr[i] = textarr[i].Replace("計", "计");
			}
			if (textarr[i].Contains("證"))
			{
				textarr[i] = textarr[i].Replace("證", "证");
			}
			if (textarr[i].Contains("靜"))
			{
				textarr[i] = textarr[i].Replace("靜", "静");
			}
			if (textarr[i].Contains("會"))
			{
				textarr[i] = textarr[i].Replace("會", "会");
			}
			if (textarr[i].Contains("飛"))
			{
				textarr[i] = textarr[i].Replace("飛", "飞");
			}
			if (textarr[i].Contains("與"))
			{
				textarr[i] = textarr[i].Replace("與", "与");
			}
			if (textarr[i].Contains("點"))
			{
				textarr[i] = textarr[i].Replace("點", "点");
			}
			if (textarr[i].Contains("偵"))
			{
				textarr[i] = textarr[i].Replace("偵", "侦");
			}
			if (textarr[i].Contains("環"))
			{
				textarr[i] = textarr[i].Replace("環", "环");
			}
			// 繼 and 續 are also converted only as this pair; either one alone stays traditional.
			if (textarr[i].Contains("繼續"))
			{
				textarr[i] = textarr[i].Replace("繼續", "继续");
			}
			if (textarr[i].Contains("閃"))
			{
				textarr[i] = textarr[i].Replace("閃", "闪");
			}
			if (textarr[i].Contains("準"))
			{
				textarr[i] = textarr[i].Replace("準", "准");
			}
			if (textarr[i].Contains("備"))
			{
				textarr[i] = textarr[i].Replace("備", "备");
			}
			if (textarr[i].Contains("執"))
			{
				textarr[i] = textarr[i].Replace("執", "执");
			}
			if (textarr[i].Contains("極"))
			{
				textarr[i] = textarr[i].Replace("極", "极");
			}
			if (textarr[i].Contains("個"))
			{
				textarr[i] = textarr[i].Replace("個", "个");
			}


			if (textarr[i].Contains("鬥"))
			{
				textarr[i] = textarr[i].Replace("鬥", "斗");
			}
			if (textarr[i].Contains("尋"))
			{
				textarr[i] = textarr[i].Replace("尋", "寻");
			}

			if (textarr[i].Contains("機"))
			{
				textarr[i] = textarr[i].Replace("機", "机");
			}
			if (textarr[i].Contains("場"))
			{
				textarr[i] = textarr[i].Replace("場", "场");
			}
			if (textarr[i].Contains("該"))
			{
				textarr[i] = textarr[i].Replace("該", "该");
			}
			if (textarr[i].Contains("車"))
			{
				textarr[i] = textarr[i].Replace("車", "车");
			}
			if (textarr[i].Contains("順"))
			{
				textarr[i] = textarr[i].Replace("順", "顺");
			}
			if (textarr[i].Contains("順"))
			{
				textarr[i] = textarr[i].Replace("順", "顺");
			}
			if (textarr[i].Contains("經"))
			{
				textarr[i] = textarr[i].Replace("經", "经");
			}
			if (textarr[i].Contains("單"))
			{
				textarr[i] = textarr[i].Replace("單", "单");
			}
			if (textarr[i].Contains("報"))
			{
				textarr[i] = textarr[i].Replace("報", "报");
			}
			if (textarr[i].Contains("驚"))
			{
				textarr[i] = textarr[i].Replace("驚", "危");
			}
			if (textarr[i].Contains("險"))
			{
				textarr[i] = textarr[i].Replace("險", "险");
			}
			if (textarr[i].Contains("槍"))
			{
				textarr[i] = textarr[i].Replace("槍", "枪");
			}
			if (textarr[i].Contains("對"))
			{
				textarr[i] = textarr[i].Replace("對", "对");
			}
			// 發 here and 髮 further down both map to 发, so different traditional characters can end
			// up identical and the output can't be turned back into the input.
			if (textarr[i].Contains("發"))
			{
				textarr[i] = textarr[i].Replace("發", "发");
			}
			if (textarr[i].Contains("現"))
			{
				textarr[i] = textarr[i].Replace("現", "现");
			}
			if (textarr[i].Contains("補"))
			{
				textarr[i] = textarr[i].Replace("補", "补");
			}
			if (textarr[i].Contains("給"))
			{
				textarr[i] = textarr[i].Replace("給", "给");
			}
			if (textarr[i].Contains("狀"))
			{
				textarr[i] = textarr[i].Replace("狀", "状");
			}
			if (textarr[i].Contains("載"))
			{
				textarr[i] = textarr[i].Replace("載", "载");
			}
			if (textarr[i].Contains("轟"))
			{
				textarr[i] = textarr[i].Replace("轟", "轰");
			}
			if (textarr[i].Contains("隊"))
			{
				textarr[i] = textarr[i].Replace("隊", "队");
			}
			if (textarr[i].Contains("攔"))
			{
				textarr[i] = textarr[i].Replace("攔", "拦");
			}
			if (textarr[i].Contains("則"))
			{
				textarr[i] = textarr[i].Replace("則", "则");
			}
			if (textarr[i].Contains("瘋"))
			{
				textarr[i] = textarr[i].Replace("瘋", "疯");
			}
			if (textarr[i].Contains("鈞"))
			{
				textarr[i] = textarr[i].Replace("鈞", "钧");
			}
			if (textarr[i].Contains("髮"))
			{
				textarr[i] = textarr[i].Replace("髮", "发");
			}

		}
		
		
	}

}
