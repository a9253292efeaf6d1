/*
 * Keeps player progress in PlayerPrefs under fixed string keys. Score, life and coin calls add the
 * given amount to the stored total, while stage and player status are simply replaced. ResetGame
 * clears the progress keys and seeds starting values.
 */
using UnityEngine;

public class GameSharePref
{
	public static void SaveScore(int score)
	{
		// A missing key reads as 0, so the first call stores just the given amount.
		int tmpScore = PlayerPrefs.GetInt("score");
		tmpScore += score;

		PlayerPrefs.SetInt("score", tmpScore);
	}
	
	public static int GetScore()
	{
		return PlayerPrefs.GetInt("score");
	}

	public static void SaveLife(int life)
	{
		int tmpLife = PlayerPrefs.GetInt("life");
		tmpLife += life;
		// Life is clamped at zero; for example, a stored 1 plus -2 gives -1, which is saved as 0.
		if(tmpLife <= 0)
		{
			tmpLife = 0;
		}//if

		PlayerPrefs.SetInt("life", tmpLife);
	}

	public static int GetLife()
	{
		return PlayerPrefs.GetInt("life");
	}

	public static void SaveCoin(int coin)
	{
		int tmpCoin = PlayerPrefs.GetInt("coin");
		tmpCoin += coin;
		
		PlayerPrefs.SetInt("coin", tmpCoin);
	}
	
	public static int GetCoin()
	{
		return PlayerPrefs.GetInt("coin");
	}

	public static void SaveStage(string stage)
	{
		PlayerPrefs.SetString("stage", stage);
	}

	public static string GetStage()
	{
		return PlayerPrefs.GetString("stage");
	}

	public static void SavePlayerStatus(int status)
	{
		PlayerPrefs.SetInt("player_status", status);
	}

	public static int GetPlayerStatus()
	{
		return PlayerPrefs.GetInt("player_status");
	}

	public static void SetFirst()
	{
		PlayerPrefs.SetInt("first", 1);
	}

	public static bool IsFirst()
	{
		// This is true until SetFirst stores 1, since an absent key reads as 0.
		return PlayerPrefs.GetInt("first") == 0;
	}

	public static void ResetGame()
	{
		PlayerPrefs.DeleteKey("stage");
		PlayerPrefs.DeleteKey("player_status");
		PlayerPrefs.DeleteKey("coin");
		PlayerPrefs.DeleteKey("life");
		PlayerPrefs.DeleteKey("score");

		// The keys are deleted first because SaveLife adds to the stored value; without the
		// delete, 3 would be added to the old life count.
		GameSharePref.SaveLife(3);
		GameSharePref.SavePlayerStatus(1);
		GameSharePref.SaveStage("1-1");
	}
}
