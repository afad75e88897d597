/// <summary>
/// Event names that AnalyticHelper logs by their enum name.
/// </summary>
public enum FIRE_EVENT { GAME_CONTINUE, Button_Replay, Button_Menu, Button_Share, Button_Settings, Button_Tips, Button_DailyReward, Button_PlayMySong }
