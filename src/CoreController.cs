/*
 * Runs a swipe-to-spell word board on a square or honeycomb grid, and fills answer boxes when a
 * dragged path spells an unrevealed word. InitLevel builds the char grid (map), its CharItem
 * mirror and the per-word answer items, then computes layout sizes and the answer line packing.
 * InitCharBlocks, InitAnswer and PlayCharEnterAnim then build and show the board, and they depend
 * on that earlier work. Pointer events grow or shrink the pressedButtons path, and Update polls
 * for release. A matched word flies its letters into the boxes, collapses each column, saves
 * progress through saveRecordAction and raises the word events. Hints, a looping solution
 * demonstration (_solving) and a looping gesture demonstration (_simulatePlaying) share the same
 * grid, path and answer items.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏控制的核心类
/// </summary>
public partial class CoreController : MonoBehaviour
{
    #region inspector

    /// <summary>
    /// Each layout and style array is looked up by a name matching the enum's text, ignoring case.
    /// When no name matches, element 0 is used, so every array needs at least one entry, and each
    /// entry needs at least one segment.
    /// </summary>
    [HeaderAttribute("[Layout parameter]")]
    [SerializeField, Tooltip("字母块阵列布局参数")]
    private ArrayLayout[] m_ArrayLayouts = new ArrayLayout[] { };

    [SerializeField, Tooltip("答案区域布局参数")]
    private AnswerLayout[] m_AnswerLayouts = new AnswerLayout[] { };

    [HeaderAttribute("[Sytles]")]
    [SerializeField, Tooltip("字母块样式")]
    private CharButtonStyle[] m_CharButtonStyles = new CharButtonStyle[] { };

    [SerializeField, Tooltip("答案框样式")]
    private AnswerBoxStyle[] m_AnswerBoxStyles = new AnswerBoxStyle[] { };

    /// <summary>
    /// Drives the staggered entry of the letter cells: how long each cell's "enter" animation lasts
    /// and how long to wait between cells, both read from curves keyed by the number of cells.
    /// </summary>
    [SerializeField]
    private ArrayAnimParam m_CharEnterParam;

    /// <summary>
    /// Same shape as the entry parameters, applied in reverse cell order for the "exit" animation.
    /// </summary>
    [SerializeField]
    private ArrayAnimParam m_CharExitParam;

    [HeaderAttribute("[Animation parameter]"), Tooltip("字母块进入到答案框的参数")]
    [SerializeField]
    private IntoAnsboxParam m_IntoAnsboxParam = new IntoAnsboxParam();

    [Tooltip("字母下落的参数")]
    [SerializeField]
    private CharFallParam m_CharFallParam = new CharFallParam();

    [HeaderAttribute("[Game objects]")]
    [SerializeField]
    private CellPool m_CellPool;

    [SerializeField]
    private GameObject m_CharContainer;

    [SerializeField]
    private GameObject m_AnswerContainer;

    [SerializeField]
    private Transform m_AnimLayer;

    [SerializeField]
    private GameObject m_GuideHandPrefab;
    #endregion

    //-- events

    [NonSerialized]
    public UnityEvent onCharClickOverstepped = new UnityEvent();

    /// <summary>
    /// fire when a word is right in game play
    /// <br/>
    /// the parameter is the word index in word collection
    /// </summary>
    [NonSerialized]
    public WordEvent onWordRight = new WordEvent();

    /// <summary>
    /// fire when a word is revealed, include the animation for display the answer
    /// </summary>
    [NonSerialized]
    public WordEvent onWordRevealed = new WordEvent();

    /// <summary>
    /// fire when Finishing right-word animation
    /// </summary>
    [NonSerialized]
    public WordEvent onWordRightFinished = new WordEvent();

    /// <summary>
    /// fire when PressedString changed, the PressedString is the string user input
    /// </summary>
    [NonSerialized]
    public UnityEvent onPressedStrChanged = new UnityEvent();

    /// <summary>
    /// fire when a letter of word is revealed
    /// </summary>
    [NonSerialized]
    public LetterRevealedEvent onLetterRevealed = new LetterRevealedEvent();

    /// <summary>
    /// Receives the position in the current swipe path: 0 for the first cell, the new path length
    /// minus one when a cell is added, and the index of the cell that becomes current when the path
    /// backs up one step.
    /// </summary>
    [NonSerialized]
    /// <summary>
    /// 字母块按下时触发的音效函数
    /// </summary>
    public Action<int> charPressedSoundAction;

    /// <summary>
    /// Receives how many words were already revealed before this one, and whether this word was the
    /// only unrevealed one left.
    /// </summary>
    [NonSerialized]
    /// <summary>
    /// 正确选择答案触发的音效函数
    /// </summary>
    public Action<int, bool> wordRightSoundAction;

    /// <summary>
    /// Called with the live _levelRecord at the end of every SaveRecordInfo call, after the record
    /// has been updated.
    /// </summary>
    [NonSerialized]
    /// <summary>
    /// 记录游戏进度信息的回调
    /// </summary>
    public Action<LevelRecord> saveRecordAction;

    /// <summary>
    /// Filled on first read of canvasGroup; the interactable setter goes through that property, so
    /// the component is created even if nothing else asked for it.
    /// </summary>
    private CanvasGroup _canvasGroup;

    //-- private fields

    private bool isSwiping;
    /// <summary>
    /// False from a correct release until FinishWordRight ends, so no new swipe can start while
    /// letters fly and fall.
    /// </summary>
    private bool canSwipeChar = true;
    /// <summary>
    /// Counts swipes that missed on a single cell; InitVars does not reset it, so it carries across
    /// levels for the life of this component.
    /// </summary>
    private int errorClickCount;
    /// <summary>
    /// Letters indexed [row, column], filled row-major from the level queue; a cleared cell holds
    /// LevelInfo.NULL_CHAR.
    /// </summary>
    private char[,] map;
    /// <summary>
    /// Same shape as map; each CharItem's value is kept equal to the map cell, because the buttons
    /// draw from these items.
    /// </summary>
    private CharItem[,] charItemMap;
    private bool _ansLayoutCompleted;
    private LevelInfo _levelInfo;
    private LevelRecord _levelRecord;
    /// <summary>
    /// Map size of the level loaded before the current one; GenerateCharButtons compares it with
    /// mapSize to decide whether the pooled buttons can be reused.
    /// </summary>
    private int lastMapSize;
    private CharBlockType charButtonsType, answerBoxesType; // the pools the cells on the board came from

    /// <summary>
    /// Cells of the current swipe, in the order they were entered; the last entry is the current
    /// cell and the one before it is the backtrack target.
    /// </summary>
    private List<CharVector2> pressedButtons = new List<CharVector2>();
    private List<CharButton> charButtons = new List<CharButton>();
    /// <summary>
    /// Per word, only the letters listed in charIndicesInOrig; the same AnswerCharItem objects also
    /// appear in answerItems, so marking one marks both.
    /// </summary>
    private List<List<AnswerCharItem>> activedAnswerItems = new List<List<AnswerCharItem>>();
    /// <summary>
    /// Per word, one item for every character of wordsOrig, including characters that are not among
    /// the active letters; answer boxes and line packing are built from these.
    /// </summary>
    private List<List<AnswerCharItem>> answerItems = new List<List<AnswerCharItem>>();
    private List<GameObject> answerLines = new List<GameObject>();
    private List<AnswerBox> answerBoxes = new List<AnswerBox>();

    /// <summary>
    /// Set together with realMapSize when a level starts; LayoutCharButtons turns it into a pixel
    /// shift that centres the used part of the board.
    /// </summary>
    private Vector2 mapOffset = Vector2.zero;

    [NonSerialized]
    public Vector2 realMapSize = Vector2.zero;

    #region props

    /// <summary>
    /// Level-local switch; IsInteractable also requires every enclosing CanvasGroup to allow
    /// interaction.
    /// </summary>
    private bool _interactable = true;
    /// <summary>
    /// this level is interactable
    /// </summary>
    public virtual bool interactable
    {
        get { return _interactable; }
        // Writes through to the CanvasGroup so that blocked input also stops raycasts reaching the
        // letter cells.
        set
        {
            _interactable = value;
            canvasGroup.interactable = value;
            canvasGroup.blocksRaycasts = value;
        }
    }
#endregion

    /// <summary>
    /// Refreshed only in OnCanvasGroupChanged, so it reflects the ancestor CanvasGroups as of their
    /// last change.
    /// </summary>
    private bool m_GroupsAllowInteraction = true;

    /// <summary>
    /// this level allowd user to interact ( NOT self, but group also )
    /// </summary>
    /// <returns>true, can be click.</returns>
    public virtual bool IsInteractable()
    {
        return m_GroupsAllowInteraction && interactable;
    }

    private readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();

    /// <summary>
    /// Unity calls this when a CanvasGroup on this object or a parent changes. It walks up the
    /// hierarchy. Any group with interactable off blocks interaction, and a group with
    /// ignoreParentGroups stops the walk after its own object has been checked.
    /// </summary>
    private void OnCanvasGroupChanged()
    {
        var groupAllowInteraction = true;
        var t = transform;

        while (t != null)
        {
            // Fills the reused list in place, so each ancestor step does not allocate a new one.
            t.GetComponents(m_CanvasGroupCache);
            var shouldBreak = false;

            for (var i = 0; i < m_CanvasGroupCache.Count; i++)
            {
                if (!m_CanvasGroupCache[i].interactable)
                {
                    groupAllowInteraction = false;
                    shouldBreak = true;
                }

                if (m_CanvasGroupCache[i].ignoreParentGroups)
                    shouldBreak = true;
            }

            if (shouldBreak)
                break;

            t = t.parent;
        }

        if (groupAllowInteraction != m_GroupsAllowInteraction)
        {
            m_GroupsAllowInteraction = groupAllowInteraction;
        }
    }

    /// <summary>
    /// Fetches or adds the component once, then seeds it with the current interactable value so
    /// that a newly added group matches the level state.
    /// </summary>
    public CanvasGroup canvasGroup
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.GetComponent<CanvasGroup>();

                if (_canvasGroup == null)
                {
                    _canvasGroup = gameObject.AddComponent<CanvasGroup>();//添加CanvasGroup的组件
                }
                _canvasGroup.interactable = interactable;
                _canvasGroup.blocksRaycasts = interactable;
            }

            return _canvasGroup;
        }
    }
    /// <summary>
    /// Runs func after frameCount frames; with 1 it runs on the next frame, and with 0 it runs in
    /// the same frame the coroutine started.
    /// </summary>
    private IEnumerator ToWaitForFramesDo(int frameCount, Action func)
    {
            while (frameCount-- > 0)
            {
                yield return null;
            }
            func();
   }

    private void WaitForFramesDo(int frameCount = 1, System.Action func = null)
    {
        StartCoroutine(ToWaitForFramesDo(frameCount, func));
    }

    /// <summary>
    /// Runs func once after the given scaled-time delay, on this component's coroutine runner, so
    /// StopAllCoroutines cancels it.
    /// </summary>
    private IEnumerator ToWaitForSecondsDo(float seconds, System.Action func)
    {
        yield return new WaitForSeconds(seconds);
        func();
    }

    private void WaitForSecondsDo(float seconds = 1f, Action func = null)
    {
        StartCoroutine(ToWaitForSecondsDo(seconds, func));
    }


    /// <summary>
    /// parse map size : 4-4 => (4, 4)
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private Vector2 ParseMapSize(string str)
    {
        // Splits "rows-cols": "4-5" gives (4, 5). A missing second part leaves y at -1, and a part
        // that does not parse becomes 0, because TryParse writes 0 on failure.
        string[] parts = str.Split('-');
        int x = -1, y = -1;

        if (parts.Length > 0)
        {
            int.TryParse(parts[0], out x);
        }
        if (parts.Length > 1)
        {
            int.TryParse(parts[1], out y);
        }

        return new Vector2(x, y);
    }

    /// <summary>
    /// First looks for a segment whose mapSize equals both dimensions. Failing that, axis 1 takes
    /// the first segment with the same x, and axis 2 the first with the same y. For msize (5, 4)
    /// with segments "4-4" and "5-6", there is no exact match, so axis 1 returns "5-6" and axis 2
    /// returns "4-4". It returns null when nothing fits.
    /// </summary>
    private IParamSegment GetParamSegment(IParamSegment[] segments, Vector2 msize, int axis)
    {
        IParamSegment result = null;

        for (int i = 0; i < segments.Length; i++ )
        {
		    var t = segments[i];
            Vector2 size = ParseMapSize(t.mapSize);
            if (size.x == msize.x && size.y == msize.y)
            {
                result = t;
                break;
            }
        }
        
        if(result != null)
        {
            return result;
        }
        
        for (int i = 0; i < segments.Length; i++ )
        {
			var t = segments[i];
            Vector2 size = ParseMapSize(t.mapSize);
            if (axis == 1)
            {
                if (msize.x == size.x)
                {
                    result = t;
                    break;
                }
            }
            else if (axis == 2 && msize.y == size.y)
            {
                result = t;
                break;
            }
        }
        
        return result;
    }

    private INamedParam GetNamedParam(INamedParam[] namedParams, string name)
    {
        for (int i = 0; i < namedParams.Length; i++)
        {
            // Case-insensitive compare, so an enum text such as "Honeycomb" matches an inspector
            // name "honeycomb".
            if (namedParams[i].name.ToLower() == name.ToLower())
            {
                return namedParams[i];
            }
        }

        return null;
    }

    private ArrayLayout GetArrayLayout(CharArrayType arrtype)
    {
        var theme = GetNamedParam(m_ArrayLayouts, arrtype.ToString()) as ArrayLayout;

        if (theme == null)
        {
            theme = m_ArrayLayouts[0];
        }

        return theme;
    }

    private AnswerLayout GetAnswerLayout(CharArrayType arrtype)
    {
        var theme = GetNamedParam(m_AnswerLayouts, arrtype.ToString()) as AnswerLayout;

        if (theme == null)
        {
            theme = m_AnswerLayouts[0];
        }

        return theme;
    }

    private CharButtonStyle GetCharButtonStyle(CharBlockType blocktype)
    {
        var theme = GetNamedParam(m_CharButtonStyles, blocktype.ToString()) as CharButtonStyle;

        if (theme == null)
        {
            theme = m_CharButtonStyles[0];
        }

        return theme;
    }

    private AnswerBoxStyle GetAnswerBoxStyle(CharBlockType blocktype)
    {
        var theme = GetNamedParam(m_AnswerBoxStyles, blocktype.ToString()) as AnswerBoxStyle;

        if (theme == null)
        {
            theme = m_AnswerBoxStyles[0];
        }

        return theme;
    }

    /// <summary>
    /// Falls back to the first segment of the chosen layout when no segment matches this map size.
    /// </summary>
    private ArrayLayoutSegment GetArrayLayoutSegment(CharArrayType arrtype, Vector2 msize, int axis)
    {
        var arrMaxer = GetArrayLayout(arrtype);
        var segment = GetParamSegment(arrMaxer.segments, msize, axis) as ArrayLayoutSegment;

        if (segment == null)
        {
            segment = arrMaxer.segments[0];
        }

        return segment;
    }

    private AnsLayoutSegment GetAnsLayoutSegment(CharArrayType arrtype, Vector2 msize, int axis)
    {
        var anxMaxer = GetAnswerLayout(arrtype);
        var segment = GetParamSegment(anxMaxer.segments, msize, axis) as AnsLayoutSegment;

        if (segment == null)
        {
            segment = anxMaxer.segments[0];
        }

        return segment;
    }

    /// <summary>
    /// A matched segment that leaves a sprite empty takes that sprite from segment 0. The
    /// assignment writes into the segment object itself, so the filled-in sprite stays there for
    /// later lookups.
    /// </summary>
    private CharBtnStyleSegment GetCharBtnStyleSegment(CharBlockType blocktype, Vector2 msize, int axis)
    {
        var charTheme = GetCharButtonStyle(blocktype);
        var segments = charTheme.segments;
        var segment = GetParamSegment(segments, msize, axis) as CharBtnStyleSegment;
        var defaultSegment = segments[0];

        if (segment == null)
        {
            segment = defaultSegment;
        }
        else
        {
            if(segment.sprite == null)
            {
                segment.sprite = defaultSegment.sprite;
            }
            if (segment.pressedSprite == null)
            {
                segment.pressedSprite = defaultSegment.pressedSprite;
            }
            if (segment.solutionSprite == null)
            {
                segment.solutionSprite = defaultSegment.solutionSprite;
            }
        }

        return segment;
    }

    /// <summary>
    /// Same fallback rule as the char button style, applied to the border, revealed and hinted
    /// sprites.
    /// </summary>
    private AnsBoxStyleSegment GetAnsBoxStyleSegment(CharBlockType blocktype, Vector2 msize, int axis)
    {
        var boxTheme = GetAnswerBoxStyle(blocktype);
        var segments = boxTheme.segments;
        var segment = GetParamSegment(segments, msize, axis) as AnsBoxStyleSegment;
        var defaultSegment = segments[0];

        if (segment == null)
        {
            segment = defaultSegment;
        }
        else
        {
            if (segment.borderSprite == null)
            {
                segment.borderSprite = defaultSegment.borderSprite;
            }
            if (segment.revealedSprite == null)
            {
                segment.revealedSprite = defaultSegment.revealedSprite;
            }
            if (segment.hintedSprite == null)
            {
                segment.hintedSprite = defaultSegment.hintedSprite;
            }
        }

        return segment;
    }
    
    /// <summary>
    /// 初始化关卡的公共部分参数
    /// </summary>
    public void Init()
    {

    }

    /// <summary>
    /// 获取当前位置的块节点数据，及当前触碰的字符块
    /// </summary>
    /// <returns>块节点</returns>
    private CharVector2 GetCurrPressedButton()
    {
        return pressedButtons.Count > 0 ? pressedButtons[pressedButtons.Count - 1] : null;
    }

    /// <summary>
    /// 获取最后一个触碰的字符块
    /// </summary>
    /// <returns>块节点</returns>
    private CharVector2 GetLastPressedButton()
    {
        // Null until the path has at least two cells; pointer-enter uses it to detect that the
        // user moved back to the previous cell.
        return pressedButtons.Count > 1 ? pressedButtons[pressedButtons.Count - 2] : null;
    }
    
    /// <summary>
    /// 查找某个字符块的显示对象
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private CharButton FindCharBtn(CharItem item)
    {
        // Matches by CharItem reference. Each button keeps its item across the column collapse,
        // because only item values are swapped.
        for (int i = 0; i < charButtons.Count; i++)
        {
			var t = charButtons[i];
            if (t.data == item)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// 查找某个字符块的显示对象
    /// </summary>
    /// <param name="x">行坐标</param>
    /// <param name="y">列坐标</param>
    /// <returns></returns>
    public CharButton FindCharBtn(int x, int y)
    {
        // Looks up by the grid coordinates stored on the button's item; this is a linear scan over
        // all mapSize² buttons.
        for (int i = 0; i < charButtons.Count; i++)
        {
			var t = charButtons[i];
            if (t.data.x == x && t.data.y == y)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// 两个节点相邻
    /// </summary>
    /// <param name="ax">节点1的行坐标</param>
    /// <param name="ay">节点1的列坐标</param>
    /// <param name="bx">节点2的行坐标</param>
    /// <param name="by">节点2的列坐标</param>
    /// <returns></returns>
    private bool IsNearPos(int ax, int ay, int bx, int by)
    {
        // True when both row and column differ by at most 1, which includes the cell itself. The
        // path code relies on IsPressed to reject re-entering a cell already in the path.
        return Mathf.Abs(ax - bx) <= 1 && !(Mathf.Abs(ay - by) > 1);
    }

    /// <summary>
    /// 是否可以滑动到两个节点上
    /// </summary>
    /// <param name="currx">节点1的行坐标</param>
    /// <param name="curry">节点1的列坐标</param>
    /// <param name="nextx">节点2的行坐标</param>
    /// <param name="nexty">节点2的列坐标</param>
    /// <returns></returns>
    private bool CanLinkPos(int currx, int curry, int nextx, int nexty)
    {
        // Square grids allow all eight neighbours. On a honeycomb the check uses the column of the
        // first position: in an even column it rejects the second position one row down at a
        // diagonal, and in an odd column it rejects one row up at a diagonal, leaving six
        // neighbours. For example, CanLinkPos(2, 2, 3, 3) returns false. Callers pass the entered
        // cell first and the current path end second.
        switch(arrayType)
        {
            case CharArrayType.Square:
                return true;
            case CharArrayType.Honeycomb:
                if(curry % 2 == 0)
                {
                    if (nextx - currx == 1)
                    {
                        if (Mathf.Abs(nexty - curry) == 1)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (nextx - currx == -1)
                    {
                        if (Mathf.Abs(nexty - curry) == 1)
                        {
                            return false;
                        }
                    }
                }
                break;
        }

        return true;
    }
    
    /// <summary>
    /// 判断节点是否已被按下
    /// </summary>
    /// <param name="x">行坐标</param>
    /// <param name="y">列坐标</param>
    /// <returns></returns>
    private bool IsPressed(int x, int y)
    {
        // Scans from the newest entry backward; the path is short, so this is a plain linear
        // search.
        for (int i = pressedButtons.Count - 1; i >= 0; i--)
        {
            if (pressedButtons[i].x == x && pressedButtons[i].y == y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否选中了未显示的一个词。返回正确单词的索引。
    /// </summary>
    /// <returns></returns>
    private int GetPressedRightWordIndex()
    {
        // During the solution demo, a swipe counts only if its letters spell an unrevealed word
        // and it covers exactly the cells of the current step, in any order. For a step
        // {(0,0),(0,1),(1,1)} swiped in reverse, each pressed cell removes its match, the list
        // ends empty, and the step index is returned. If a pressed cell lies outside the step, at
        // least one step cell stays in the list and -1 is returned.
        if(_solving)
        {
            // 当前文本与答案的列表的文本进行匹配是否正确
            if (GetRightWordIndex(GetPressedString()) < 0)
            {
                return -1;
            }

            var answerIndices = new List<CharVector2>(currSln[currSlnStepIndex]);
            if (pressedButtons.Count != answerIndices.Count)
            {
                return -1;
            }
            // 无序比较!
            for (int i = 0; i < pressedButtons.Count; i++)
            {
                var index = -1;
                for (int j = 0; j < answerIndices.Count; j++)
                {
                    if (answerIndices[j].x == pressedButtons[i].x && answerIndices[j].y == pressedButtons[i].y)
                    {
                        index = j;
                        break;
                    }
                }
                
                if (index > -1)
                {
                    answerIndices.Remove(answerIndices[index]);
                }
            }

            if (answerIndices.Count <= 0)
            {
                return currSlnStepIndex;
            }
            return -1;
        }

        // Outside the demo, only the spelled string matters; any path that spells an unrevealed
        // word is accepted.
        return GetRightWordIndex(GetPressedString());
    }
    
    /// <summary>
    /// 按下字母块按钮
    /// </summary>
    /// <param name="target">当前节点</param>
    private void OnCharBtnClick(CharItem target)
    {
        // Starts a swipe only when no path exists. It pauses both demos first, so their guide hand
        // and button states do not mix with the user's path.
        if (!IsInteractable())
        {
            return;
        }

        if (!canSwipeChar || isSwiping)
        {
            return;
        }
        
        CharVector2 currButton = GetCurrPressedButton();
        if (currButton == null)
        {
            PauseSlnAnim();
            PauseSimulateAnim();
            isSwiping = true;
            pressedButtons.Add(new CharVector2(target.x, target.y));
            FindCharBtn(target).SetCurrState(CharButton.State.Pressed);
            
            AudioOnCharButtonClick(0);
            DisplayPressedText();
        }
    }

    /// <summary>
    /// 经过一个字母块
    /// </summary>
    /// <param name="target">被经过的字母块</param>
    private void OnCharBtnPointerEnter(CharItem target) {
        // Entering a cell during a swipe either backs up one step, adds the cell, or does nothing;
        // when no swipe is running, it can begin one.
        if (!IsInteractable()) {
            return;
        }

        if (!canSwipeChar) {
            return;
        }

        if (isSwiping) {
            CharVector2 currButton = GetCurrPressedButton();
            CharVector2 lastButton = GetLastPressedButton();
            bool isAdd = true;

            // 是否该字母块与当前处于按下状态的字母块相邻
            if (IsNearPos(target.x, target.y, currButton.x, currButton.y)
                && CanLinkPos(target.x, target.y, currButton.x, currButton.y))
            {
                // 查看是否处于清除状态
                if (lastButton != null && target.x == lastButton.x && target.y == lastButton.y)
                {
                    isAdd = false;

                    var currBtn = FindCharBtn(currButton.x, currButton.y);
                    currBtn.SetCurrState(currBtn.oldState);
                    AudioOnCharButtonClick(pressedButtons.Count - 2);
                    pressedButtons.RemoveAt(pressedButtons.Count - 1);
                    DisplayPressedText();
                }
                else
                {
                    // Any other linkable neighbour is added only if it is not already in the path,
                    // so a path never visits a cell twice.
                    isAdd = !IsPressed(target.x, target.y);
                }
            }
            else 
            {
                isAdd = false;
            }

            if (isAdd)
            {
                AudioOnCharButtonClick(pressedButtons.Count);
                pressedButtons.Add(new CharVector2(target.x, target.y));
                FindCharBtn(target).SetCurrState(CharButton.State.Pressed);
                DisplayPressedText();
            }
        }
        else
        {
            // Lets a drag that began outside any cell start the path on the first cell it enters
            // while the primary button is held.
            if (Input.GetMouseButton(0))
            {
                OnCharBtnClick(target);
            }
        }
    }

    /// <summary>
    /// 当滑动结束
    /// </summary>
    public void OnFinishSwipe(bool ignoreInput = false)
    {
        // Polled every frame from Update; it acts on the frame the primary button is released, or
        // immediately when ignoreInput is set by the focus handler. Input is blocked here and
        // re-enabled by HandleWordError at once, or by FinishWordRight after the animations.
        if (isSwiping && canSwipeChar)
        {
            if (Input.GetMouseButtonUp(0) || ignoreInput) // 鼠标抬起
            {
				_levelTracker.trySwipeCount++;
				interactable = false;
                int wordIndex = GetPressedRightWordIndex();
                if (wordIndex > -1)
                {
                    HandleWordRight(wordIndex);
                }
                else
                {
                    HandleWordError();

                    ResumeSlnAnim();
                    ResumeSimulateAnim();
                }

                // 清除pressed string
                _pressedString = string.Empty;
                // Passing false raises onPressedStrChanged without rebuilding the string, so
                // listeners see the empty value just assigned.
                DisplayPressedText(false);
            }
        }
    }

    void Update()
    {
        OnFinishSwipe();

        // Play time accumulates only between the end of the entry animation and the start of the
        // exit animation or a focus loss.
        if (timingFlag)
        {
            _levelTracker.playTime += Time.deltaTime;
        }
    }

    private bool timingFlag = false;

    /// <summary>
    /// On focus loss the timer stops. The release check is forced one frame later, so a swipe held
    /// when the app was left does not stay open.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (!isFocus)
        {
            timingFlag = false;

            WaitForFramesDo(1, () =>
                {
                    // 当焦点再次回来时，手机屏可能会触发一个节点选中，这一帧让其离开之后再触发滑动结束
                    OnFinishSwipe(true);
                });
        }
        else
        {
            timingFlag = true;

        }
    }

    /// <summary>
    /// 处理错误的选择
    /// </summary>
    private void HandleWordError()
    {
        // Every button in the path goes back to Normal, then the path is cleared and input
        // unblocked.
        for (int j = 0; j < pressedButtons.Count; j++)
        {
            var button = FindCharBtn(pressedButtons[j].x, pressedButtons[j].y);

            if (_solving)
            {
                button.SetCurrState(CharButton.State.Normal);
            }
            else
            {
                button.SetCurrState(CharButton.State.Normal);
            }
        }

        // Only single-cell misses are counted, and the count stops rising at 4.
        // onCharClickOverstepped therefore fires once, on the third such miss.
        if (pressedButtons.Count == 1 && errorClickCount < 4)
        {
            errorClickCount++;
            if (errorClickCount == 3)
            {
                onCharClickOverstepped.Invoke();
            }
        }

        pressedButtons.Clear();

        isSwiping = false;

        interactable = true;
    }

    /// <summary>
    /// Briefly reparents the answer box under the animation layer to read its local position in
    /// that space, then restores its parent. The letter cell moves to the same layer and tweens
    /// there, so both positions share one coordinate space.
    /// </summary>
    private IEnumerator FinishIntoAnswerBox(CharButton charBtn, AnswerBox answerBox, Vector2 toScale)
    {
        var tmpParent = answerBox.transform.parent;
        answerBox.transform.SetParent(m_AnimLayer);

        var toPos = answerBox.GetComponent<RectTransform>().localPosition;

        answerBox.transform.SetParent(tmpParent);
        charBtn.transform.SetParent(m_AnimLayer);

        iTween.MoveTo(charBtn.gameObject, iTween.Hash(
            "time", m_IntoAnsboxParam.time,
            "position", toPos,
            "easetype", m_IntoAnsboxParam.curve,
            "islocal", true
        ));
        // Scales the button's animArea rather than the button, so the button's own scale stays
        // unchanged for the later Reset.
        iTween.ScaleTo(charBtn.animArea, iTween.Hash(
            "time", m_IntoAnsboxParam.time,
            "x", toScale.x,
            "y", toScale.y,
            "easetype", m_IntoAnsboxParam.curve
        ));

        yield return new WaitForSeconds(m_IntoAnsboxParam.time);

        charBtn.PlayAnim("fadeOut", 0.3f);

        // After the flight the box is revealed, and onLetterRevealed receives the word index and
        // the character's index in the original word.
        answerBox.SetCurrState(AnswerBox.State.Revealed, m_IntoAnsboxParam.reavealUseAnim);
        int wordIndex, charIndex;
        AnswerCharIndexOf(answerBox.data, out wordIndex, out charIndex);
        onLetterRevealed.Invoke(wordIndex, charIndex);
        var curWord = _levelInfo.charIndicesInOrig[wordIndex];
        // The last entry of charIndicesInOrig is the position of the word's last active letter.
        // With [0, 1, 2, 4], onWordRevealed fires when the box at position 4 is revealed.
        if(charIndex >= curWord[curWord.Length - 1])
        {
            onWordRevealed.Invoke(wordIndex);
        }
    }

    /// <summary>
    /// Pairs pressedButtons[i] with the word's i-th box, so the boxes fill in the order the cells
    /// were swiped.
    /// </summary>
    private IEnumerator FinishIntoAnswerBoxes(int wordIdx)
    {
        List<AnswerBox> selectedBoxes = new List<AnswerBox>();
        GetAnswerBoxes(wordIdx, selectedBoxes);
        Vector2 toScale;
        if (!m_IntoAnsboxParam.fitAnsboxSize)
        {
            // Fixed scale from the inspector, used when letters should not match the box size.
            toScale = m_IntoAnsboxParam.toScale;
        }
        else
        {
            // Scale that makes a cell match a box. A 100-wide box and a 150-wide cell give 0.667;
            // only the first box and the first button are measured.
            toScale.x = selectedBoxes[0].preferredWidth / charButtons[0].preferredWidth;
            toScale.y = selectedBoxes[0].preferredHeight / charButtons[0].preferredHeight;
        }
        for (int i = 0; i < pressedButtons.Count; i++)
        {
            CharButton charBtn = FindCharBtn(pressedButtons[i].x, pressedButtons[i].y);

            // Each letter's flight runs as its own coroutine, started interval seconds after the
            // previous one.
            StartCoroutine(FinishIntoAnswerBox(charBtn, selectedBoxes[i], toScale));

            yield return new WaitForSeconds(m_IntoAnsboxParam.interval);
        }

        //当动画完成以后做其他事
        yield return new WaitForSeconds(m_IntoAnsboxParam.time);


    }

    /// <summary>
    /// Sequence after a correct word: fly letters in, optionally light the next word, tween the
    /// falling cells, reset every button to the collapsed data, re-enable input, raise
    /// onWordRightFinished, then stop or advance the demos.
    /// </summary>
    private IEnumerator FinishWordRight(int wordIdx, List<int[]> fallList, bool lightNext = true)
    {
        yield return StartCoroutine(FinishIntoAnswerBoxes(wordIdx));

        // 高亮下一个 Ansbox
        if (lightNext)
        {
            LightAnswerBoxes(GetUnrevealedAnswerIndex());
        }

        // 下落
        for (int i = 0; i < fallList.Count; i++)
        {
            // Each entry holds {fromRow, col, toRow, col}. The moving button is tweened to the
            // original y of the destination cell's button; the data was already swapped in
            // HandleWordRight.
            CharButton charBtn = FindCharBtn(fallList[i][0], fallList[i][1]);
            iTween.MoveTo(charBtn.gameObject, iTween.Hash(
                   "time", m_CharFallParam.time,
                   "y", FindCharBtn(fallList[i][2], fallList[i][3]).origPos.y,
                   "islocal", true
               ));
        }

        yield return new WaitForSeconds(m_CharFallParam.time);
        
		// 重置和释放
        for (int i = 0; i < charButtons.Count; i++) // setp1
        {
            // Reset returns each button to m_CharContainer, because the flights moved the pressed
            // ones onto the animation layer.
            charButtons[i].Reset();
            charButtons[i].transform.SetParent(m_CharContainer.transform);
        }
        // Snaps every button back to its layout position and redraws it from its CharItem, which
        // now holds the collapsed letters.
        UpdateCharButtonsDisplay();// setp2

        pressedButtons.Clear();

        
        // A short pause before input opens again, so the reset is visible before the next swipe.
        yield return new WaitForSeconds(0.1f);
        isSwiping = false;
        canSwipeChar = true;
        interactable = true;

        // 发布事件
        onWordRightFinished.Invoke(wordIdx);

        // Both demos stop once every word is revealed. Otherwise the gesture demo resumes only
        // when the board is stuck, and the solution demo moves on to its next step.
        if (IsAllWordRight())
        {
            if (_solving)
            {
                StopSolving();
            }
            if (_simulatePlaying)
            {
                StopSimulatePlay();
            }
        }
        else
        {
            if (_simulatePlaying && isStuck)
            {
                ResumeSimulateAnim();
            }
            if (_solving)
            {
                currSlnStepIndex++;
                ResumeSlnAnim(true);
            }
        }
    }

    /// <summary>
    /// 处理正确单词
    /// </summary>
    /// <param name="wordIdx">正确单词的索引</param>
    private void HandleWordRight(int wordIdx)
    {
        // Swiping stays blocked until FinishWordRight re-enables it.
        canSwipeChar = false;

        if (_solving)
        {
            // Locks the solution step's buttons so they cannot be pressed during the animation.
            foreach(var btn in currSlnCharButtons)
            {
                btn.interactable = false;
            }
        }

        List<int> unlitBoxIndices;
        // Read before this word is marked, so the audio index equals the number of words already
        // revealed. With 5 words and 2 revealed, 3 are unlit, the index is 2 and isLast is false.
        GetUnrevealedAnswerIndices(out unlitBoxIndices);

        AudioOnRightAnswer(activedAnswerItems.Count - unlitBoxIndices.Count, unlitBoxIndices.Count == 1);

        // The first unrevealed word before marking; it decides below whether the lit word changes.
        int unrevealedIdx = GetUnrevealedAnswerIndex();
        // 标记为已显示
        for (int i = 0; i < activedAnswerItems[wordIdx].Count; i++)
        {
            activedAnswerItems[wordIdx][i].revealed = true;
        }

        // 处理坍塌
        // 下落列表 含4个值的数组[start.x, start.y, end.x, end.y]
        List<int[]> fallList = new List<int[]>();
        // Empties the swiped cells in both the char map and the item map.
        for (int i = 0; i < pressedButtons.Count; i++)
        {
            int r = pressedButtons[i].x;
            int c = pressedButtons[i].y;
            map[r, c] = LevelInfo.NULL_CHAR;
            charItemMap[r, c].value = LevelInfo.NULL_CHAR;
        }

        // For each column, an empty row pulls down the nearest non-empty cell above it and records
        // the move. A column [_, A, _, B] becomes [A, B, _, _] with moves 1→0 and 3→1.
        for (int c = 0; c < mapSize; c++)
        {
            for (int r = 0; r < mapSize - 1; r++)
            {
                if (map[r, c] == LevelInfo.NULL_CHAR)
                {

                    for (int j = r + 1; j < mapSize; j++)
                    {
                        if (map[j, c] != LevelInfo.NULL_CHAR)
                        {
                            char tempValue = map[j, c];
                            map[j, c] = map[r, c];
                            charItemMap[j, c].value = map[j, c];
                            map[r, c] = tempValue;
                            charItemMap[r, c].value = map[r, c];

                            fallList.Add(new int[] { j, c, r, c });

                            break;
                        }
                        else if (j == mapSize - 1)
                        {
                            // Nothing above is left to fall, so setting r to mapSize ends this
                            // column's scan.
                            r = mapSize;
                        }
                    }
                }
            }
        }

        if (unlitBoxIndices.Count > 0)
        {
            // The stuck test runs after the word is marked and the columns collapse, so it checks
            // the remaining words against the new board.
            _isStuck = ConfirmIsStuck();
        }
        
        if (!_levelRecord.isSolved)
        {
            SaveRecordInfo(LevelRecordItem.Revealed);
        }
		
		// Adds the word's length from words (not wordsOrig) to the cleared-letter count.
		this._levelTracker.clearedChar += levelInfo.words[wordIdx].Length;

        onWordRight.Invoke(wordIdx);

        // A word other than the lit one is lit now, so its boxes are highlighted for the fly-in,
        // and the highlight does not move afterwards. Solving the lit word instead lights the next
        // unrevealed word after the flight.
        if (unrevealedIdx != wordIdx)
        {
            LightAnswerBoxes(wordIdx);
            StartCoroutine(FinishWordRight(wordIdx, fallList, false));
        }
        else
        {
            StartCoroutine(FinishWordRight(wordIdx, fallList));
        }
        
    }


    /// <summary>
    /// 复位字母块位置并刷新显示
    /// </summary>
    private void UpdateCharButtonsDisplay()
    {
        // Destroys any leftover iTween component first, so an unfinished fall tween cannot move
        // the button after it has been snapped back.
        for (int i = 0; i < charButtons.Count; i++)
        {
            var tween = charButtons[i].GetComponent<iTween>();
            if (tween != null)
            {
                tween.enabled = false;
                GameObject.Destroy(tween);
            }
            charButtons[i].transform.localPosition = charButtons[i].origPos;


            charButtons[i].UpdateCharDisplay();
        }
    }

    /// <summary>
    /// 检查关卡是否stuck
    /// </summary>
    private bool ConfirmIsStuck()
    {
        // Passes only the unrevealed words and the current map to LevelFactory.ifMapStuck, which
        // gives the result.
        List<int> unlitAnsIndex;
        GetUnrevealedAnswerIndices(out unlitAnsIndex);
        List<string> unlitWords = new List<string> { };
        foreach (var item in unlitAnsIndex)
        {
            unlitWords.Add(_levelInfo.words[item]);
        }

        return LevelFactory.ifMapStuck(map, mapSize, unlitWords, arrayType);
    }

    /// <summary>
    /// 返回正确单词的索引
    /// </summary>
    /// <param name="word">单词</param>
    /// <returns>单词索引</returns>
    private int GetRightWordIndex(string word)
    {
        // Exact, case-sensitive match against words. With duplicate words, the first one still
        // unrevealed is returned.
        int index = -1;

        List<int> unrevealIndices;
        GetUnrevealedAnswerIndices(out unrevealIndices);

        for (int i = 0; i < _levelInfo.words.Length; i++)
        {
            if (word == _levelInfo.words[i] && unrevealIndices.IndexOf(i) > -1)
            {
                index = i;
                break;
            }
        }

        return index;
    }
    
	#region closure for test
	
	/// <summary>
	/// Lays the buttons out in grid order. The whole grid is then shifted by half the mapOffset
	/// cells, so that rows and columns left out of realMapSize do not push the board off centre.
	/// </summary>
	private void LayoutCharButtons()
    {
        var arrMaxer = GetArrayLayout(arrayType);
        var segment = GetArrayLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);
		
		// -- 布局
		var transforms = new RectTransform[charButtons.Count];
		for(int i = 0; i < charButtons.Count; i++)
		{
			transforms[i] = charButtons[i].transform as RectTransform;
		}
        // Vertical shift is half the offset times the row pitch. With an offset of 1, a 100 cell
        // and 10 spacing, that is -55.
        var arrboundsOffs = new Vector2(0, - mapOffset.y * (arrMaxer.cellSize.y + segment.spacing.y) / 2f); // 把地图偏移考虑到
		switch(arrayType)
		{
			case CharArrayType.Square:
                arrboundsOffs.x = - mapOffset.x * (arrMaxer.cellSize.x + segment.spacing.x) / 2f;
				CharLayoutUtil.LayoutSquare(m_CharContainer.transform as RectTransform, transforms, mapSize, arrMaxer.cellSize, segment.spacing, arrboundsOffs);
				break;
			case CharArrayType.Honeycomb:
                // Honeycomb columns overlap, so the horizontal pitch is 0.75 of the cell width
                // plus the spacing scaled by 1/cos 30°.
                arrboundsOffs.x = - mapOffset.x * (arrMaxer.cellSize.x + segment.spacing.x / CharLayoutUtil.COS_30) * 0.75f / 2f;
				CharLayoutUtil.LayoutHoneycomb(m_CharContainer.transform as RectTransform, transforms, mapSize, arrMaxer.cellSize, segment.spacing, arrboundsOffs);
				break;
		}
		
		// -- 标记位置
        for (int i = 0; i < charButtons.Count; i++)
        {
			// The layout position is stored as origPos, which the fall tween and the later
			// snap-back read.
			charButtons[i].MarkOrigPos();
		}
		
	}
	
		/// <summary>
		/// Buttons are returned to the pool and refetched only when the map size or block type
		/// changes; otherwise the existing ones are reused. Old listeners are removed before
		/// returning a button, so pooled buttons never keep a handler.
		/// </summary>
		private void GenerateCharButtons() {
        var arrMaxer = GetArrayLayout(arrayType);

        var blockType = GetBlockType();

        // reuse the char buttons
        if (mapSize != lastMapSize || blockType != charButtonsType)
        {
            for (int i = 0; i < charButtons.Count; i++)
            {
                charButtons[i].clickTrigger.onDown.RemoveListener(OnCharBtnClick);
                charButtons[i].hoverTrigger.onEnter.RemoveListener(OnCharBtnPointerEnter);

                m_CellPool.BackCharButton(charButtons[i], charButtonsType);
            }
            charButtons.Clear();
            charButtonsType = blockType;

            // create the char buttons
            int count = mapSize * mapSize;
            for (int i = 0; i < count; i++)
            {
                var charBtn = m_CellPool.FetchCharButton(blockType);
                // Name "CharButton{row}_{col}", using the same row-major order as the queue.
                charBtn.name = "CharButton" + (i / mapSize).ToString() + "_" + (i % mapSize).ToString();
                charBtn.transform.SetParent(m_CharContainer.transform, true);
                charBtn.transform.localScale = Vector3.one;

                charBtn.clickTrigger.onDown.AddListener(OnCharBtnClick);
                charBtn.hoverTrigger.onEnter.AddListener(OnCharBtnPointerEnter);

                charButtons.Add(charBtn);
            }
        }
        
        for (int i = 0; i < charButtons.Count; i++)
        {
            var t = charButtons[i];

            CharButtonStyle charTheme = GetCharButtonStyle(blockType);
            // Binds button i to charItemMap[i / mapSize, i % mapSize], so the button order matches
            // the map order.
            t.Init(this, charItemMap[i / mapSize, i % mapSize], arrMaxer.cellSize, charTheme);
            t.PrepareAnim("enter");
        }
        
        LayoutCharButtons();
    }
	
	public float GetCharEnterDuration()
	{
        // Duration of one cell's entry animation for the current cell count; with the default
        // curve, 16 cells give about 0.18 s.
        return m_CharEnterParam.timeCurveByCount.Evaluate(charButtons.Count);
	}
    /// <summary>
    /// Blocks input, waits delayFrames so layout can settle, then starts each non-empty cell's
    /// entry animation in grid order. Waits between cells rise from 0 toward the count-based
    /// interval along intervalCurve. Finally it waits duration + 0.1 s, runs the callback, re-opens
    /// input and starts the play timer.
    /// </summary>
    private IEnumerator FinishCharEnterAnim(Action callback = null, int delayFrames = 0) {
        interactable = false;
        // wait 一段时间让 focus 事件 和 chararraymaxiner 布局完成
        int frames = delayFrames;
        while (frames-- > 0)
        {
            yield return null;
        }

        // 进入动画
        int charCount = charButtons.Count;
        float interval = m_CharEnterParam.intervalCurveByCount.Evaluate(charCount);
        float duration = m_CharEnterParam.timeCurveByCount.Evaluate(charCount);
        int curr = 0;
        while (curr < charCount)
        {
            if (interval > 0)
            {
                // With the default curves and 4 cells, the interval is 0.03 s and the waits are 0,
                // 0.01, 0.02 and 0.03 s.
                float invl = Mathf.Lerp(0, interval, m_CharEnterParam.intervalCurve.Evaluate(curr / (float)(charCount - 1)));
                yield return new WaitForSeconds(invl);
            }

            if (!charButtons[curr].data.IsNullChar())
            {
                charButtons[curr].PlayAnim("enter", duration, m_CharEnterParam.curve);
            }

            curr++;
        }

        yield return new WaitForSeconds(duration + 0.1f);

        if (callback != null)
        {
            callback();
        }

        interactable = true;

        timingFlag = true;
    }
    public void PlayCharEnterAnim(Action callback = null, int delayFrames = 0)
    {
        StartCoroutine(FinishCharEnterAnim(callback, delayFrames));
    }

    /// <summary>
    /// Blocks input and stops the timer. The cells leave from the last to the first, with waits
    /// that start at 0 and grow, because the lerp runs from interval down to 0 as the normalised
    /// index falls. The callback runs after the last animation ends.
    /// </summary>
    private IEnumerator FinishCharExitAnim(Action callback = null) {
        interactable = false;

        timingFlag = false;

        // 退场动画
        int charCount = charButtons.Count;
        float interval = m_CharExitParam.intervalCurveByCount.Evaluate(charCount);
        float duration = m_CharExitParam.timeCurveByCount.Evaluate(charCount);
        int curr = charButtons.Count - 1;

        while (curr >= 0)
        {
            if (interval > 0)
            {
                float invl = Mathf.Lerp(interval, 0, m_CharExitParam.intervalCurve.Evaluate(curr / (float)(charCount - 1)));
                yield return new WaitForSeconds(invl);
            }

            if (!charButtons[curr].data.IsNullChar())
            {
                charButtons[curr].PlayAnim("exit", duration, m_CharExitParam.curve);
            }

            curr--;
        }

        yield return new WaitForSeconds(duration + 0.1f);

        if (callback != null)
        {
            callback();
        }
    }
	
    public void PlayCharExitAnim(Action callback = null)
    {
        StartCoroutine(FinishCharExitAnim(callback));

    }
	
    #endregion
	
    /// <summary>
    /// Number of boxes that fit on a line: floor((width + spacing) / (box + spacing)). A 1080 bound
    /// with 40 padding on each side, 100 boxes and 6 spacing gives floor(1006 / 106) = 9.
    /// </summary>
    private int CalcAnsboxMaxiCountInLine()
    {
        var arrMaxer = GetArrayLayout(arrayType);
        var anxMaxer = GetAnswerLayout(arrayType);
        var segment = GetAnsLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);

        float lineWidth = anxMaxer.bounds.x - anxMaxer.padding.left - anxMaxer.padding.right;
        return Mathf.FloorToInt((lineWidth + segment.spacing.x) / (segment.boxSize.x + segment.spacing.x));
    }

    /// <summary>
    /// 生成一行答案, 包括所有 ansbox 和 separator
    /// </summary>
    private void GenerateAnswerLine(List<int> wordIndices)
    {
        // Builds one line object with a centred HorizontalLayoutGroup, and one pooled AnswerBox
        // for every character of each listed word. Between words it adds a spacer box bound to a
        // blank AnswerCharItem; spacers are not added to answerBoxes. The summed width becomes the
        // line's LayoutElement minimum width.
        var blockType = GetBlockType();

        var arrMaxer = GetArrayLayout(arrayType);
        var anxSegment = GetAnsLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);
        var anxMaxer = GetAnswerLayout(arrayType);

        var aline = new GameObject("AnswerLine");
        var alineLayoutComp = aline.AddComponent<HorizontalLayoutGroup>();
        aline.transform.SetParent(m_AnswerContainer.transform, true);
        aline.transform.localScale = Vector3.one;
        var element = aline.AddComponent<LayoutElement>();

        alineLayoutComp.childAlignment = TextAnchor.MiddleCenter;
        alineLayoutComp.childForceExpandWidth = false;
        alineLayoutComp.childForceExpandHeight = false;
        alineLayoutComp.spacing = anxSegment.spacing.x;                           //设置相邻答案框水平宽度

        answerLines.Add(aline);

        float aWidth = 0;
        AnswerBox box = null;
        
        var boxTheme = GetAnswerBoxStyle(blockType);
        for (int i = 0; i < wordIndices.Count; i++)
        {
            var wordItems = answerItems[wordIndices[i]];
            for (int j = 0; j < wordItems.Count; j++)
            {
                box = m_CellPool.FetchAnswerBox(blockType);
                box.transform.SetParent(aline.transform, true);
                box.transform.localScale = Vector3.one;
                box.name = answerItems[wordIndices[i]][j].value.ToString();

                var size = anxSegment.boxSize;
                // Characters outside the active letters count as punctuation and use
                // punctuationSize.x of a box width; with the default 0.5, that is 50 for a 100
                // box.
                if(wordItems[j].IsInactive())
                {
                    size.x = size.x * anxMaxer.punctuationSize.x;
                }
                
                if (j < wordItems.Count - 1)
                {
                    aWidth += size.x + anxSegment.spacing.x;
                }
                else
                {
                    aWidth += size.x;
                }
                
                // The width computed above is used only for the line-width sum; the box itself is
                // initialised with the full box size.
                box.Init(this, wordItems[j], anxSegment.boxSize, boxTheme);
                if (m_IntoAnsboxParam.fitAnsboxSize)
                {
                    box.SetCharTextScale(new Vector2(
                        anxSegment.boxSize.x / arrMaxer.cellSize.x,
                        anxSegment.boxSize.y / arrMaxer.cellSize.y
                    ));
                }
                answerBoxes.Add(box);
            }

            if (i < wordIndices.Count - 1)
            {
                AnswerBox spacebox = m_CellPool.FetchAnswerBox(blockType);
                spacebox.transform.SetParent(aline.transform, true);
                spacebox.transform.localScale = Vector3.one;
                spacebox.name = "Space_" + (-i);
                var size = anxSegment.boxSize;
                // After punctuation the spacer counts as the rest of a box width, so punctuation
                // plus spacer equal one box. Otherwise it counts spaceCharSize.x of a box. Two
                // spacings are added because the spacer sits between two gaps.
                if(box.data.IsInactive()) // 如果最后一个box是标点符号，则需要计算标点的size的x
                {
                    size.x = size.x - anxMaxer.punctuationSize.x * size.x;
                }
                else
                {
                    size.x = size.x * anxMaxer.spaceCharSize.x;
                }
                spacebox.Init(this, new AnswerCharItem(), anxSegment.boxSize, boxTheme);
                aWidth += size.x + anxSegment.spacing.x * 2;
            }
        }

        element.minWidth = aWidth;
        element.minHeight = anxSegment.boxSize.y;
    }

    /// <summary>
    /// 生成所有可用的答案框(按行)
    /// </summary>
    private void GenerateAnswerBoxes()
    {
        // Needs lineMap from InitViewParams, so it only works after InitLevel has run for this
        // level.
        var arrMaxer = GetArrayLayout(arrayType);
        var anxMaxer = GetAnswerLayout(arrayType);
        var anxSegment = GetAnsLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);

        var anWordLayoutComp = m_AnswerContainer.GetComponent<VerticalLayoutGroup>();
        anWordLayoutComp.spacing = anxSegment.spacing.y;//设置相邻答案框垂直间距
        anWordLayoutComp.enabled = true;

        // 生成所有行
        var lines = anxMaxer.lineMap;
        for (int i = 0; i < lines.Count; i++)
        {
            GenerateAnswerLine(lines[i]);
        }

    }

    /// <summary>
    /// 设置答案框的状态，及提示后空的状态
    /// </summary>
    private void SetAnswerBoxesState()
    {
        // Applies hints saved in the record without a transition. It then darkens by passing each
        // box index i above 0 as a word index, which darkens words 1 onward and leaves word 0 lit;
        // values beyond the word count find no boxes.
        var ansBoxes = new List<AnswerBox>();
        for (int i = 0; i < answerBoxes.Count; i++)
        {
            // 根据记录设置已经提示过的答案框样式
            AnswerCharItem charItem = answerBoxes[i].data;
            if(!charItem.IsInactive() // 如果是符号，则该节点是一个空显示对像，不需要显示答案框
                && !charItem.IsEmpty()
                && charItem.hinted)
            {
                HintAnswerBox(answerBoxes[i], false);
            }

            // 当答案框。不是第一个，则将所有同类的显示隐藏
            if (i > 0)
            {
                ansBoxes.Clear();
                GetAnswerBoxes(i, ansBoxes);

                for (int j = 0; j < ansBoxes.Count; j++ )
                {
                    ansBoxes[j].Darken();
                }
            }
        }
    }

    /// <summary>
    /// 重置答案框(关卡复显内容)
    /// </summary>
    private void ResetAnswerBoxes()
    {
        for (int i = 0; i < answerBoxes.Count; i++)
        {
            answerBoxes[i].Reset();
        }
    }

    /// <summary>
    /// 销毁直接在游戏场景生成的答案框
    /// </summary>
    private void DestroyAnswerLine()
    {
        // Boxes go back to the pool under answerBoxesType, the type they were fetched with, even
        // if the new level uses another block type.
        for (int i = 0; i < answerBoxes.Count; i++)
        {
            m_CellPool.BackAnswerBox(answerBoxes[i], answerBoxesType);
        }

        for (int i = 0; i < answerLines.Count; i++)
        {
            answerLines[i].SetActive(false);
            GameObject.DestroyObject(answerLines[i]);
        }
    }

    /// <summary>
    /// Waits one frame end so the layout groups can place everything once, then disables them so
    /// later tweens and state changes are not overridden by layout.
    /// </summary>
    private IEnumerator CloseAnswerLayoutConstraint()
    {
        yield return new WaitForEndOfFrame();
        var anWordLayoutComp = m_AnswerContainer.GetComponent<VerticalLayoutGroup>();
        anWordLayoutComp.enabled = false;
        for (int i = 0; i < answerLines.Count; i++)
        {
            var lineLayoutComp = answerLines[i].GetComponent<HorizontalLayoutGroup>();
            lineLayoutComp.enabled = false;
        }
    }

    /// <summary>
    /// 高亮答案框
    /// </summary>
    private void LightAnswerBoxes(int wordIdx, bool useAnim = true)
    {
        List<AnswerBox> ansBoxes = new List<AnswerBox>();
        GetAnswerBoxes(wordIdx, ansBoxes);

        for (int i = 0; i < ansBoxes.Count; i++)
        {
            ansBoxes[i].Light(useAnim);
        }
    }

    /// <summary>
    /// 设置答案盘提示状态
    /// </summary>
    /// <param name="box">答案框</param>
    /// <param name="useTransition">是否使用过渡</param>
    private void HintAnswerBox(AnswerBox box, bool useTransition = true)
    {
        box.SetCurrState(AnswerBox.State.Hinted, useTransition);
    }

    #region 外部接口
    /// <summary>
    /// 当答案框尺寸发生变动时，重新调整布局
    /// </summary>
    public void RebuildAnswerLayout()
    {
        // Does nothing before InitAnswer has completed. Otherwise it re-enables only the vertical
        // group for 5 frames, so the lines move while each line's internal layout stays frozen.
        if (!_ansLayoutCompleted)
        {
            return;
        }

        var anWordLayoutComp = m_AnswerContainer.GetComponent<VerticalLayoutGroup>();

        anWordLayoutComp.enabled = true;

        // 让布局设置在5帧内完成
        WaitForFramesDo(5, () =>
            {
                anWordLayoutComp.enabled = false;
            });
    }

    /// <summary>
    /// 获取答案框布局高度
    /// </summary>
    /// <returns></returns>
    public float GetAnswerLayoutHeight()
    {
        var arrMaxer = GetArrayLayout(arrayType);
        var anxMaxer = GetAnswerLayout(arrayType);
        var anxSegment = GetAnsLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);

        float boxHeight = anxSegment.boxSize.y;
        float spacing = anxSegment.spacing.y;
        // Total height is lines × (box + spacing) − spacing; 3 lines of 100 with 10 spacing give
        // 320.
        return (spacing + boxHeight) * anxMaxer.lineMap.Count - spacing;//总的高度
    }

    private AnswerBox FindAnswerBox(AnswerCharItem data)
    {
        for (int i = 0; i < answerBoxes.Count; i++)
        {
            if (answerBoxes[i].data == data)
            {
                return answerBoxes[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 返回一个字母块在列表中的位置
    /// </summary>
    /// <param name="data">字母块</param>
    /// <param name="wordIdx">单词位置</param>
    /// <param name="charIdx">字母位置</param>
    private void AnswerCharIndexOf(AnswerCharItem data, out int wordIdx, out int charIdx)
    {
        // Finds an item by reference. charIdx is its position in the full original word, matching
        // the values in charIndicesInOrig; both outputs stay -1 when the item is not found.
        wordIdx = -1;
        charIdx = -1;
        for (int i = 0; i < answerItems.Count; i++)
        {
            int pos = answerItems[i].IndexOf(data);
            if (pos > -1)
            {
                wordIdx = i;
                charIdx = pos;
                break;
            }

            if (wordIdx > -1)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 获取某个单词的答案字母块集合
    /// </summary>
    /// <param name="wordIdx">答案字母块集合的索引</param>
    /// <param name="collection">返回的结果</param>
    /// <returns></returns>
    public void GetAnswerBoxes(int wordIdx, List<AnswerBox> collection)
    {
        // Skips spacers and non-active characters. The result follows answerBoxes order, which is
        // the word's letter order.
        collection.Clear();

        for (int i = 0; i < answerBoxes.Count; i++)
        {
            var charItem = answerBoxes[i].data;

            if(!charItem.IsInactive()//不显示符号
                && !charItem.IsEmpty())
            {
                int wordIndex, charIndex;
                AnswerCharIndexOf(charItem, out wordIndex, out charIndex);
                if (wordIndex == wordIdx)
                {
                    collection.Add(answerBoxes[i]);
                }
            }
        }
    }

    /// <summary>
    /// 播放答案框退场动画
    /// </summary>
    public void PlayAnswerExitAnim()
    {
    }

    /// <summary>
    /// 播放答案框入场动画
    /// </summary>
    public void PlayAnswerEnterAnim()
    {
    }

    /// <summary>
    /// 是否全部单词已经答对
    /// </summary>
    /// <returns></returns>
    public bool IsAllWordRight()
    {
        List<int> unlitList;
        GetUnrevealedAnswerIndices(out unlitList);

        if (unlitList.Count < 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取单词的索引中第一个未亮起单词索引
    /// </summary>
    /// <returns></returns>
    private int GetUnrevealedAnswerIndex()
    {
        // A word's revealed state is read from its first active letter, because HandleWordRight
        // and SolveLevelNow mark a word's letters together. Every word therefore needs at least
        // one active letter.
        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            if(!activedAnswerItems[i][0].revealed)
            {
                return i;
            }
        }
        
        return -1;
    }

    private void GetUnrevealedAnswerIndices(out List<int> indices)
    {
        indices = new List<int>();

        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            if (!activedAnswerItems[i][0].revealed)
            {
                indices.Add(i);
            }
        }
    }


    /// <summary>
    /// 获取字母块按钮组成的字符串
    /// </summary>
    /// <returns>字母字符串</returns>
    private string GetPressedString()
    {
        // Builds the string from the current map in path order, so it reflects letters after any
        // earlier collapses.
        string text = string.Empty;

        for (int i = 0; i < pressedButtons.Count; i++)
        {
            text += map[pressedButtons[i].x, pressedButtons[i].y].ToString();
        }

        return text;
    }

    private string _pressedString = string.Empty;

    /// <summary>
    /// 选定字符串
    /// <br/>
    /// 使用 onPressedStrChanged 事件可以监听选定发生变化
    /// </summary>
    public string pressedString
    {
        get { return _pressedString; }
    }

    /// <summary>
    /// 当显示选定的字符串
    /// </summary>
    /// <param name="recover">是否还原显示</param>
    private void DisplayPressedText(bool recover = true)
    {
        // With recover true, the string is rebuilt from the path before listeners are told; with
        // false, the existing value is announced.
        if (recover)
        {
            _pressedString = GetPressedString();
        }

        onPressedStrChanged.Invoke();
    }

    /// <summary>
    /// 是否已经解开此题目
    /// </summary>
    /// <returns></returns>
    public bool IsSolved()
    {
        var ansRevealedCount = 0;
        for (int i = 0; i < activedAnswerItems.Count; ++i)
        {
            if (activedAnswerItems[i][0].revealed)
            {
                ansRevealedCount++;
            }
        }

        // A level with no words never counts as solved.
        return activedAnswerItems.Count > 0 && ansRevealedCount >= activedAnswerItems.Count;
    }

    /// <summary>
    /// 返回下一个 hint 单词的索引
    /// <br/>
    /// （所有未显示单词中，第一个未提示字母序数最小的那个）
    /// </summary>
    /// <returns></returns>
    private int GetNextHintWordIndex()
    {
        // Among unrevealed words, picks the one whose earliest unhinted letter has the lowest
        // position; ties go to the lower word index because the test is strict. If word 0 has 2
        // hints and word 1 has 1, word 1 wins.
        var index = -1;
        int minCharIndex = int.MaxValue;
        // 不包括已经选中的单词
        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            if(activedAnswerItems[i][0].revealed)
            {
                continue;
            }
            
            for (int j = 0; j < activedAnswerItems[i].Count; j++)
            {
                if (!activedAnswerItems[i][j].hinted && j < minCharIndex)
                {
                    minCharIndex = j;
                    index = i;
                }
            }
        }
        return index;
    }
    /// <summary>
    /// 是否可以使用hint
    /// </summary>
    /// <returns>返回是否可以使用hint</returns>
    public bool CanUseHint()
    {
        // True when any letter is neither revealed nor hinted.
        bool can = false;
        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            for (int j = 0; j < activedAnswerItems[i].Count; j++)
            {
                if (!activedAnswerItems[i][j].revealed
                    && !activedAnswerItems[i][j].hinted)
                {
                    can = true;
                    break;
                }
            }
        }
        return can;
    }

    /// <summary>
    /// A hint costs something only while the level is unsolved and the target word is not yet
    /// recorded as revealed.
    /// </summary>
    private bool IsHintConsumed(int hintWordIndex)
    {
        return !_levelRecord.isSolved && !_levelRecord.revealed[hintWordIndex];
    }
    
    /// <summary>
    /// 使用hint
    /// </summary>
    /// <param name="saveHintInfo">是否保存</param>
    public bool UseHint(bool saveHintInfo = true)
    {
        // Marks the first unhinted letter of the chosen word and shows it with a transition. It
        // returns true only when that hint was consumed under IsHintConsumed; false also covers
        // hints that were still given.
        if (!CanUseHint())
        {
            return false;
        }

        var idx = GetNextHintWordIndex();
        for (int i = 0; i < activedAnswerItems[idx].Count; i++)
        {
            if (!activedAnswerItems[idx][i].hinted)
            {
                activedAnswerItems[idx][i].hinted = true;
                HintAnswerBox(FindAnswerBox(activedAnswerItems[idx][i]), true);

                break;
            }
        }

        if (!_levelRecord.isSolved && saveHintInfo)
        {
            SaveRecordInfo(LevelRecordItem.Hinted);
        }

        if (!IsHintConsumed(idx))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Merges the live state into the record and then hands it to saveRecordAction. Hint counts
    /// only increase, and only for words not yet revealed. Revealed flags and isSolved only change
    /// from false to true, and isHintSolved is written once.
    /// </summary>
    private void SaveRecordInfo(LevelRecordItem recordItem, object value = null)
    {
        if (recordItem == LevelRecordItem.HintSolved)
        {
            if (!_levelRecord.isHintSolved)
            {
                _levelRecord.isHintSolved = (bool)value;
            }
        }
        else if (recordItem == LevelRecordItem.Hinted)
        {
            // Sized by words and indexed by word position, so activedAnswerItems and the record
            // arrays must have one entry per word.
            var hintedCounts = new int[_levelInfo.words.Length];
            for (int i = 0; i < activedAnswerItems.Count; i++)
            {
                for (int j = 0; j < activedAnswerItems[i].Count; j++)
                {
                    if (activedAnswerItems[i][j].hinted)
                    {
                        hintedCounts[i]++;
                    }
                }

                if (_levelRecord.hinted[i] < hintedCounts[i] && !_levelRecord.revealed[i])
                {
                    _levelRecord.hinted[i] = hintedCounts[i];
                }
            }
        }
        else if (recordItem == LevelRecordItem.Revealed)
        {
            for (int i = 0; i < activedAnswerItems.Count; i++)
            {
                if (!_levelRecord.revealed[i] && activedAnswerItems[i][0].revealed)
                {
                    _levelRecord.revealed[i] = true;
                }
            }
            if (!_levelRecord.isSolved)
            {
                _levelRecord.isSolved = IsSolved();
            }
        }

        if (saveRecordAction != null)
        {
            saveRecordAction(_levelRecord);
        }
    }

	/// <summary>
	/// the levelInfo this core controller is using
	/// </summary>
    public LevelInfo levelInfo
    {
        get { return _levelInfo; }
    }

    /// <summary>
    /// the currnet level record
    /// </summary>
    public LevelRecord levelRecord
    {
        get { return _levelRecord; }
    }

    /// <summary>
    /// the mapSize of current level
    /// </summary>
    public int mapSize
    {
        // Gives 0 when no level is loaded; InitLevel reads this before replacing _levelInfo to
        // capture the previous size.
        get { return _levelInfo != null ? _levelInfo.mapSize : 0; }
    }

    private CharBlockType GetBlockType()
    {
        return arrayType == CharArrayType.Honeycomb ? CharBlockType.Honeycomb : CharBlockType.Square;
    }
    
    /// <summary>
    /// the arraytype of current level
    /// </summary>
    public CharArrayType arrayType
    {
        // Throws if read before InitLevel or after UninitLevel, since _levelInfo is then null.
        get { return _levelInfo.arrayType; }
    }

    private bool _isStuck = false;
    /// <summary>
    /// if current map stuck
    /// </summary>
    public bool isStuck
    {
        get { return _isStuck; }
    }

    private LevelTracker _levelTracker;
    /// <summary>
    /// fetch current levelTracker information
    /// </summary>
    public LevelTracker levelTracker
    {
        get { return _levelTracker; }
    }

    /// <summary>
    /// Computes everything later layout needs. It sets the board aspect ratio, which fixes refAxis.
    /// It sizes cells for a square of the board's longer side, packs words into answer lines, and
    /// picks the current style segments for this map size.
    /// </summary>
    private void InitViewParams()
    {
        // -- 对字母块阵列进行一些准备计算

        // 知道地图的实际横竖方块个数，才能根据方块个数、限定框尺寸，计算方块的实际尺寸，从而可以计算答案框的个数及答案行个数。
        // 因为方块和答案框有一定关系，所以即便有答案框样式有多种，也在这里计算一遍（调整参数），方便CoreController中其他方法调用。
        var arrMaxer = GetArrayLayout(arrayType);

        // 计算边框的实际横宽比
        float aspectRatio = 1;
        switch (arrayType)
        {
            case CharArrayType.Square:
                aspectRatio = realMapSize.x / realMapSize.y;
                break;
            case CharArrayType.Honeycomb:
                aspectRatio = CharLayoutUtil.CalcHoneycombAspectRatio(realMapSize, new Vector2(0.05f, 0.05f));
                break;
        }
        arrMaxer.aspectRatio = aspectRatio;
        var segment = GetArrayLayoutSegment(arrayType, realMapSize, arrMaxer.refAxis);

        var arrBounds = new Vector2(arrMaxer.bounds.x - arrMaxer.padding.left - arrMaxer.padding.right
            , arrMaxer.bounds.y - arrMaxer.padding.top - arrMaxer.padding.bottom);
        Vector2 itemSpacing = segment.spacing;

        // Cell size is computed for a maxSide × maxSide board, so a 4 × 5 board gets the same cell
        // size as a 5 × 5 one.
        var maxSide = (int)Mathf.Max(realMapSize.x, realMapSize.y);
        switch (arrayType)
        {
            case CharArrayType.Square:
                arrMaxer.cellSize = CharLayoutUtil.CalcSquareCellSize(arrMaxer.refAxis
                    , new Vector2(maxSide, maxSide), arrBounds, itemSpacing);
                break;
            case CharArrayType.Honeycomb:
                arrMaxer.cellSize = CharLayoutUtil.CalcHoneycombCellSize(arrMaxer.refAxis
                    , new Vector2(maxSide, maxSide), arrBounds, itemSpacing);
                break;
        }

        // ---------- AnswerWordArrayMaxiner 布局

        var ansMaxer = GetAnswerLayout(arrayType);
		//-- 计算出每行的 字母个数
        var lineCounts = new List<List<int>>() { };
        List<int> answerCounts = new List<int>();
        for (int i = 0; i < answerItems.Count; i++)
        {
            answerCounts.Add(answerItems[i].Count);
        }

        int maxiCount = CalcAnsboxMaxiCountInLine();
        int currCharCount = 0;
        int answerWordIdx = -1;
        // Greedy line packing. The first word on a line is always placed, even if it is longer
        // than maxiCount; each later word costs its length plus one gap. With 9 per line and
        // lengths 4, 3 and 5: 4, then 8, then 14 > 9 starts a new line, giving [[0, 1], [2]].
        while (answerCounts.Count > 0)
        {
            if (currCharCount == 0)
            {
                lineCounts.Add(new List<int>());
                answerWordIdx++;
                lineCounts[lineCounts.Count - 1].Add(answerWordIdx);
                currCharCount += answerCounts[0];
                answerCounts.RemoveAt(0);
            }
            else if (currCharCount + 1 + answerCounts[0] <= maxiCount)
            {
                currCharCount = currCharCount + 1 + answerCounts[0];
                answerWordIdx++;
                lineCounts[lineCounts.Count - 1].Add(answerWordIdx);
                answerCounts.RemoveAt(0);
            }
            else
            {
                // 进入下一行并计数
                currCharCount = 0;
            }
        }

        ansMaxer.lineMap = lineCounts;

        var blockType = GetBlockType();
        var charTheme = GetCharButtonStyle(blockType);
        var boxTheme = GetAnswerBoxStyle(blockType);

        charTheme.currSegment = GetCharBtnStyleSegment(blockType, realMapSize, arrMaxer.refAxis);
        boxTheme.currSegment = GetAnsBoxStyleSegment(blockType, realMapSize, arrMaxer.refAxis);

        // When cells should match box size, the answer box font is forced to the cell font so
        // letters do not change size in flight.
        if (m_IntoAnsboxParam.fitAnsboxSize)
        {
            boxTheme.currSegment.fontSize = charTheme.currSegment.fontSize;
        }        
    }

    private void CreateMap()
    {
        map = new char[mapSize, mapSize];
        charItemMap = new CharItem[mapSize, mapSize];
        for (int x = 0; x < mapSize; x++)
        {
            for (int y = 0; y < mapSize; y++)
            {
                // The queue is read row-major: cell (x, y) is queue[x * mapSize + y].
                map[x, y] = _levelInfo.queue[x * mapSize + y];
                charItemMap[x, y] = new CharItem(x, y, map[x, y]);
            }
        }
        
        activedAnswerItems.Clear();
        answerItems.Clear();

        var words = _levelInfo.wordsOrig;
        for (int i = 0; i < words.Length; i++)
        {
            activedAnswerItems.Add(new List<AnswerCharItem>());
            answerItems.Add(new List<AnswerCharItem>());

            var actives = new List<int>(_levelInfo.charIndicesInOrig[i]);
            var index = -1;
            for (int j = 0; j < words[i].Length; j++)
            {
                AnswerCharItem item = new AnswerCharItem();
                item.value = _levelInfo.wordsOrig[i][j];

                // Only letters at listed positions become active; the rest appear as fixed
                // characters in the answer line. index counts active letters, so the first
                // hinted[i] active letters start out hinted.
                if (actives.IndexOf(j) > -1)
                {
                    activedAnswerItems[i].Add(item);
                    index++;
                    if (index < _levelRecord.hinted[i])
                    {
                        item.hinted = true;
                    }
                }
                
                answerItems[i].Add(item);
            }
        }
    }

    private void ResetMap()
    {
        for (int i = 0; i < map.GetLength(0); i++)
        {
            for (int j = 0; j < map.GetLength(1); j++)
            {
                // Restores the original queue into the existing map and items; the row stride is
                // the first dimension, which equals mapSize for these square maps.
                map[i, j] = _levelInfo.queue[i * map.GetLength(0) + j];
                charItemMap[i, j].value = map[i, j];
            }
        }

        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            for (int j = 0; j < activedAnswerItems[i].Count; j++)
            {
                activedAnswerItems[i][j].revealed = false;

                // Outside the solution demo, hints are rebuilt exactly from the record. During it,
                // hints are only added, so hints already given stay.
                if (!solving)
                {
                    if (j < levelRecord.hinted[i])
                    {
                        activedAnswerItems[i][j].hinted = true;
                    }
                    else
                    {
                        activedAnswerItems[i][j].hinted = false;
                    }
                }
                else
                {
                    if (j < levelRecord.hinted[i])
                    {
                        activedAnswerItems[i][j].hinted = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets the per-attempt state; errorClickCount, the rest of the tracker and the demo flags
    /// are left as they are.
    /// </summary>
    private void InitVars()
    {
        isSwiping = false;
        canSwipeChar = true;
        _isStuck = false;
        _ansLayoutCompleted = false;
        _levelTracker.trySwipeCount = 0;
        pressedButtons.Clear();
    }

    public void InitCharBlocks() {
        GenerateCharButtons();
    }

    /// <summary>
    /// Rebuilds every answer line from scratch and then applies hint and darken states. The layout
    /// groups are frozen at the end of the frame, and _ansLayoutCompleted then allows
    /// RebuildAnswerLayout.
    /// </summary>
    public void InitAnswer()
    {
        if (answerLines != null)
        {
            DestroyAnswerLine();
        }

        answerBoxes.Clear();
        answerLines.Clear();
        answerBoxesType = GetBlockType();

        GenerateAnswerBoxes();
        SetAnswerBoxesState();
        StartCoroutine(CloseAnswerLayoutConstraint());
        _ansLayoutCompleted = true;
    }

    public void StopAnimations()
    {
        StopSimulatePlay();
        StopSolving();
    }

    /// <summary>
    /// Stops every coroutine before the demos are torn down, then drops the level so mapSize reads
    /// 0.
    /// </summary>
    public void UninitLevel()
    {
        currSlnStepIndex = -1;
        currSln = null;
        StopAllCoroutines();
        StopAnimations();
        _levelInfo = null;
    }
    
    /// <summary>
    /// Order matters. The previous size is captured before _levelInfo changes, and the record,
    /// fresh if none is given, must exist before CreateMap reads its hints. The map must exist
    /// before realMapSize is computed, and both feed InitViewParams.
    /// </summary>
    public void InitLevel(LevelInfo levelInfo, LevelRecord levelRecord = null)
    {
        lastMapSize = mapSize;

        _levelInfo = levelInfo;
        // A new record has one zero hint count and one false revealed flag per word.
        _levelRecord = levelRecord ?? new LevelRecord { hinted = new int[levelInfo.words.Length], revealed = new bool[levelInfo.words.Length] };
        _levelTracker = new LevelTracker();

        InitVars();
        CreateMap();

        // 计算mapsize的实际行列数
        CalcRealMapSize(map, out realMapSize, out mapOffset);
        
        // -- 计算char button arrayLayout 的布局系数  
        // -- 为字母块阵列和答案框布局参数一些计算确定其方便外部调用的数据
        InitViewParams();

        // 清除pressed string
        _pressedString = string.Empty;
        DisplayPressedText(false);
    }

    /// <summary>
    /// Restarts the current level's data and answer boxes without touching the buttons; it does
    /// nothing when no level is loaded.
    /// </summary>
    private void ResetNoInitCharBlocks()
    {
        if (_levelInfo == null)
        {
            return;
        }
        StopAllCoroutines();

        InitVars();
        ResetMap();
        
        // 清除pressed string
        _pressedString = string.Empty;
        DisplayPressedText(false);

        ResetAnswerBoxes();
        SetAnswerBoxesState();
    }
    
    /// <summary>
    /// Pauses the demos, restores the level data, rebinds the buttons, then plays the entry
    /// animation after 5 frames. The solution demo restarts from its first step, and the gesture
    /// demo resumes with the first unrevealed word.
    /// </summary>
    public void Reset(Action callback = null) {
        if (_levelInfo == null)
        {
            return;
        }
        
        if (_simulatePlaying)
        {
            PauseSimulateAnim();
        }

        if (_solving)
        {
            PauseSlnAnim(true);
        }

        ResetNoInitCharBlocks();
        InitCharBlocks();

        PlayCharEnterAnim(() =>
        {
                if (_solving)
                {
                    StartSlnAnim();
                }
                if (_simulatePlaying)
                {
                    ResumeSimulateAnim();
                }

                // 调用回调函数的 
                if (callback != null)
                {
                    callback();
                }

        }, 5);
    }

    /// <summary>
    /// 当所按下的字母块播放音效
    /// </summary>
    /// <param name="index">字母块的序号</param>
    private void AudioOnCharButtonClick(int index)
    {
        if(charPressedSoundAction != null)
        {
            charPressedSoundAction(index);
        }
    }

    /// <summary>
    /// 当正确显示一个词播放音效
    /// </summary>
    /// <param name="index">为第几个显示答案,为从0开始</param>
    /// <param name="isLast">是否为最后一个答案</param>
    private void AudioOnRightAnswer(int index, bool isLast = false)
    {
        if(wordRightSoundAction != null)
        {
            wordRightSoundAction(index, isLast);
        }
    }
#endregion

    #region Solving
    public bool solving
    {
        get { return _solving; }
    }

    
    // 每次进出游戏关卡时需要将 模拟演示/通关演示 状态都关闭, 虽然 play solved的时候 可以继续响应
    private bool _solving = false;
    /// <summary>
    /// Checks whether a cell belongs to the current solution step; it needs currSln and a valid
    /// currSlnStepIndex.
    /// </summary>
    private bool IsSolvingCharButton(int x, int y) {
        var charBtnIndices = currSln[currSlnStepIndex];
        for (int i = 0; i < charBtnIndices.Count; i++ )
        {
            if (charBtnIndices[i].x == x && charBtnIndices[i].y == y)
            {
                return true;
            }
        }

        return false;
    }

    private Coroutine slnAnimCoroutine;
    /// <summary>
    /// One list of cells per step. Steps are addressed by word index, since ResumeSlnAnim sets the
    /// step to the first unrevealed word's index.
    /// </summary>
    private List<List<CharVector2>> currSln; // 当前步骤的解
    private List<CharButton> currSlnCharButtons = new List<CharButton>(); // 当前解中涉及到的字母块

    private int currSlnStepIndex = -1;//当前步的索引
    /// <summary>
    /// One pass of the solution demo for the current step. It enables only that step's buttons,
    /// walks the guide hand across them, marks each as pressed, holds, hides the hand, returns them
    /// to Normal, then starts itself again. When resuming (newStep false), it first waits 1 s and
    /// clears the step's button states.
    /// </summary>
    private IEnumerator FinishSlnStepAnim(bool newStep = true) {
        if (!newStep)
        {
            yield return new WaitForSeconds(1);
            foreach (var btn in currSlnCharButtons)
            {
                btn.SetCurrState(CharButton.State.Normal, true);
            }
            // Waits for the press transition of the first step button, plus 0.1 s, before the demo
            // continues.
            yield return new WaitForSeconds(0.1f + currSlnCharButtons[0].transition.pressTime);
        }

        float interval = 0.5f;
        // 应该判断解法是否合法的。
        var charList = currSln[currSlnStepIndex];

        currSlnCharButtons.Clear();
		for(int i = 0; i < charList.Count; i++)
		{
		    var charBtn = FindCharBtn(charList[i].x, charList[i].y);
            charBtn.interactable = true;
            currSlnCharButtons.Add(charBtn);
		}

        foreach(var btn in charButtons)
        {
            if(currSlnCharButtons.IndexOf(btn) > -1)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }

        for (int i = 0; i < currSlnCharButtons.Count; i++)
        {
            var charBtn = currSlnCharButtons[i];
            if(i == 0)
            {
                guideHand.gameObject.SetActive(true);
                guideHand.transform.localPosition = charBtn.transform.localPosition;
                GuideHandIn(new Vector2(2, 2), 0.5f);
            }
            else
            {
                GuideHandMoveTo(charBtn.transform.localPosition, interval);
            }

                yield return new WaitForSeconds(interval);

                    charBtn.SetCurrState(CharButton.State.PressedAndSolving, true);
                }
		
        // For n letters, a pass lasts about n × 0.5 + 3.6 s plus two press transitions before it
        // starts again.
        yield return new WaitForSeconds(interval + currSlnCharButtons[0].transition.pressTime);

        foreach (var btn in currSlnCharButtons)
        {
            btn.SetCurrState(CharButton.State.NormalAndSolving, true);
        }

        GuideHandOut(new Vector2(2, 2), 0.3f);
        yield return new WaitForSeconds(0.5f);
        guideHand.gameObject.SetActive(false);

        yield return new WaitForSeconds(2f);
        foreach (var btn in currSlnCharButtons)
        {
            btn.SetCurrState(CharButton.State.Normal, true);
        }
        yield return new WaitForSeconds(0.1f + currSlnCharButtons[0].transition.pressTime);
        slnAnimCoroutine = StartCoroutine(FinishSlnStepAnim());
    }

    /// <summary>
    /// 如果不是新的步骤，holdSolving = false 则会结束 解题动画 
    /// </summary>
    /// <param name="holdSolving"></param>
    private void PauseSlnAnim(bool holdSolving = true)
    {
        // Stops the demo coroutine and the hand. holdSolving is set to false before the loop, so
        // each step button goes back to Normal whatever the argument.
        if (slnAnimCoroutine != null)
        {
            StopCoroutine(slnAnimCoroutine);
            slnAnimCoroutine = null;
            StopGuideHandAnim();

			holdSolving = false;
            foreach (var btn in currSlnCharButtons)
            {
                if (holdSolving)
                {
                    if (btn.currState == CharButton.State.PressedAndSolving)
                    {
                        btn.SetCurrState(CharButton.State.NormalAndSolving, true);
                    }

                    btn.SetCurrState(CharButton.State.Normal);
                }
                else
                {
                    btn.SetCurrState(CharButton.State.Normal);
                }
            }
        }
    }

    /// <summary>
    /// Restarts the solution demo only while solving and while no gesture demo runs; the step
    /// becomes the first unrevealed word, so an unrevealed word must exist.
    /// </summary>
    private void ResumeSlnAnim(bool newStep = false)
    {
        if (simulateCoroutine == null && _solving)
        {
			List<int> unrevealIndices;
			GetUnrevealedAnswerIndices(out unrevealIndices);
            currSlnStepIndex = unrevealIndices[0];
            slnAnimCoroutine = StartCoroutine(FinishSlnStepAnim(newStep));
        }
    }

    private void StartSlnAnim()
    {
        currSlnStepIndex = 0;
        currSlnCharButtons.Clear();
        slnAnimCoroutine = StartCoroutine(FinishSlnStepAnim());
    }
    /// <summary>
    /// 通关演示
    /// </summary>
	public void SolveLevel()
	{
        // Records that the solution was used. It restores the original board, computes a solution
        // against that fresh map, rebinds the buttons, and starts step 0 after the entry
        // animation.
        if (!_levelRecord.isHintSolved)
        {
            SaveRecordInfo(LevelRecordItem.HintSolved, true);
        }

        _solving = true;
		
		// reset
        ResetNoInitCharBlocks();
		
		// solve
        currSln = new List<List<CharVector2>>();
		LevelFactory.GetSimpleLevelSolutionEntrance(ref currSln, levelInfo.words, map, mapSize, arrayType);
        
		// switch to animation mode (draw animation)
		InitCharBlocks();
        PlayCharEnterAnim(StartSlnAnim, 5);
	}

    /// <summary>
    /// 立即结束演示
    /// </summary>
    public void SolveLevelNow()
    {
        // Empties every cell and reveals every active letter box at once without animation, then
        // saves the solved state.
        for (int i = 0; i < charButtons.Count; i++)
        {
            charButtons[i].data.value = LevelInfo.NULL_CHAR;
            charButtons[i].UpdateCharDisplay();
        }
        for (int i = 0; i < activedAnswerItems.Count; i++)
        {
            for (int j = 0; j < activedAnswerItems[i].Count; j++)
            {
                activedAnswerItems[i][j].revealed = true;
                FindAnswerBox(activedAnswerItems[i][j]).SetCurrState(AnswerBox.State.Revealed, false);
            }
        }
        if (!_levelRecord.isSolved)
        {
            SaveRecordInfo(LevelRecordItem.Revealed);
        }
    }

    /// <summary>
    /// 当正在显示解答时，如果已经显示完毕则复位，如果未显示完毕则直接全部显示
    /// </summary>
	public void StopSolving()
	{
        // cancel animation mode
        _solving = false;

        currSlnCharButtons.Clear();
        currSln = null;
        currSlnStepIndex = -1;

        PauseSlnAnim(false);
        DestroyGuideHand();
    }

    public enum LevelRecordItem { Hinted, Revealed, HintSolved }

    public bool IsHintSolved()
    {
        return _levelRecord.isHintSolved;
    }
    #endregion

    #region 模拟游戏
    private RectTransform _guideHand;

    [SerializeField]
    private float[] m_GuideHandSize;

    /// <summary>
    /// Created on first use under the animation layer, invisible until faded in. Its base scale is
    /// m_GuideHandSize[mapSize - 1], so the array needs at least as many entries as the largest map
    /// size.
    /// </summary>
    private RectTransform guideHand
    {
        get
        {
            if (_guideHand == null)
            {
                var guideHandObj = Instantiate(m_GuideHandPrefab);
                guideHandObj.name = "GuideHand";
                var comp = guideHandObj.AddComponent<CanvasGroup>();
                comp.alpha = 0f;

                _guideHand = guideHandObj.GetComponent<RectTransform>();
                _guideHand.SetParent(m_AnimLayer);
                _guideHand.localScale = Vector3.one * m_GuideHandSize[_levelInfo.mapSize - 1];
            }
            return _guideHand;
        }
    }

    private void DestroyGuideHand()
    {
        if (_guideHand != null)
        {
            iTween.Stop(_guideHand.gameObject, true);
            _guideHand.gameObject.SetActive(false);
            GameObject.DestroyObject(_guideHand.gameObject);
            _guideHand = null;
        }
    }

    /// <summary>
    /// Reading guideHand here creates the hand if none exists, so stopping with no demo running
    /// still leaves a hidden hand object.
    /// </summary>
    private void StopGuideHandAnim()
    {
        iTween.Stop(guideHand.gameObject, true);
        guideHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// The hand starts at fromScale times its base size and transparent, then shrinks to base size
    /// while fading in over the same time.
    /// </summary>
    private void GuideHandIn(Vector2 fromScale, float time = 0.5f)
    {
        guideHand.transform.localScale = fromScale * m_GuideHandSize[_levelInfo.mapSize - 1];
        guideHand.GetComponent<CanvasGroup>().alpha = 0;
        iTween.ScaleTo(guideHand.gameObject, iTween.Hash(
            "x", 1 * m_GuideHandSize[_levelInfo.mapSize - 1],
            "y", 1 * m_GuideHandSize[_levelInfo.mapSize - 1],
            "time", time,
            "easetype", iTween.EaseType.easeInCubic
        ));
        iTween.UGUIFadeTo(guideHand.gameObject, iTween.Hash(
            "alpha", 1,
            "time", time,
            "easetype", iTween.EaseType.easeInCubic
        ));
    }

    private void GuideHandOut(Vector2 toScale, float time = 0.3f)
    {
        iTween.ScaleTo(guideHand.gameObject, iTween.Hash(
            "x", toScale.x * m_GuideHandSize[_levelInfo.mapSize - 1],
            "y", toScale.y * m_GuideHandSize[_levelInfo.mapSize - 1],
            "time", time,
            "easetype", iTween.EaseType.easeInCubic
        ));
        iTween.UGUIFadeTo(guideHand.gameObject, iTween.Hash(
            "alpha", 0,
            "time", time
        ));
    }

    private void GuideHandMoveTo(Vector2 toPos, float time = 0.5f)
    {
		iTween.MoveTo(guideHand.gameObject, iTween.Hash(
			"x", toPos.x,
			"y", toPos.y,
			"time", time,
			"islocal", true,
			"easetype", iTween.EaseType.easeInCubic
		));
    }

    /// <summary>
    /// The gesture demo for one word: shows the hand on the first cell, presses each cell as the
    /// hand reaches it, releases all, hides the hand, and restarts after 1 s while _simulatePlaying
    /// is still set.
    /// </summary>
    private IEnumerator FinishGestureAnim(List<CharVector2> charList) {
        var charBtn = FindCharBtn(charList[0].x, charList[0].y);

        guideHand.gameObject.SetActive(true);
        guideHand.transform.localPosition = charBtn.transform.localPosition;
        GuideHandIn(new Vector2(2f, 2f));

        yield return new WaitForSeconds(0.5f);

        charBtn.SetCurrState(CharButton.State.Pressed);

        for (int i = 1; i < charList.Count; i++)
        {
            charBtn = FindCharBtn(charList[i].x, charList[i].y);
            GuideHandMoveTo(charBtn.transform.localPosition);
            yield return new WaitForSeconds(0.5f);
            charBtn.SetCurrState(CharButton.State.Pressed); 
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < charList.Count; i++)
        {
            charBtn = FindCharBtn(charList[i].x, charList[i].y);
            charBtn.SetCurrState(CharButton.State.Normal);
        }
        GuideHandOut(new Vector2(2f, 2f));
        yield return new WaitForSeconds(0.5f);
        guideHand.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);

        if (_simulatePlaying)
        {
            simulateCoroutine = StartCoroutine(FinishGestureAnim(charList));
        }
        }

    /// <summary>
    /// Every button, not just the demo's, goes back to Normal, so the user's next swipe starts on a
    /// clean board.
    /// </summary>
    private void PauseSimulateAnim()
    {
        if (simulateCoroutine != null)
        {
            StopCoroutine(simulateCoroutine);
            simulateCoroutine = null;
            StopGuideHandAnim();
            for (int i = 0; i < charButtons.Count; i++)
            {
                charButtons[i].SetCurrState(CharButton.State.Normal);
            }
        }
    }

    private void ResumeSimulateAnim()
    {
        // Only one gesture coroutine runs at a time; the demo shows the first unrevealed word's
        // path from currSln.
        if (simulateCoroutine == null && _simulatePlaying && !IsSolved())
        {
            List<int> unrevealedIndices;
            GetUnrevealedAnswerIndices(out unrevealedIndices);
            var index = unrevealedIndices[0];
            simulateCoroutine = StartCoroutine(FinishGestureAnim(currSln[index]));
        }
    }
    private Coroutine simulateCoroutine;
    private bool _simulatePlaying = false;

    /// <summary>
    /// 通关动画演示
    /// </summary>
    public void StartSimulatePlay()
    {
        // Computes a solution for the map as it is now, including earlier collapses, and
        // demonstrates the first unrevealed word.
        if (_levelInfo == null || IsSolved())
        {
            return;
        }
        
        _simulatePlaying = true;
		
        // 绘制手势演示
        currSln = new List<List<CharVector2>>();
        
        LevelFactory.GetSimpleLevelSolutionEntrance(ref currSln, levelInfo.words, map, mapSize, arrayType);
        List<int> unlitWordsIndex;
        GetUnrevealedAnswerIndices(out unlitWordsIndex);
        var index = unlitWordsIndex[0];
        simulateCoroutine = StartCoroutine(FinishGestureAnim(currSln[index]));
    }

    /// <summary>
    /// 停止演示
    /// </summary>
    private void StopSimulatePlay()
    {
        // Clears currSln as well, so the solution demo cannot run on after the gesture demo stops.
        _simulatePlaying = false;

        currSln = null;
        PauseSimulateAnim();
        DestroyGuideHand();
    }

    #endregion

    //-- inspector define

    #region inspector


    [Serializable]
    public class ArrayLayoutSegment : IParamSegment
    {
        /// <summary>
        /// Map size in "rows-cols" form, such as "4-4", read by ParseMapSize.
        /// </summary>
        [SerializeField]
        private string m_MapSize;

        public string mapSize { get { return m_MapSize; } }
        /// <summary>
        /// the p.x is the space betwen items horizontally
        /// p.y is the space between items veritcally
        /// </summary>
        public Vector2 spacing;
    }
    [Serializable]
    public class ArrayLayout : INamedParam
    {
        [SerializeField]
        private string m_Name = "square";
        public string name { get { return m_Name; } }

        public RectOffset padding;

        /// <summary>
        /// 完整阵列图形的最大上下左右边框
        /// </summary>
        public Vector2 bounds = new Vector2(850, 850);

        /// <summary>
        /// 图形阵列实际的宽高比
        /// </summary>
        [NonSerialized]
        public float aspectRatio = 0;
        /// <summary>
        /// 计算完布局之后得到的单个元素的尺寸
        /// </summary>
        [NonSerialized]
        public Vector2 cellSize = new Vector2();

        public ArrayLayoutSegment[] segments = new ArrayLayoutSegment[] { };

        /// <summary>
        /// 1为横向排列，2纵向排列
        /// </summary>
        public int refAxis
        {
            // 1 when the board is relatively wider than the padded bounds, 2 otherwise. With 850 ×
            // 850 bounds and no padding the bound ratio is 1, so an aspect of 1.25 gives 1 and 0.8
            // gives 2.
            get
            {
                if (aspectRatio > (bounds.x - padding.left - padding.right) / (bounds.y - padding.top - padding.bottom))
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }
    }

    [Serializable]
    public class AnsLayoutSegment : IParamSegment
    {
        [SerializeField]
        private string m_MapSize;
        public string mapSize { get { return m_MapSize; } }
        // AnswerBox
        // 外框整体
        // 所有ansbox 展示在3行内， 那a框的尺寸可以更大。
        /// <summary>
        /// AnswerBox 的外框尺寸
        /// </summary>
        public Vector2 boxSize = new Vector2(100, 100);

        /// <summary>
        /// 间距
        /// </summary>
        public Vector2 spacing = new Vector2(6, 10);
    }

    [Serializable]
    public class AnswerLayout : INamedParam
    {
        [SerializeField]
        private string m_Name = "square";
        public string name { get { return m_Name; } }

        /// <summary>
        /// ansbox的区域最大边框
        /// </summary>
        public Vector2 bounds = new Vector2(1080, 600);

        /// <summary>
        /// 空格的尺寸。将空格也视作ansbox一样。
        /// </summary>
        public Vector2 spaceCharSize = new Vector2(1, 1);
        
        /// <summary>
        /// 标点的尺寸来看作是一个正常ansbox的尺寸进行调整
        /// </summary>
        public Vector2 punctuationSize = new Vector2(0.5f, 1);

        /// <summary>
        /// 边框内部的边距
        /// </summary>
        public RectOffset padding;

        public AnsLayoutSegment[] segments = new AnsLayoutSegment[] { };

        /// <summary>
        /// 答框行的索引集合(索引对应answerItem)
        /// </summary>
        [NonSerialized]
        public List<List<int>> lineMap;
    }
    
    /// <summary>
    /// 字母块布局类
    /// </summary>
    [Serializable]
    public class CharBtnStyleSegment : IParamSegment
    {
        [SerializeField]
        private string m_MapSize;
        public string mapSize { get { return m_MapSize; } }

        public Sprite sprite;
        public Sprite pressedSprite;
        public Sprite solutionSprite;

        public int fontSize;
    }
    /// <summary>
    /// 字母块样式
    /// </summary>
    [Serializable]
    public class CharButtonStyle : INamedParam
    {
        [SerializeField]
        private string m_Name = "square";
        public string name { get { return m_Name; } }

        public CharBtnStyleSegment[] segments;
        
        /// <summary>
        /// 当前展案框样式
        /// </summary>
        [NonSerialized]
        public CharBtnStyleSegment currSegment;
        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color textColor = Color.black;

        /// <summary>
        /// 按下时文字颜色
        /// </summary>
        public Color pressedTextColor = Color.white;

        public Color textSlnColor = Color.black;
    }

    [Serializable]
    public class AnsBoxStyleSegment : IParamSegment
    {
        [SerializeField]
        private string m_MapSize;
        public string mapSize { get { return m_MapSize; } }

        /// <summary>
        /// 框样式
        /// </summary>
        public Sprite borderSprite;

        /// <summary>
        /// 被提示的样式
        /// </summary>
        public Sprite hintedSprite;

        /// <summary>
        /// 已显示的样式
        /// </summary>
        public Sprite revealedSprite;

        public int fontSize;
    }
    [Serializable]
    public class AnswerBoxStyle : INamedParam
    {
        [SerializeField]
        private string m_Name = "square";
        public string name { get { return m_Name; } }

        /// <summary>
        /// 适应框子的大小，比如 字母块 和 答案框 大小一致。
        /// </summary>
        public bool fitCharButton;

        public AnsBoxStyleSegment[] segments;

        /// <summary>
        /// 当前展案框样式
        /// </summary>
        [NonSerialized]
        public AnsBoxStyleSegment currSegment;
        
        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color textColor = Color.black;

        /// <summary>
        /// 提示按钮时的颜色
        /// </summary>
        public Color hintedTextColor = new Color(1f, 0.74117647f, 0.40784314f, 1);

        /// <summary>
        /// 显示时的颜色
        /// </summary>
        public Color revealedTextColor = Color.white;
        
        /// <summary>
        /// 为空时的颜色
        /// </summary>
        public Color inactiveTextColor = Color.white;

        /// <summary>
        /// 变暗的alpha值
        /// </summary>
        public float darkAlpha = 0.5f;
    }
    
    /// <summary>
    /// 字母块被按下后进入答案框的动效参数
    /// </summary>
    [Serializable]
    public class IntoAnsboxParam
    {
        [Tooltip("字母块进入到答案框时是否适应答案框尺寸")]
        public bool fitAnsboxSize = false;

        [Tooltip("翻开答案是否使用动画")]
        public bool reavealUseAnim = true;
        
        [Tooltip("字母块进入到答案框后的缩放比例")]
        public Vector2 toScale = Vector2.zero;

        [Tooltip("字母块进入到答案框的动画时间")]
        public float time = 0.3f;
        
        [Tooltip("每个字母块进入到答案框的动画间隔")]
        public float interval = 0.06f;

        [Tooltip("字母块进入到答案框的动画曲线")]
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    }
    /// <summary>
    /// 字母块字母下落的动画参数
    /// </summary>
    [Serializable]
    public class CharFallParam
    {
        /// <summary>
        /// 下落动画
        /// </summary>
        [Tooltip("字母下落的动画时间")]
        public float time = 0.4f;

        /// <summary>
        /// 下落动画
        /// </summary>
        [Tooltip("字母下落的动画曲线")]
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    }
    
    [Serializable]
    public class ArrayAnimParam
    {
        /// <summary>
        /// Keyed by cell count. With the defaults, a 4-cell board takes 0.2 s per cell and a
        /// 49-cell board 0.12 s, so larger boards animate faster.
        /// </summary>
        public AnimationCurve timeCurveByCount = AnimationCurve.Linear(4, 0.2f, 49, 0.12f);
        public AnimationCurve intervalCurveByCount = AnimationCurve.Linear(4, 0.03f, 49, 0.001f);
        /// <summary>
        /// Maps a cell's normalised position in the order to a fraction of the count-based
        /// interval.
        /// </summary>
        public AnimationCurve intervalCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    }

	/// <summary>
	/// Concrete subclasses of the generic UnityEvent types, used for the public word and letter
	/// events.
	/// </summary>
	public class WordEvent : UnityEvent<int> { }
	public class LetterRevealedEvent : UnityEvent<int, int> { }

    /// <summary>
    /// Lets the style and layout lookups find an entry by name across the different parameter
    /// classes.
    /// </summary>
    public interface INamedParam
    {
        string name { get; }
    }
    
    /// <summary>
    /// Lets GetParamSegment match any segment type by its "rows-cols" size string.
    /// </summary>
    public interface IParamSegment
    {
        string mapSize { get; }
    }
    #endregion
}
