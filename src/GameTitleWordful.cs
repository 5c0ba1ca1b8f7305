/*
 * Fills the game title bar from global state. In Normal mode it shows the selected pack's icon,
 * its title and the sub-level number. In Daily mode it shows only a localized daily label. Any
 * other mode leaves every field as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using SYVORIX.UIFrame;
using RalbeVex.Public;

public class GameTitleWordful : ITitleUpdater {
    [SerializeField]
    private Image m_PackImage;
    [SerializeField]
    private Text m_PackText;
    [SerializeField]
    private Text m_LevelText;
    [SerializeField]
    private Text m_DailyText;


    public override void UpdateDisplay() {
        if (GameApp.Mode == GameMode.Normal) {
            LevelMgr levelMgr = GameApp.levelMgr;
            Player player = GameApp.player;

            // 更新包图标。
            int mainLevel = player.SelectedMainLevel;
            // Pads the main level to three digits for the resource name: 7 gives
            // LevelIconSmall/007 and 12 gives 012. A value above 99 still gets one zero, so 123
            // gives 0123.
            string iconPath = mainLevel > 9
                ? "GameSprite/LevelIconSmall/0" + mainLevel
                : "GameSprite/LevelIconSmall/00" + mainLevel;
            m_PackImage.enabled = true;
            m_PackImage.sprite = Resources.Load<Sprite>(iconPath);
            m_PackImage.SetNativeSize();

            m_PackText.text = levelMgr.GetMainLevelTitle(player.SelectedMainLevel); 
            m_LevelText.text = "LEVEL " + player.SelectedSubLevel;
            m_DailyText.text = string.Empty;
        } else if (GameApp.Mode == GameMode.Daily) {
            m_PackImage.enabled = false;
            m_PackText.text = string.Empty;
            m_LevelText.text = string.Empty;
            m_DailyText.text = AY_Localization.GetText("DailyExercise");
        }
    }
}
