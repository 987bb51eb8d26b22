/// <summary>
/// The menus MenuRootController shows.
/// </summary>
public enum MenuType
{
    /// <summary>
    /// Each value indexes MenuRootController.menus, so this order must match that array. MAIN is
    /// the menu MenuUIManager shows first.
    /// </summary>
    MAIN,
    START_LOAD,
    OPTION,
    GAME_OPTION,
    STORE,
    USER_CENTER,
    GARAGE,
    MOTOR_VIEW,
    MOTOR_UPDATE,
    PROP,
    WEAPON,
    LEVEL,
    LEVEL_INFO,
    MISSION,
    LOTTERY,
    COMPETITIONLIST,
    COMPETITIONDETAILS,
    COMPETITIONSUMMARY,
    END_COMP,
    MUILTY_PLAYER,
    MATCH_PALYER,
    MUITYPLAY_RANK,
    MUITYPLAY_RECORD,
    PLAY,
    BUTTON_PLAY,
    OVER
}
