/*
 * Dialog shown after winning a sub-level. It closes itself m_WaitTime seconds after its entry
 * transition, or when its button is tapped. OnInit loads the grade phrases and the score prefix,
 * and OnLoad takes the LevelWinInfo and fills the view. For a newly won level it shows the pack's
 * completion percentage and sets scoreFrom and scoreTo. For a replay it puts the score of the
 * level before the player's top level into scoreTo.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using SYVORIX.UIFrame;

using RalbeVex.Utils;
using RalbeVex.Public;

/// <summary>
/// 游戏胜利获得关卡的小关卡对话框。
/// </summary>
public class WinSubLevelDialog : AY_DialogView {
    [SerializeField]
    private Text m_GradeText; //评价文本（GOOD！等）。
    [SerializeField]
    private Text m_InfoText; //获胜的主关卡信息文本。

    [SerializeField]
    private Text m_ScoreText; // 分数值文本

    // 关卡分数
    [NonSerialized]
    public string scoreFormat;
    [NonSerialized]
    public int scoreFrom;
    [NonSerialized]
    public int scoreTo;

    [SerializeField]
    private Image m_PackIconImage; //大关卡的图标。
    [SerializeField]
    private bool m_LoadPackIcon = true; //是否载入大关卡图标。

    [NonSerialized]
    public Player.LevelWinInfo winInfo; //胜利的关卡信息。

    /// <summary>
    /// Grade phrases, taken by splitting the localized WinSubLevel1 text on '&gt;'; UpdateView
    /// shows one at random.
    /// </summary>
    private string[] titles; //标题数组。

    [SerializeField]
    private float m_WaitTime = 0.1f; //进入后关闭前的等待时间。

    [SerializeField]
    private string m_EnterBeginAudio = "AfterSub"; //进入时的音频。
    public Text scoreText {
        get { return m_ScoreText; }
    }

    private LevelMgr levelMgr {
        get { return GameApp.levelMgr; }
    }

    public override void OnInit() {
        base.OnInit();

        //得到评价文本的数组。
        titles = AY_Localization.GetText("WinSubLevel1").Split('>');
        scoreFormat = AY_Localization.GetText("WinSubLevel4");
    }

    public override void OnLoad(System.Object args) {
        base.OnLoad(args);

        //转换得到对应的胜利关卡信息，并更新视图。
        winInfo = args as Player.LevelWinInfo;
        UpdateWinInfo(winInfo);
    }

    public override void OnEnterBegin() {
        base.OnEnterBegin();

        //播放指定的进入音频。
        if (!string.IsNullOrEmpty(m_EnterBeginAudio)) {
            AY_AudioMgr.PlaySound(m_EnterBeginAudio);
        }
    }

    public override void OnEnterEnd() {
        base.OnEnterEnd();

        //开启协程，指定时间后退出该对话框。
        WaitForSecondsDo(m_WaitTime, () => {
            NormalClose();
        });
    }

    private void OnBtnAfterWinSubClick() {
        //退出该对话框。
        NormalClose();
    }
    /// <summary>
    /// 根据游戏胜利信息更新对话框视图。
    /// </summary>
    private void UpdateWinInfo(Player.LevelWinInfo winInfo) {
        UpdateView(winInfo.IsNewLevel, winInfo.SelectedSubLevel,
            winInfo.SelectedMainLevel, levelMgr.GetMainLevelTitle(winInfo.SelectedMainLevel));
    }

    private void SetImageSprite(Image img, string path, bool setNativeSize = true) {
        // When FetchTexture finds nothing, the default texture is used instead and passed by
        // reference, with the path, to LoadTexture before the sprite is built.
        Texture2D texture = StreamTextureLoader.FetchTexture(path);

        if (texture == null) {
            texture = StreamTextureLoader.GetTextureDefault();
            StreamTextureLoader.LoadTexture(path, ref texture, true);
        }

        // The sprite covers the whole texture and is pivoted at its centre.
        img.sprite
            = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        if (setNativeSize) {
            img.SetNativeSize();
        }
        
        img.color = Color.white;
    }
    /// <summary>
    /// 更新对话框视图。
    /// </summary>
    private void UpdateView(bool isNewLevel, int subLevel, int mainLevel, string mainLevelName) {
        //随机得到一个显示的评价文本。
        m_GradeText.text = titles[UnityEngine.Random.Range(0, titles.Length)];

        //载入大关卡图标。
        if (m_PackIconImage != null && m_LoadPackIcon) {
            // Uses the same three-digit padding as the title icons, so main level 5 loads
            // PackIcon/005.
            string picPath = (mainLevel > 9) ?
                "GameSprite/PackIcon/0" + mainLevel : "GameSprite/PackIcon/00" + mainLevel;
            SetImageSprite(m_PackIconImage, (picPath));
        }

        if (isNewLevel) {
            // Packs are stored zero-based while main levels count from 1, so main level 3 reads
            // packs[2].
            int mainLevelLevelCount = levelMgr.packs[mainLevel - 1].levelCount;
            // Completion percentage after this win. For example, sub-level 7 of 24 gives 29.17,
            // which is shown as 29.
            float progress = ((float)subLevel / (float)mainLevelLevelCount) * 100;

            //更新获胜的文本显示。
            var infoText = AY_Localization.GetText("WinSubLevelA1", string.Empty);
            // An empty WinSubLevelA1 text leaves the info line blank. Otherwise {0} takes the
            // percentage and {1} the pack title in upper case.
            m_InfoText.text = string.IsNullOrEmpty(infoText)
                ? string.Empty
                : string.Format(infoText, progress.ToString("0"), mainLevelName.ToUpper());

            // 设置分数
            levelMgr.ScoreGetByLevel(mainLevel, subLevel, out scoreFrom, out scoreTo);
            SetDistanceText(scoreFrom);
        }
        else {
            m_InfoText.text = AY_Localization.GetText("WinSubLevelA2");

            int level = GameApp.levelMgr.ConvertToLevel(GameApp.player.TopMainLevel,
                GameApp.player.TopSubLevel);
            // For a replay, the score shown belongs to the level just before the player's
            // converted top level.
            levelMgr.ScoreGetByLevel(level-1, out scoreTo);
            SetDistanceText(scoreTo);
        }
    }

    private void SetDistanceText(int count) {
        if (m_ScoreText != null) {
            // Appends the number straight after the localized WinSubLevel4 prefix. If m_ScoreText
            // is missing, only the public score fields are set.
            m_ScoreText.text = scoreFormat + count;
        }
    }
}
