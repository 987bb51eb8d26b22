/// <summary>
/// The kinds of level a LevelData race can be.
/// </summary>
public enum LevelType
{
    Classic,
    Knockout,
    Fence,
    Guide,
    Competition,
    MultiplayerClassic,
    MultiplayerKnockout
}
