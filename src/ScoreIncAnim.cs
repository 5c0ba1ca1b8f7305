/*
 * Fills a progress ring for the current pack on a win view. Start sets the ring to the share of
 * the pack's levels already done, and hides the rings when a parent dialog reports that the level
 * is not new. Play("increase") then adds one level's share through a tween whose updates go to
 * OnScoreIncUpdate. When neither the parent dialog nor the parent screen reports a new level, it
 * instead hides the rings and this Image.
 */
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.UI;

public class ScoreIncAnim : MonoBehaviour, IAY_AnimClip
{
    private WinSubLevelDialog _winDlg;
    private WinMainLevelScreen _winScreen;
    [SerializeField] private GameObject m_RingFront;
    [SerializeField] private GameObject m_RingBack;
    [SerializeField] private GameObject m_Particle;
    [SerializeField] private GameObject m_PackIcon;
    private float m_FillAmountFrom = 0;
    private bool m_HasReward = false;
    private int levelCount;
    private Vector2 m_ParticalPos = Vector2.zero;

    /// <summary>
    /// Found in the parents on first use and cached once found; winScreen works the same way.
    /// </summary>
    private WinSubLevelDialog winDlg
    {
        get
        {
            if (_winDlg == null)
            {
                _winDlg = GetComponentInParent<WinSubLevelDialog>();
            }
            return _winDlg;
        }
    }

    private WinMainLevelScreen winScreen { get { if (_winScreen == null) _winScreen = GetComponentInParent<WinMainLevelScreen>(); return _winScreen; } }

    void Start()
    {
        int selectedLevel = GameApp.player.SelectedLevel;
        int selectedMainLevel = GameApp.player.SelectedMainLevel;
        // SelectedMainLevel is used as a 1-based index into packs.
        levelCount = GameApp.levelMgr.packs[selectedMainLevel - 1].levelCount;
        // The share done before this win: with levelCount 10 and SelectedLevel 5, (5 - 2) % 10 is
        // 3, so the ring starts at 0.3 and the increase tween takes it to 0.4.
        m_FillAmountFrom = ((selectedLevel - 2) % levelCount) * (1f / levelCount);
        m_RingFront.GetComponent<Image>().fillAmount = m_FillAmountFrom;
        if (winDlg != null && !winDlg.winInfo.IsNewLevel)
        {
            m_RingFront.SetActive(false);
            m_RingBack.SetActive(false);
        }
    }

    private void OnScoreIncUpdate(float value)
    {
        // The tweened value is added to the starting fill, so the ring grows from m_FillAmountFrom
        // rather than from zero.
        m_RingFront.GetComponent<Image>().fillAmount = m_FillAmountFrom + value;
    }

    public void Play(string animName)
    {
        if (animName == "increase")
        {
            // The dialog is checked before the screen; a new level in either plays the same
            // 0.6-second fill.
            if (winDlg != null && winDlg.winInfo.IsNewLevel)
            {
                m_RingFront.SetActive(true);
                m_RingBack.SetActive(true);
                AY_Tween.ValueTo(gameObject, AY_Tween.Hash("time", 0.6, "from", 0f, "to", 1f / levelCount, "easetype", AY_Tween.EaseType.easeInCubic, "onupdate", "OnScoreIncUpdate"));
            }
            else if (winScreen != null && winScreen.winInfo.IsNewLevel)
            {
                m_RingFront.SetActive(true);
                m_RingBack.SetActive(true);
                AY_Tween.ValueTo(gameObject, AY_Tween.Hash("time", 0.6f, "from", 0f, "to", 1f / levelCount, "easetype", AY_Tween.EaseType.easeInCubic, "onupdate", "OnScoreIncUpdate"));
            }
            else
            {
                m_RingFront.SetActive(false);
                m_RingBack.SetActive(false);
                gameObject.GetComponent<Image>().enabled = false;
            }
        }
    }
}
