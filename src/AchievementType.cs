// The number in a name is its goal.
public enum AchievementType { SCORE_100, SCORE_250, SCORE_500, SCORE_1000, STARS_1, STARS_10, STARS_ALL, RETRY_50, RETRY_100, REVIVE_20, REVIVE_50, PERFECT_10 }
