/*
 * Works out per-level difficulty for a battle: a speed number and a word count, both falling
 * linearly as the level rises. SetCurrentLevel stores the level and recomputes both cached values,
 * which the getters then return. The constructor runs it for level 1.
 */
using UnityEngine;

public class BattleStats {
        
    private static int STARTING_WORD_COUNT = 6;
    private static int ENDING_WORD_COUNT = 0;

    private static float NUMBER_OF_LEVELS = 10;
    private static float MIN_SPEED = 12;
    private static float MAX_SPEED = 8;    
    /// <summary>
    /// (12 - 8) / 10 = 0.4 per level, so level 5 gives floor(12 - 1.6) = 10.
    /// </summary>
    private static float SPEED_FACTOR = (MIN_SPEED - MAX_SPEED) / NUMBER_OF_LEVELS;
    /// <summary>
    /// 6 / 10 = 0.6 per level; the result is fractional because the divisor is a float.
    /// </summary>
    private static float WORD_COUNT_FACTOR = ((STARTING_WORD_COUNT - ENDING_WORD_COUNT)) / NUMBER_OF_LEVELS;
    private int currentLevel = 1;
    private int wordCount = STARTING_WORD_COUNT;
    private int currentSpeed = (int)MIN_SPEED;

    public BattleStats()
    {
        SetCurrentLevel(currentLevel);
    }

    public int GetSpeed()
    {
        return currentSpeed;
    }

    public int getLeveledWordCount()
    {
        return wordCount;
    }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    public void SetCurrentLevel(int level)
    {                
        currentLevel = level;
        WorkOutLeveledSpeed(currentLevel);
        WorkOutLeveledWordCount(currentLevel);
    }
    
    private void WorkOutLeveledSpeed(int level)
    {                
        int leveledSpeed = Mathf.FloorToInt(MIN_SPEED - SPEED_FACTOR*(level-1));

        // Level 11 lands on 8 exactly. Level 20 gives floor(4.4) = 4, which this check raises back
        // to 8.
        if(leveledSpeed < MAX_SPEED)
        {
            leveledSpeed = (int)MAX_SPEED;
        }

        currentSpeed = leveledSpeed;
    }

    private void WorkOutLeveledWordCount(int level)
    {        
        // Level 5 gives ceil(3.6) = 4 and level 11 gives 0; nothing limits the result from below.
        wordCount = Mathf.CeilToInt(STARTING_WORD_COUNT - WORD_COUNT_FACTOR * (level - 1));
    }    
}
