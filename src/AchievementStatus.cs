/// <summary>
/// Saved as its int: LOCK is 0, the unsaved default, and UNLOCK is 1.
/// </summary>
public enum AchievementStatus { LOCK, UNLOCK }
