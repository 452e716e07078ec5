using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The methods that the Canvas animator's clips call when their flag turns true. Each clears the
/// flags that started it, so the next request plays the clip again. MainMenu and GamePanel are held
/// here because GameObject.Find cannot reach them once they are hidden.
/// </summary>
public class AnimationEvents : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject gamePanel;

	public int levelCompletedWithStars;
	public bool levelIsCompleted;

	/// <summary>
	/// "Load Level": builds GameManager.levelToLoad and starts its countdown.
	/// </summary>
	public void LoadLevel(){
		GetComponent<Animator>().SetBool("Load Level", false);
		gamePanel.SetActive(true);
		GameObject.Find("GameManager").GetComponent<GameManager>().LoadingFinal();
		GameObject.Find("GameManager").GetComponent<Perks>().RenewPerkParams();
		GameObject.Find("GameManager").GetComponent<Timer>().StartTimer();
	}

	/// <summary>
	/// "ResetLevel": the current level again.
	/// </summary>
	public void ResetLevel(){
		ClearFlags("ResetLevel", "TimeIsUp");
		GameObject.Find("GameManager").GetComponent<GameManager>().levelToLoad = GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel;
		LoadLevel();
	}

	/// <summary>
	/// "LoadNextLevel": the level after the current one.
	/// </summary>
	public void LoadNextLevel(){
		ClearFlags("LoadNextLevel");
		GameObject.Find("SceneCompletePanel").GetComponent<Animator>().SetBool("CompleteToFade", false);
		GameObject.Find("GameManager").GetComponent<GameManager>().levelToLoad = GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel + 1;
		LoadLevel();
	}

	/// <summary>
	/// "SelectToMain", "CompleteHitToMain" and "ShowMainMenu": stops the countdown and shows the
	/// main menu.
	/// </summary>
	public void ShowMainMenu(){
		ClearFlags("SelectToMain", "CompleteHitToMain", "ShowMainMenu", "TimeIsUp");
		GameObject.Find("GameManager").GetComponent<Timer>().StopTimer();
		mainMenu.SetActive(true);
	}

	/// <summary>
	/// "GiveAMinute": a minute more on the countdown.
	/// </summary>
	public void GiveAMinute(){
		GetComponent<Animator>().SetBool("GiveAMinute", false);
		GameObject.Find("GameManager").GetComponent<Timer>().SetTimer(60f);
		GameObject.Find("GameManager").GetComponent<Timer>().StartTimer();
	}

	/// <summary>
	/// "LevelCompleted": records the stars that GameManager gave the level.
	/// </summary>
	public void LevelCompleted(){
		levelIsCompleted = true;
		levelCompletedWithStars = GameObject.Find("GameManager").GetComponent<GameManager>().stars;
	}

	/// <summary>
	/// "ShowStore": the currency and the boosts' levels on the store's labels.
	/// </summary>
	public void ShowStore(){
		GameObject.Find("cubeCurrencyStore").GetComponent<Text>().text = GameObject.Find("Persistence").GetComponent<Persistence>().cubeCurrency.ToString();
		GameObject.Find("GameManager").GetComponent<Perks>().TextUpdateStore();
	}

	/// <summary>
	/// Clears the given Canvas flags and the LevelCompleted flag of the Canvas and SceneCompletePanel.
	/// </summary>
	void ClearFlags(params string[] flags){
		foreach (string flag in flags)
			GetComponent<Animator>().SetBool(flag, false);
		GetComponent<Animator>().SetBool("LevelCompleted", false);
		GameObject.Find("SceneCompletePanel").GetComponent<Animator>().SetBool("LevelCompleted", false);
	}
}
