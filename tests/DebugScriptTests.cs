using Xunit;

// The debug scripts, placed and driven with the player stand-in's commands.
public class DebugScriptTests
{
    [Fact]
    public void ConvertsBase32BothWaysAndTriggerTestTapReachesItsHandlers()
    {
        TestWorld.BootPlayer();
        UnityPlayer.Execute("add TestConvert1032");
        UnityPlayer.Execute("set TestConvert1032.ifshow true");
        UnityPlayer.Execute("set TestConvert1032.base10 1000");
        Assert.Contains("[button] 10To32", UnityPlayer.Execute("gui"));
        // The press output starts with the converted value and a newline, so StartsWith checks
        // only the result.
        Assert.StartsWith("VC\n", UnityPlayer.Execute("press 10To32"));
        UnityPlayer.Execute("set TestConvert1032.base32 VC");
        // Feeding the base-32 result back in must give the starting number.
        Assert.StartsWith("1000\n", UnityPlayer.Execute("press 32To10"));

        UnityPlayer.Execute("add TriggerTest");
        string tapped = UnityPlayer.Execute("tap TriggerTest");
        Assert.Contains("On Click Up...", tapped);
        Assert.Contains("click...", tapped);
    }
}
