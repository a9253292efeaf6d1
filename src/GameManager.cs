/*
 * Scene singleton passing score and coin updates straight to GameSharePref, with an IsWin flag
 * that other code sets.
 */
using UnityEngine;
using Rooster;

public class GameManager : Singleton<GameManager>
{
    public bool IsWin;

    public void UpdateScore(int score, Transform at)
    {
        GameSharePref.SaveScore(score);
    }

    public void UpdateCoin(int coin)
    {
        GameSharePref.SaveCoin(coin);
    }
}
