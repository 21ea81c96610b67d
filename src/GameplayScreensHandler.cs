/*
 * Drives the in-game pause, level-complete, level-fail and reward-card screens, and the buttons
 * that leave them. Start sets the static Instance, which the static LevelDidCompleted,
 * ShowLevelCompleteScreen and LevelDidFailed use to reach the screen objects, so Start must run
 * before they are called. Opening a screen slows Time.timeScale to 0.01, and most screens also
 * show an ad. Leaving sets it back to 1. Level progress is kept in PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameplayScreensHandler : MonoBehaviour
{
	
	[SerializeField]
	public GameObject PauseScreen;
	
	[SerializeField]
	public GameObject GCScreen;
	
	[SerializeField]
	public GameObject GFScreen;
	
	[SerializeField]
	public GameObject RandomCardScreen;
	
	public static GameplayScreensHandler Instance;
	
	
	
	public bool GiveCardOnLevelComplete=false;
	/// <summary>
	/// Screens not assigned in the inspector are looked up by object name, and any that are found
	/// are hidden at start.
	/// </summary>
	void Start ()
	{
		Instance=this;
		if(PauseScreen==null)
		{
			PauseScreen=GameObject.Find("PauseScreen");
		}
		if(GCScreen==null)
		{
			GCScreen=GameObject.Find("GameCompleteScreen");
		}
		
		if(GFScreen==null)
		{
			GFScreen=GameObject.Find("GameFailScreen");
		}
		
		if(GCScreen!=null)
		{
			GCScreen.SetActive(false);
		}
		if(PauseScreen!=null)
		{
			PauseScreen.SetActive(false);
		}
		
		if(GFScreen!=null)
		{
			GFScreen.SetActive(false);
		}
	}
	
	public void PauseButtonPressed()
	{
		Time.timeScale=0.01f;
		if (!PauseScreen.activeSelf)
		{
			PauseScreen.SetActive (true);
			AdInitializer.ShowGamePausedAdd();
		}
	}
	
	public void ResumeButtonPressed()
	{
		Time.timeScale=1;
		if (PauseScreen.activeSelf)
		{
			PauseScreen.SetActive (false);
		}
	}
	
	public static void LevelDidCompleted()
	{
		
			Time.timeScale = 0.01f;
		
		
		if(Instance.GiveCardOnLevelComplete)
		{
			Instance.RandomCardScreen.SetActive(true);
		}
		else
		{
			GameplayScreensHandler.ShowLevelCompleteScreen();	
		}
	}
	
	
	
	public static void ShowLevelCompleteScreen()
	{
		if (!Instance.GCScreen.activeSelf)
		{
			int unlockedCount = PlayerPrefs.GetInt("UnlockedLevelsCount",1);
			int selectedIndex = PlayerPrefs.GetInt ("SelectedLevel", 0);
			int totalCount = PlayerPrefs.GetInt("TotalLevels",10);
			// Unlocks the next level only when the finished level is the newest unlocked one and
			// not the last. For example, selected 2, unlocked 3 and total 10 raises the unlocked
			// count to 4, while replaying level 0 changes nothing.
			if (selectedIndex + 1 == unlockedCount && selectedIndex + 1 < totalCount)
			{
				PlayerPrefs.SetInt ("UnlockedLevelsCount", unlockedCount + 1);
			}
			Instance.GCScreen.SetActive (true);
			AdInitializer.ShowGameCompleteScreenAdd();
		}
	}
	
	public void LevelDidCompletedNonStatic()
	{
		LevelDidCompleted();
	}
	/// <summary>
	/// Hides the reward card screen and then shows the completion screen, just as LevelDidCompleted
	/// does when no card is given.
	/// </summary>
	public void GiftDidGivenNonStatic()
	{
		
		Debug.Log("Gift Did Given Non Static");
		RandomCardScreen.SetActive(false);
		GameplayScreensHandler.ShowLevelCompleteScreen();
	}
	
	public void LevelDidFailedNonStatic()
	{
		LevelDidFailed();
		
	}
	
	public static void LevelDidFailed()
	{
		if(!Instance.GFScreen.activeSelf)
		{
			Instance.GFScreen.SetActive(true);
			Time.timeScale = 0.01f;
			AdInitializer.ShowGameFaillScreenAdd();
		}
	}
	
	public  void RestartButtonPressed()
	{
		Time.timeScale=1;
		
		MASHApplication.LoadLevel("Gameplay");
	}
	
	public void HomeButtonPressed()
	{
		Time.timeScale=1;

		MASHApplication.LoadLevel("LevelSelection");
		AdInitializer.ShowBackToMainMenuScreenAdd();
	}
	
	public void NextLevelButtonPressed()
	{
		int selectedLevel = PlayerPrefs.GetInt ("SelectedLevel", 0);
		
		int totalLevels = PlayerPrefs.GetInt("TotalLevels",10);
		// The last level has index totalLevels-1 and is never stepped past. The gameplay scene is
		// then reloaded either way.
		if(selectedLevel<totalLevels-1)
		{
			PlayerPrefs.SetInt ("SelectedLevel", selectedLevel+1);
		}
		RestartButtonPressed();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
}
