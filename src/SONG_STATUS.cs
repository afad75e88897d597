/// <summary>
/// Four states; song_start, value 0, is an unset field's value.
/// </summary>
public enum SONG_STATUS { song_start, song_result, song_end, song_fail }
