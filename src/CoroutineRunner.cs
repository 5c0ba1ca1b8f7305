using DevelopEngine;

/// <summary>
/// The object that runs GameUtils' waits.
/// </summary>
public class CoroutineRunner : MonoSingleton<CoroutineRunner>
{
}
