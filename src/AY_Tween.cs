/// <summary>
/// The tween engine under the studio's second name; GetComponent&lt;iTween&gt;() finds every tween.
/// </summary>
public class AY_Tween : iTween { }
