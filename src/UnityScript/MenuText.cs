/// <summary>
/// Loads menu strings at Awake for five groups: static labels, dynamic messages, tips, model names
/// and mission descriptions. For each group it reads the TextAsset at slot lang_i, splits it into
/// one entry per line, then overwrites fixed indices with hard-coded Simplified Chinese strings
/// from the matching OnChinesization method. Static entries are then pushed into menuTexts by
/// position. Mission entries are copied in order into
/// GameData.campaignData[0..2].missionData[].descript, where MenuMission later reads them.
/// MenuMission also reads tarrDynamic by index, so the position of every entry matters.
/// </summary>
[System.Serializable]
public class MenuText : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Every TextAsset array is indexed by lang_i. A null element at that slot makes Awake skip the
    /// whole group, leaving its string array as it was.
    /// </summary>
    public UnityEngine.TextAsset[] txtStatic;
    public UnityEngine.TextAsset[] txtDynamic;
    public UnityEngine.TextAsset[] txtAssTips;
    public UnityEngine.TextAsset[] txtModels;
    public UnityEngine.TextAsset[] txtMissions;
    /// <summary>
    /// Filled by Awake with one line of the matching asset per element, then partly overwritten by
    /// the override methods.
    /// </summary>
    public string[] tarrStatic;
    public string[] tarrDynamic;
    public string[] tarrModels;
    public string[] tarrMissions;
    /// <summary>
    /// Paired by index with tarrStatic: menuTexts[i] receives tarrStatic[i].
    /// </summary>
    public UnityEngine.UI.Text[] menuTexts;
    public string[] tips;
    /// <summary>
    /// Slot used to pick one element from each TextAsset array.
    /// </summary>
    public int lang_i;
    public virtual void Awake()
    {
        // Every group below reads element 1 of its asset array, so each of those arrays must have
        // at least two elements.
        this.lang_i = 1;

        //load static text to string array tarrStatic[]
        if (this.txtStatic[this.lang_i])
        {
            // ("\n")[0] is the char '\n', so Split gives one entry per line. A trailing newline
            // produces an empty last entry.
            this.tarrStatic = this.txtStatic[this.lang_i].text.Split(("\n")[0]);

            // The override runs before the copy below, so labels show the overridden text. It
            // writes indices 0–90, so the asset needs at least 91 lines.
            OnChinesizationStatic();
            // tarrStatic needs at least as many entries as menuTexts. Replace turns the two
            // characters backslash-n into a real line break, so "A\nB" as typed in the asset shows
            // on two lines. Only the label gets the replaced text; tarrStatic keeps the original.
            for (int i = 0; i < this.menuTexts.Length; i++)
                this.menuTexts[i].text = this.tarrStatic[i].Replace("\\n", "\n");
        }

        if (this.txtDynamic[this.lang_i])
        {
            // Split the same way as the static group, one entry per line.
            this.tarrDynamic = this.txtDynamic[this.lang_i].text.Split(("\n")[0]);

            // Overrides indices 0–55, so at least 56 lines are needed. This runs before the escape
            // replacement, which writes back into tarrDynamic for later readers such as
            // MenuMission.
            OnChinesizationTarrDynamin();
            for (int i = 0; i < this.tarrDynamic.Length; i++)
                this.tarrDynamic[i] = this.tarrDynamic[i].Replace("\\n", "\n");
        }
        if (this.txtAssTips[this.lang_i])
        {
            this.tips = this.txtAssTips[this.lang_i].text.Split(("\n")[0]);

            // Writes indices 0–9, so the tips asset needs at least ten lines.
            OnChinesizationTips();
            // Unlike the static group, the replaced text is stored back into tips.
            for (int i = 0; i < this.tips.Length; i++)
                this.tips[i] = this.tips[i].Replace("\\n", "\n");
        }
        if (this.txtModels[this.lang_i])
        {
            this.tarrModels = this.txtModels[this.lang_i].text.Split(("\n")[0]);
            // Overrides indices 0–13. This group gets no backslash-n replacement.
            OnChinesizatioTarrModles();
        }
        if (this.txtMissions[this.lang_i])
        {
            this.tarrMissions = this.txtMissions[this.lang_i].text.Split(("\n")[0]);
            // Overrides indices 0–49 before both the replacement and the copy into GameData, so
            // the copied descriptions are the overridden ones.
            OnChinesizationMission();
            for (int i = 0; i < this.tarrMissions.Length; i++)
                this.tarrMissions[i] = this.tarrMissions[i].Replace("\\n", "\n");
            // index keeps running across all three campaigns, so tarrMissions is one flat list in
            // campaign order. If campaign 0 had 10 missions and campaign 1 had 20, campaign 1
            // would take entries 10–29 and campaign 2 would start at 30. The list must hold at
            // least the total mission count.
            int index = 0;
            for (int i = 0; i < GameData.campaignData[0].missionData.Length; i++)
            {
                // Writes into shared GameData. MenuMission.UpdateMission shows this descript for
                // any mission whose state is 0 or more.
                GameData.campaignData[0].missionData[i].descript = this.tarrMissions[index];
                index++;
            }
            for (int i = 0; i < GameData.campaignData[1].missionData.Length; i++)
            {
                GameData.campaignData[1].missionData[i].descript = this.tarrMissions[index];
                index++;
            }
            for (int i = 0; i < GameData.campaignData[2].missionData.Length; i++)
            {
                GameData.campaignData[2].missionData[i].descript = this.tarrMissions[index];
                index++;
            }
        }
    }

    public virtual void Main()
    {
    }
    /// <summary>
    /// Logs every entry of tarrDynamic, tarrModels, tarrMissions and tarrStatic with a fixed
    /// prefix. All four arrays must already be loaded, or reading their Length throws a
    /// NullReferenceException.
    /// </summary>
    void OnFanToChinesization()
    {
        for (int i = 0; i < tarrDynamic.Length; i++)
            UnityEngine.Debug.Log("sasamenu字体--tarrDynamic--：" + tarrDynamic[i]);
        for (int i = 0; i < tarrModels.Length; i++)
            UnityEngine.Debug.Log("sasamenu字体--tarrModels--：" + tarrModels[i]);
        for (int i = 0; i < tarrMissions.Length; i++)
            UnityEngine.Debug.Log("sasamenu字体--tarrMissions--：" + tarrMissions[i]);
        for (int i = 0; i < tarrStatic.Length; i++)
            UnityEngine.Debug.Log("sasamenu字体--tarrStatic--：" + tarrStatic[i]);
    }

    /// <summary>
    /// Entries 0, 3 and 7 become empty strings, so those tips show nothing. The other entries
    /// replace the asset's line at the same index.
    /// </summary>
    void OnChinesizationTips()
    {
        tips[0] = "";
        tips[1] = "任务太困难？请尝试升级飞机，或购买更好的飞机。";
        tips[2] = "强烈建议您先完成训练任务，再进行其他战役。";
        tips[3] = "";
        tips[4] = "生存模式是磨练空战技巧和赚取额外经费的好方法。";
        tips[5] = "等级是针对飞机性能的综合评价。";
        tips[6] = "战役中的任务都设有最低等级值要求，以及需消耗的油料。";
        tips[7] = "";
        tips[8] = "游戏中的两种虚拟货币:“军费”及“黄金”，皆可通过完成任务获得，或在商店中购买。";
        tips[9] = "“军费”可用來购买飞机和升级，而“黄金”可用来购买油料、高阶升级，或是结束等待时间。";
    }
    /// <summary>
    /// Replaces dynamic messages 0–55 by index. MenuMission uses 13 as the title prefix, 14 as the
    /// fuel prefix, 15 as the requirement prefix and 51 as the locked-mission text. Entries 33 and
    /// 34 go on either side of a number: the color and bold tags opened in 33 are closed in 34.
    /// </summary>
    void OnChinesizationTarrDynamin()
    {
        // 战役模式
        tarrDynamic[0] = "战役模式";
        // 生存模式
        tarrDynamic[1] = "生存模式";
        // 自由飞行
        tarrDynamic[2] = "自由飞行";
        // 机库
        tarrDynamic[3] = "机库";
        // 设置
        tarrDynamic[4] = "设置";
        // 统计资料
        tarrDynamic[5] = "统计资料";
        // 制作人员
        tarrDynamic[6] = "制作人员";
        // 训练任务
        tarrDynamic[7] = "训练任务";
        // 太平洋 - 同盟国
        tarrDynamic[8] = "太平洋 - 同盟国";
        // 太平洋 - 轴心国
        tarrDynamic[9] = "太平洋 - 轴心国";
        // 太平洋 - 升级
        tarrDynamic[10] = "太平洋 - 升级";
        // 商店
        tarrDynamic[11] = "商店";
        //  % 完成
        tarrDynamic[12] = "% 完成";
        // 任务
        tarrDynamic[13] = "任务";
        // 油料 : 
        tarrDynamic[14] = "油料 : ";
        // 等级 要求 :
        tarrDynamic[15] = "<b>等级</b> 要求 :";
        // 运送中:
        tarrDynamic[16] = "运送中:";
        // 升级费用 :
        tarrDynamic[17] = "升级费用 :";
        // 升级中 :
        tarrDynamic[18] = "升级中 :";
        // 您的油料已满。
        tarrDynamic[19] = "您的油料已满。";
        // 您得到了 <color=brown><b>1</b></color> 油料！ 您的油料已满。
        tarrDynamic[20] = "您得到了 <color=brown><b>1</b></color> 油料！ 您的油料已满。";
        // 您得到了 <color=brown><b>1</b></color> 油料！
        tarrDynamic[21] = "您得到了 <color=brown><b>1</b></color> 油料！";
        // 现在没有免费油料，请稍后再试。
        tarrDynamic[22] = "现在没有免费油料，请稍后再试。";
        // 战役奖励
        tarrDynamic[23] = "战役奖励";
        // % 完成
        tarrDynamic[24] = "% 完成";
        // 场景已解锁
        tarrDynamic[25] = "场景已解锁";
        // 请给我们评分！
        tarrDynamic[26] = "请给我们评分！";
        // 感謝您玩航空指挥模拟。
        tarrDynamic[27] = "感謝您玩航空指挥模拟。";
        // 黄金不足
        tarrDynamic[28] = "黄金不足";
        // 请增加黄金。
        tarrDynamic[29] = "请增加黄金。";
        // 最低等级要求。
        tarrDynamic[30] = "最低等级要求。";
        // 这架飞机不符合此任务的最低等级要求。请升级飞机或选择其他飞机。
        tarrDynamic[31] = "这架飞机不符合此任务的最低等级要求。请升级飞机或选择其他飞机。";
        // 油料
        tarrDynamic[32] = "油料";
        // 您需要 <color=#d08000ff><b>
        tarrDynamic[33] = "您需要 <color=#d08000ff><b>";
        // </b></color> 油料才能开始此任务。
        tarrDynamic[34] = "</b></color> 油料才能开始此任务。";
        // 确认购买
        tarrDynamic[35] = "确认购买";
        // 确认购买这架飞机
        tarrDynamic[36] = "确认购买这架飞机";
        // 军费不足
        tarrDynamic[37] = "军费不足";
        // 请增加军费。
        tarrDynamic[38] = "请增加军费。";
        // 连接错误
        tarrDynamic[39] = "连接错误";
        // 请确认发您的网络已连接。
        tarrDynamic[40] = "请确认发您的网络已连接。";
        // 购买成功
        tarrDynamic[41] = "购买成功";
        // 没用的
        tarrDynamic[42] = "没用的";
        // 感谢您的购买！
        tarrDynamic[43] = "感谢您的购买！";
        // 感谢您的购买！
        tarrDynamic[44] = "感谢您的购买！";
        // 感谢您的购买！您增加了
        tarrDynamic[45] = "感谢您的购买！您增加了";
        // 没用的
        tarrDynamic[46] = "没用的";
        // 没用的
        tarrDynamic[47] = "没用的";
        // 退出游戏
        tarrDynamic[48] = "退出游戏";
        // 确定要退出游戏？
        tarrDynamic[49] = "确定要退出游戏？";
        // 进行中...
        tarrDynamic[50] = "进行中...";
        // 任务尚未解锁。
        tarrDynamic[51] = "任务尚未解锁。";
        // 储存成功。
        tarrDynamic[52] = "储存成功。";
        // 读取成功。
        tarrDynamic[53] = "读取成功。";
        // 储存失败，请稍后再试。
        tarrDynamic[54] = "储存失败，请稍后再试。";
        // 储存失败，请稍后再试。
        tarrDynamic[55] = "储存失败，请稍后再试。";
    }
    /// <summary>
    /// Fourteen names at indices 0–13; any asset lines past 13 keep their loaded text.
    /// </summary>
    void OnChinesizatioTarrModles()
    {
        tarrModels[0] = "霍克三";
        tarrModels[1] = "九六式舰战";
        tarrModels[2] = "战鹰";
        tarrModels[3] = "零式舰战";
        tarrModels[4] = "野猫";
        tarrModels[5] = "雷電";
        tarrModels[6] = "海盗";
        tarrModels[7] = "飞燕";
        tarrModels[8] = "闪电";
        tarrModels[9] = "震電";
        tarrModels[10] = "空中堡垒";
        tarrModels[11] = "一式陆攻";
        tarrModels[12] = "空中列车";
        tarrModels[13] = "野马";
    }
    /// <summary>
    /// Fifty descriptions at indices 0–49, in the flat campaign order Awake uses when copying into
    /// GameData. Any asset lines past 49 keep their loaded text.
    /// </summary>
    void OnChinesizationMission()
    {
        tarrMissions[0] = "在此任务中，我们将介绍基本的飞行操作，以及抬头提示器咨询。";
        tarrMissions[1] = "在此任务中，你将练习机场的起飞与降落。";
        tarrMissions[2] = "此任务是基础机枪攻击训练。";
        tarrMissions[3] = "此任务是基础火箭攻击训练。";
        tarrMissions[4] = "此任务是基础鱼雷攻击训练。";
        tarrMissions[5] = "在此任务中，你将学习俯冲轰炸的技巧。";
        tarrMissions[6] = "在此任务中，你将练习降落航空母舰。";
        tarrMissions[7] = "继续前次任务，你将练习航空母舰的起飞与降落。";
        tarrMissions[8] = "本任务是你的首次空对空战斗训练。";
        tarrMissions[9] = "这是最后的训练任务。我们将测试你学过的所有技巧。";
        tarrMissions[10] = "发现敌军轰炸机队，立刻升空拦截！";
        tarrMissions[11] = "今天的任务是摧毀一座由敌军控制的桥梁。";
        tarrMissions[12] = "我们的基地正遭受攻击，立刻升空迎战敌机！";
        tarrMissions[13] = "你今天的任务是搜寻并摧毁所有敌军补给的卡车车队。";
        tarrMissions[14] = "基地上空出现日军施放的气球炸弹。在它們飘向本土之前摧毀它们，以免造成平民伤亡。";
        tarrMissions[15] = "我军侦察机发现敌方商船队。你的任务是摧毀该船队所有的船只。";
        tarrMissions[16] = "我方商船队通过附近海域并请求支援。立即前往执行护卫任务。";
        tarrMissions[17] = "我们的母舰遭受敌机攻击！";
        tarrMissions[18] = "我军的地面部队即将登陆前方岛屿。你必须削弱敌军空中武力以建立空优。";
        tarrMissions[19] = "登陆作战已经开始，你的任务是提供空中火力支援。";
        tarrMissions[20] = "你今天的任务是摧毀位于岛屿南部的敌军机场。";
        tarrMissions[21] = "我军的一艘航空母舰因严重受损无法航行。你必须运送紧急抢救所需的物资给他们。";
        tarrMissions[22] = "附近海域出现敌军驱逐舰。你必须摧毁它们，我军才能开始登陆作战。";
        tarrMissions[23] = "你今天将驾驶重型轰炸机执行轰炸任务。";
        tarrMissions[24] = "今天的任务是护航轰炸机队。前往与轰炸机队会合并提供护卫。";
        tarrMissions[25] = "情报单位拦截了一则敌军无线电通讯。敌军的舰队司令即将前往邻近岛屿观察。你的任务是刺杀他。";
        tarrMissions[26] = "我们的母舰遭受神风特攻队攻击！在他们接近母舰之前把他们击落！";
        tarrMissions[27] = "发现敌军最后一艘航空母舰。你的任务是摧毀敌军的战斗机群，我们的轰炸机才能出动。";
        tarrMissions[28] = "我军的一艘扎战舰正遭受敌机攻击。立刻升空前往支援。";
        tarrMissions[29] = "敌军最后一艘战舰就在前方。击沉它，日本帝国海军的末日就近了。";
        tarrMissions[30] = "我军侦察机发现地方商船队。你的任务是摧毀该船队所有的船只。";
        tarrMissions[31] = "我们的母舰遭受敌机攻击！";
        tarrMissions[32] = "你今天的任务是摧毀位于环礁上的敌军机场。";
        tarrMissions[33] = "你今天的任务是护卫我方的商船队。";
        tarrMissions[34] = "你必须通过这个测验以证明你够资格成为帝国海军飞行员。在限定时间内完成所有指定的动作。";
        tarrMissions[35] = "你今天将驾驶重型轰炸机执行轰炸任务。";
        tarrMissions[36] = "今天的任务是护航轰炸机队。前往与轰炸机队回合并提供护卫。";
        tarrMissions[37] = "敌军的战斗机对我军的轰炸机已构成威胁。你的任务是搜寻并摧毁他们。";
        tarrMissions[38] = "敌方的商船队正通过河流。摧毀该船队所有的船只。";
        tarrMissions[39] = "敌军的地面部队已撤退到山里躲藏。你今天的任务是摧毀他们的机枪瞭望塔。";
        tarrMissions[40] = "我军的一艘航空母舰因严重受损无法航行。你必须运送紧急抢修所需的物资给他们。";
        tarrMissions[41] = "你今天的任务是搜寻並摧毀载有敌军补给的卡车车队。";
        tarrMissions[42] = "我们的基地正遭受攻击，立刻升空迎战敌机！";
        tarrMissions[43] = "附近海域出现敌军驱逐舰。立刻升空前往摧毀它们。";
        tarrMissions[44] = "舰队司令即将前往邻近岛屿观察。你的任务是护卫司令的座机，绝不容许任何闪失。";
        tarrMissions[45] = "一艘敌军的战舰因为不明原因而落单。这是击沉它的大好机会。";
        tarrMissions[46] = "我军的一艘战舰正遭受敌机攻击。立刻升空前往支援。";
        tarrMissions[47] = "帝国海军即将发动全面反攻。你的任务是尽量摧毀敌军的战斗机。";
        tarrMissions[48] = "你今天的任务是护送神风特攻队员，前往攻击敌军的航空母舰。";
        tarrMissions[49] = "敌军的中型轰炸机队正往我国本土都市前进。你必须阻止他们，否则将会有成千上万的平民死伤。";
    }

    /// <summary>
    /// Replaces static labels 0–90, which Awake then copies to menuTexts by the same index. Entry 6
    /// is one string with embedded line breaks, so a single label shows the whole multi-line list.
    /// </summary>
    void OnChinesizationStatic()
    {
        //战役模式
        tarrStatic[0] = "战役模式";
        //生存模式
        tarrStatic[1] = "生存模式";
        //自由飞行
        tarrStatic[2] = "自由飞行";
        //机库
        tarrStatic[3] = "机库";
        //设置
        tarrStatic[4] = "设置";
        //统计资料
        tarrStatic[5] = "统计资料";
        //	游戏进度
        ////游戏时间
        ////飞行距离
        ////任务完成数
        ////任务失败次数
        ////任务开始次数
        ////击落飞机次数
        ////击落沉船书
        ////击毁车辆数
        ////击毁建筑数
        ////死亡次数
        ////生存模式最高击落数
        ////生存模式最高波数
        ////生存模式总击落数
        ////生存模式总波数
        ////得到军费
        ////使用军费
        ////得到黄金
        ////使用黄金
        tarrStatic[6] = "游戏进度\n游戏时间\n飞行距离\n任务完成数\n任务失败次数\n任务开始次数\n击落飞机次数\n击落沉船书\n击毁车辆数\n击毁建筑数\n死亡次数\n生存模式最高击落数\n生存模式最高波数\n生存模式总击落数\n生存模式总波数\n得到军费\n使用军费\n得到黄金\n使用黄金";

        //训练任务
        tarrStatic[7] = "训练任务";
        //太平洋 - 同盟国
        tarrStatic[8] = "太平洋 - 同盟国";
        //太平洋 - 轴心国
        tarrStatic[9] = "太平洋 - 轴心国";
        //任务奖励:
        tarrStatic[10] = "任务奖励:";
        //任务奖励:
        tarrStatic[11] = "任务奖励:";
        //机库
        tarrStatic[12] = "机库";
        //解锁任务
        tarrStatic[13] = "解锁任务";
        //速度
        tarrStatic[14] = "速度";
        //敏捷度
        tarrStatic[15] = "敏捷度";
        //装甲
        tarrStatic[16] = "装甲";
        //武器
        tarrStatic[17] = "武器";
        //已拥有
        tarrStatic[18] = "已拥有";
        //开始任务
        tarrStatic[19] = "开始任务";
        //升级
        tarrStatic[20] = "升级";
        //不适用升级
        tarrStatic[21] = "不适用升级";
        //购买
        tarrStatic[22] = "购买";
        //立即拥有
        tarrStatic[23] = "立即拥有";
        //已拥有
        tarrStatic[24] = "已拥有";
        //升级
        tarrStatic[25] = "升级";
        //不适用升级
        tarrStatic[26] = "不适用升级";
        //开始任务
        tarrStatic[27] = "开始任务";
        //速度
        tarrStatic[28] = "速度";
        //敏捷度
        tarrStatic[29] = "敏捷度";
        //裝甲
        tarrStatic[30] = "裝甲";
        //武器
        tarrStatic[31] = "武器";
        //已完全升级
        tarrStatic[32] = "已完全升级";
        //已完全升级
        tarrStatic[33] = "已完全升级";
        //已完全升级
        tarrStatic[34] = "已完全升级";
        //已完全升级
        tarrStatic[35] = "已完全升级";
        //立即完成
        tarrStatic[36] = "立即完成";
        //立即完成
        tarrStatic[37] = "立即完成";
        //立即完成
        tarrStatic[38] = "立即完成";
        //立即完成
        tarrStatic[39] = "立即完成";
        //环礁
        tarrStatic[40] = "环礁";
        //太平洋
        tarrStatic[41] = "太平洋";
        //内陆
        tarrStatic[42] = "内陆";
        //群岛
        tarrStatic[43] = "群岛";
        //塞班岛
        tarrStatic[44] = "塞班岛";
        //即将推出
        tarrStatic[45] = "即将推出";
        //早晨
        tarrStatic[46] = "早晨";
        //中午
        tarrStatic[47] = "中午";
        //黄昏
        tarrStatic[48] = "黄昏";
        //多云
        tarrStatic[49] = "多云";
        //时间与气候
        tarrStatic[50] = "时间与气候";
        //机库
        tarrStatic[51] = "机库";
        //声音
        tarrStatic[52] = "声音";
        //音乐音量
        tarrStatic[53] = "音乐音量";
        //游戏中音乐
        tarrStatic[54] = "游戏中音乐";
        //重播中音乐
        tarrStatic[55] = "重播中音乐";
        //云端存档
        tarrStatic[56] = "云端存档";
        //查看
        tarrStatic[57] = "查看";
        //存档至云端
        tarrStatic[58] = "存档至云端";
        //读档至装置
        tarrStatic[59] = "读档至装置";
        //制作人员
        tarrStatic[60] = "制作人员";
        //黄金
        tarrStatic[61] = "黄金";
        //军费
        tarrStatic[62] = "军费";
        //组合包
        tarrStatic[63] = "组合包";
        //下一分油料还要 :
        tarrStatic[64] = "下一分油料还要 :";
        //立刻加满  5
        tarrStatic[65] = "立刻加满  5";
        //关闭
        tarrStatic[66] = "关闭";
        // Cleared to an empty string, so the label at index 67 shows nothing.
        tarrStatic[67] = "";
        //取消
        tarrStatic[68] = "取消";
        //确认
        tarrStatic[69] = "确认";
        //商店
        tarrStatic[70] = "商店";
        //取消
        tarrStatic[71] = "取消";
        //商店
        tarrStatic[72] = "商店";
        //取消
        tarrStatic[73] = "取消";
        //是
        tarrStatic[74] = "是";
        //否
        tarrStatic[75] = "否";
        //确定
        tarrStatic[76] = "确定";
        //确定
        tarrStatic[77] = "确定";
        //评分
        tarrStatic[78] = "评分";
        //不用了
        tarrStatic[79] = "不用了";
        //确定
        tarrStatic[80] = "确定";
        //确定
        tarrStatic[81] = "确定";
        //奖励
        tarrStatic[82] = "奖励";
        //新场景已解锁！
        tarrStatic[83] = "新场景已解锁！";
        //操控
        tarrStatic[84] = "操控";
        //声音
        tarrStatic[85] = "声音";
        //云端存档
        tarrStatic[86] = "云端存档";
        //操控
        tarrStatic[87] = "操控";
        //体感
        tarrStatic[88] = "体感";
        //触控
        tarrStatic[89] = "触控";
        //Y轴反响
        tarrStatic[90] = "Y轴反响";
    }
}
