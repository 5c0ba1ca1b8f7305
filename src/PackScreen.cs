/*
 * Lists the level packs in one grid and ends with a disabled "Coming soon" item. Each pack is
 * marked locked, in progress or finished by comparing the player's TopLevel with the pack's level
 * range. Clicking a pack fills the grid view inside that pack's item with its levels. Clicking a
 * level records the pack and level, sets normal mode and opens the play screen; openPack carries
 * the pack number from the pack click to the level click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SYVORIX;
using SYVORIX.UIFrame;
using RalbeVex.Public;
using GridItem = SYVORIX.AY_GridView.GridItem;

/// <summary>
/// The level packs; an open pack shows its levels, and an open level is played.
/// </summary>
public class PackScreen : AY_ScreenView
{
    [SerializeField]
    private AY_GridView m_PackGrid;

    private AY_GridView levelGrid;
    private int openPack;

    public override void OnInit()
    {
        base.OnInit();
        rectTransform.TransformFullParent();
        m_PackGrid.onItemClick.AddListener(OnPackClick);
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        LevelMgr levelMgr = GameApp.levelMgr;
        List<GridItem> items = new List<GridItem>();
        for (int p = 1; p <= levelMgr.packCount; p++)
        {
            int first = levelMgr.ConvertToLevel(p, 1);
            int count = levelMgr.packs[p - 1].levelCount;
            int state = ProgressState(first, first + count - 1);
            GridItem item = new GridItem();
            item.caption = levelMgr.GetMainLevelTitle(p);
            item.desc = StateText(state, string.Format(AY_Localization.GetText("PackDesc"), count));
            // Pads to three digits for packs 1 to 99: pack 7 loads 007 and pack 12 loads 012.
            item.icon = Resources.Load<Sprite>("GameSprite/PackIcon/" + (p > 9 ? "0" : "00") + p);
            item.interactable = state != 0;
            // Example: a pack starting at level 11 with 10 levels and TopLevel 14 shows progress
            // 3/10.
            item.args = new Hashtable { { "pack", levelMgr.packs[p - 1] }, { "progressState", state },
                { "progress", (GameApp.player.TopLevel - first) + "/" + count } };
            items.Add(item);
        }
        GridItem last = new GridItem();
        last.caption = "Coming soon";
        last.interactable = false;
        items.Add(last);
        m_PackGrid.SetItems(items);
        Rename(m_PackGrid, "Pack");
        // The grid items were rebuilt, so no pack's level grid is open anymore.
        levelGrid = null;
    }

    // 0 locked, 1 in progress, 2 finished, for the levels first..last.
    private static int ProgressState(int first, int last)
    {
        int top = GameApp.player.TopLevel;
        // Example for levels 11 to 20: TopLevel 21 or more gives 2, 11 to 20 gives 1, and 10 or
        // less gives 0.
        return top > last ? 2 : top < first ? 0 : 1;
    }

    private static string StateText(int state, string inProgress)
    {
        return state == 0 ? AY_Localization.GetText("ItemLocked") : state == 2 ? AY_Localization.GetText("ItemDone") : inProgress;
    }

    // Item views are named Pack1.., Level1.. so that each can be told apart.
    private static void Rename(AY_GridView grid, string prefix)
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).name = prefix + (i + 1);
        }
    }

    private void OnPackClick(GridItem item)
    {
        if (levelGrid != null)
        {
            // Empties the level list of the pack opened before, so only one pack shows levels.
            levelGrid.SetItems(new List<GridItem>());
        }
        openPack = item.itemIndex + 1;
        // itemIndex must match the child order of the pack grid, the same order Rename numbers
        // them in.
        levelGrid = m_PackGrid.transform.GetChild(item.itemIndex).GetChild(0).Find("GridView").GetComponent<AY_GridView>();
        // Removing first keeps a pack opened twice from calling OnLevelClick twice per click.
        levelGrid.onItemClick.RemoveListener(OnLevelClick);
        levelGrid.onItemClick.AddListener(OnLevelClick);

        List<GridItem> levels = new List<GridItem>();
        PackInfo pack = GameApp.levelMgr.packs[openPack - 1];
        for (int s = 1; s <= pack.levelCount; s++)
        {
            int level = GameApp.levelMgr.ConvertToLevel(openPack, s);
            // A single level is finished below TopLevel, open at it, and locked above it.
            int state = ProgressState(level, level);
            GridItem levelItem = new GridItem();
            levelItem.caption = string.Format(AY_Localization.GetText("LevelN"), s);
            levelItem.desc = StateText(state, AY_Localization.GetText("ItemNew"));
            levelItem.interactable = state != 0;
            levelItem.args = new Hashtable { { "level", pack.levels[s - 1] }, { "progressState", state } };
            levels.Add(levelItem);
        }
        levelGrid.SetItems(levels);
        Rename(levelGrid, "Level");
    }

    private void OnLevelClick(GridItem item)
    {
        GameApp.player.SelectedMainLevel = openPack;
        GameApp.player.SelectedSubLevel = item.itemIndex + 1;
        GameApp.Mode = GameMode.Normal;
        viewManager.GotoScreenForward("PlayGroundScreen");
    }

    private void OnBtnBackClick()
    {
        viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
    }

    protected override void OnAndroidBackClick()
    {
        OnBtnBackClick();
    }
}
