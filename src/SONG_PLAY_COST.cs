/// <summary>
/// Four kinds; None, value 0, is what an unset field holds.
/// </summary>
public enum SONG_PLAY_COST { None, Free, Diamonds, Video }
