namespace SYVORIX.UIFrame
{
    /// <summary>
    /// How a view enters or leaves: None is instant.
    /// </summary>
    public enum AY_EffectType
    {
        None,
        Default
    }
}
