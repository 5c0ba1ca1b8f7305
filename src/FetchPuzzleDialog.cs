/*
 * Lets the player type a puzzle ID, fetch it with AY_Puzzle.FetchPuzzle and, on success, store the
 * parsed level on the player and go to PlayGroundScreen. The input handler reduces typed text to
 * at most 8 uppercase letters and digits and keeps it in lastInput, which is restored when the app
 * resumes. A click defers the fetch by one frame, and currentFetchingID ties each callback to the
 * newest request so older responses are dropped. A failure shows a localized bar chosen by code (0
 * no network, 1 too short or not found, 2 service error) that fades out by itself. A looping
 * coroutine animates dots on the fetching text while a request runs.
 */
using UnityEngine;
using System.Collections;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using UnityEngine.UI;
using SYVORIX.UIFrame;

public class FetchPuzzleDialog : AY_DialogView
{
    public SimpleInput PuzzleIDInput;
    public GameObject FetchFailedBar;
    public Text FetchingText;


    /// <summary>
    /// Handle of the running auto-close routine, kept so a new failure restarts the fade-out
    /// instead of running two at once.
    /// </summary>
    private Coroutine failedBarCoroutine;
    /// <summary>
    /// ID of the newest request; a callback carrying any other ID is ignored.
    /// </summary>
    private string currentFetchingID = string.Empty;
    private bool isFetching;
    /// <summary>
    /// Last sanitised input, written back into the field after the app resumes.
    /// </summary>
    private string lastInput = string.Empty;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        FetchIDInputFieldInit();
        FetchingText.gameObject.SetActive(false);
        FetchFailedBar.SetActive(false);
    }

    public override void OnEnterEnd()
    {
        base.OnEnterEnd();
        PuzzleIDInput.ActivateInputField();
        viewManager.SetDisable(1f);
    }

    protected override void NormalClose()
    {
        PuzzleIDInput.DeactivateInputField(forced: false);
        base.NormalClose();
    }

    /// <summary>
    /// Only acts while no fetch is running: pausing drops focus from the field, and resuming waits
    /// 0.5 s before restoring lastInput and focusing the field again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!isFetching)
        {
            if (pauseStatus)
            {
                PuzzleIDInput.DeactivateInputField(forced: false);
            }
            else
            {
                SetDisable();
                GameUtils.WaitForSecondsDo(0.5f, () =>
                {
                    PuzzleIDInput.text = lastInput;
                    PuzzleIDInput.ActivateInputField();
                });
            }
        }
    }

    void OnBtnFetchPuzzleClick()
    {
        // Repeated clicks for the ID already being fetched are ignored; a different ID starts a
        // new request even while one is pending.
        if (isFetching && PuzzleIDInput.text == currentFetchingID)
        {
            return;
        }

        if (PuzzleIDInput.text.Length == 0)
        {
            return;
        }

        PuzzleIDInput.DeactivateInputField(forced: false);
        // The rest runs one frame after the field has been deactivated.
        GameUtils.WaitForFramesDo(1, () =>
        {
            // Any earlier failure bar is hidden before the new checks run.
            FetchFailedBar.SetActive(false);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                FetchingText.gameObject.SetActive(false);
                OpenFetchFailedBar(0);
                return;
            }

            // IDs shorter than 4 characters, such as "AB1", are rejected here with the same
            // message as a puzzle that does not exist.
            if (PuzzleIDInput.text.Length < 4)
            {
                FetchingText.gameObject.SetActive(false);
                OpenFetchFailedBar(1);
                return;
            }

            // The animation is started by name so ServiceError and NotExistError can stop it with
            // the same string.
            StartCoroutine("FindingTextAnim");
            string puzzleID = PuzzleIDInput.text;
            // The ID is stored on the player before the request returns.
            GameApp.player.fetchedPuzzleID = puzzleID;
            currentFetchingID = puzzleID;
            isFetching = true;
            AY_Puzzle.FetchPuzzle(puzzleID, (int result, string leveljsn) =>
            {
                // prevent operation which eaglier than the last
                if (puzzleID != currentFetchingID)
                {
                    return;
                }

                // Only the newest request clears isFetching, so an older one finishing cannot
                // unlock a pending click.
                isFetching = false;

                //务必判断玩家是否还处在这个界面，因为查找谜题的过程中，可能玩家退出界面了！
                if (viewManager.GetDialog("FetchPuzzleDialog") == this)
                {
                    //get fetched puzzle succeed
                    if (result == 0)
                    {
                        // A new LevelInfo replaces any earlier fetched puzzle; JSON that fails to
                        // parse is handled like a missing puzzle.
                        GameApp.player.fetchedPuzzle = new LevelInfo();
                        if (!GameApp.player.fetchedPuzzle.FromJson(leveljsn))
                        {
                            NotExistError();
                            return;
                        }

                        // Mode is set to Fetched before the dialog closes and the playground
                        // screen opens.
                        GameApp.Mode = GameMode.Fetched;

                        AY_ViewManager.main.CloseCurrDialogByDef();
                        AY_ViewManager.main.GotoScreenForward("PlayGroundScreen");
                        return;
                    }

                    //not exist
                    if (result == 1)
                    {
                        NotExistError();
                        return;
                    }

                    //service error
                    if (result == 2)
                    {
                        // A result other than 0, 1 or 2 changes nothing here.
                        ServiceError();
                    }
                }
            });
        });
    }

    /// <summary>
    /// Stops the dots, hides the fetching text and shows the bar with code 2.
    /// </summary>
    private void ServiceError()
    {
        StopCoroutine("FindingTextAnim");
        FetchingText.gameObject.SetActive(false);
        OpenFetchFailedBar(2);
    }

    /// <summary>
    /// Shared by the not-found result and by level JSON that cannot be parsed; shows the bar with
    /// code 1.
    /// </summary>
    private void NotExistError()
    {
        StopCoroutine("FindingTextAnim");
        FetchingText.gameObject.SetActive(false);
        OpenFetchFailedBar(1);
    }


    /// <summary>
    /// Sets the bar text from the code and restarts the auto-close routine; a code outside 0 to 2
    /// keeps the previous text.
    /// </summary>
    private void OpenFetchFailedBar(int errortype)
    {
        if (errortype == 0)
        {
            FetchFailedBar.GetComponentInChildren<Text>().text = AY_Localization.GetText("NetUnreachable");
        }
        else if (errortype == 1)
        {
            FetchFailedBar.GetComponentInChildren<Text>().text = AY_Localization.GetText("FindPuzzle4");
        }
        else if (errortype == 2)
        {
            FetchFailedBar.GetComponentInChildren<Text>().text = AY_Localization.GetText("FindPuzzle5");
        }

        if (this.failedBarCoroutine != null)
        {
            StopCoroutine(failedBarCoroutine);
        }
        failedBarCoroutine = StartCoroutine(AutoCloseFetchFailedBar());
    }

    /// <summary>
    /// Shows the bar at full alpha and fades it in from 0 over 0.5 s, holds until 5 s have passed,
    /// fades it to 0.01 over 0.5 s and hides it 5.6 s after it appeared.
    /// </summary>
    IEnumerator AutoCloseFetchFailedBar()
    {
        FetchFailedBar.SetActive(true);
        FetchFailedBar.GetComponent<CanvasGroup>().alpha = 1f;
        AY_Tween.UGUIFadeFrom(FetchFailedBar, AY_Tween.Hash("alpha", 0, "time", 0.5f, "easetype", AY_Tween.EaseType.linear));
        yield return new WaitForSeconds(5f);
        AY_Tween.UGUIFadeTo(FetchFailedBar, AY_Tween.Hash("alpha", 0.01f, "time", 0.5f, "easetype", AY_Tween.EaseType.linear));
        yield return new WaitForSeconds(0.6f);
        FetchFailedBar.SetActive(false);

    }

    /// <summary>
    /// Cycles the localized text through one, two and three trailing dots every 0.5 s and loops
    /// until it is stopped by name.
    /// </summary>
    IEnumerator FindingTextAnim()
    {
        FetchingText.gameObject.SetActive(true);
        string baseText = AY_Localization.GetText("FindPuzzle3");
        string[] tail = { ".", "..", "..." };
        int index = 0;
        while (true)
        {
            FetchingText.text = baseText + tail[index];
            index++;
            if (index == tail.Length)
            {
                index = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Replaces the field's change handler with one that keeps only A to Z and 0 to 9 after
    /// uppercasing.
    /// </summary>
    private void FetchIDInputFieldInit()
    {
        PuzzleIDInput.onValueChanged = (input) =>
        {
            string inputIDString = string.Empty;
            // For example "ab-12 c" becomes "AB12C", and "abcd123456" is cut to "ABCD1234" by the
            // 8-character limit below.
            string str = input.ToUpper();
            for (int i = 0; i < str.Length; i++)
            {
                //检查是不是大写a-z数字
                if (((str[i] >= 'A' && str[i] <= 'Z') || (str[i] >= '0' && str[i] <= '9')))
                {
                    inputIDString = inputIDString + str[i].ToString();
                }
            }
            //判断长度
            if (inputIDString.Length > 8)
            {
                inputIDString = inputIDString.Substring(0, 8);
            }
            // The text is written back only when it differs, so a value that is already clean is
            // not assigned again.
            if (inputIDString != PuzzleIDInput.text)
            {
                PuzzleIDInput.text = inputIDString;
            }
            lastInput = inputIDString;

        };
    }
}
