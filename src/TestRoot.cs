/*
 * On Awake, initializes AY_RalbeVex, sets up view caching before Init(), then opens ScreenSimple
 * with no transition effect.
 */
using RalbeVex.Public;
using SYVORIX.UIFrame;


public class TestRoot : AY_ViewManager
{
    private AY_ViewManager viewMgr;

    void Awake()
    {
        AY_RalbeVex.Init();
        
        immediatelyDestroy=false;
        explicitCacheScreens = "ScreenSimple,ScreenSimple2,ScreenAudioTest";
        
        Init();
        GotoScreen("ScreenSimple", AY_EffectType.None, null);
        
    }
}
