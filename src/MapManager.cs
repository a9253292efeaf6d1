/*
 * Fills the map screen's labels from the saved progress and handles its buttons. Reset restores
 * default progress and reloads this scene. Back opens the menu. Play shows a loading indicator and
 * then loads the game scene.
 */
using UnityEngine;
using System.Collections;

public class MapManager : MonoBehaviour
{
	public UILabel txtScore;
	public UILabel txtCoin;
	public UILabel txtWorld;
	public UILabel txtWorldCenter;
	public UILabel txtLife;

	void Start () 
	{
		txtScore.text       = GameSharePref.GetScore().ToString();
		txtCoin.text        = "X " + GameSharePref.GetCoin();
		txtWorld.text       = GameSharePref.GetStage();
		txtLife.text        = "X " + GameSharePref.GetLife();
		txtWorldCenter.text = "World " + GameSharePref.GetStage();
	
		Rooster.AdmobManager.Instance.HideBanner();
		Rooster.AdmobManager.Instance.RequestInterstitial();
	}

	public void OnClickResetGame()
	{
		Rooster.AdmobManager.Instance.ShowInterstitialDirect();
		
		GameSharePref.ResetGame();

		// Reloading MapScene runs Start again, so the labels show the reset values.
		Application.LoadLevel("MapScene");
	}
	
	public void OnClickBack()
	{
		Application.LoadLevel("MenuScene");
	}

	public void OnClickPlay()
	{
		StartCoroutine("Load");
	}

	IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();

		// A zero-second wait still suspends until a later frame, so the indicator starts before
		// the scene load.
		yield return new WaitForSeconds(0f);
		
		Application.LoadLevel("MainGameScene");
	}
}
