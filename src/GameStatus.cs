/*
 * Plain state holder for one game: public flags for pause, battle end, game over and start, plus
 * score, combo and item-use counters behind get/set pairs that store values without checks.
 */
using UnityEngine;

public class GameStatus {
    public bool isPaused = false;
    public bool isBattleOver = false;
    public bool isGameOver = false;
    public bool gameStarted = false;

    private int itemsUsed = 0;
    private int currentScore = 0;
    /// <summary>
    /// Combo starts at 1 rather than 0.
    /// </summary>
    private int combo = 1;
    
    public int GetCurrentScore()
    {
        return this.currentScore;
    }

    public void SetCurrentScore(int currentScore)
    {
        this.currentScore = currentScore;
    }

    public int GetCombo()
    {
        return this.combo;
    }

    public void SetCombo(int combo)
    {
        this.combo = combo;
    }

    public int GetItemsUsedCount()
    {        
        return this.itemsUsed;
    }

    public void SetItemsUsedCount(int itemsUsed)
    {
        this.itemsUsed = itemsUsed;
    }
}
