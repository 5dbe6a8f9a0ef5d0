/*
 * Routes Unity UI button clicks to scene loads, store links, quality changes and game-state calls,
 * chosen by the button type set on each instance in the Inspector. Every click first plays the
 * button sound and then dispatches on the type. Several types have empty cases, so they only
 * produce that sound. Level-select buttons call LevelButton with a number instead, and Start
 * enables or disables them once from the saved lock state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MadLevelManager;
using UnityEngine.UI;

public class UIButtonHandler : MonoBehaviour {

	public ButtonType _buttonType;

	/// <summary>
	/// Unity stores the selected value as its integer, so inserting or reordering members changes
	/// what existing buttons do.
	/// </summary>
	public enum ButtonType
	{
		mm_Play=0, 
		mm_RateUs,
		mm_MoreGames,
		mm_Sound,
		mm_Settings,
		mm_LowGraphics,
		mm_MediumGraphics,
		mm_HighGraphics,
		mm_ButtonControl, 
		mm_SteeringControl,
		mm_AccelControl,

		ls_level,
		
		gp_Restart,
		gp_MainMenu,
		gp_Pause,
		gp_NextLevel,

		debug_GameOver,
		debug_GameWin,
	}

	public void OnClick_Button()
	{
		// This is played before the switch, so even types with no action give audible feedback.
		Managers.Instance.GetSoundManager.PlayClip(SoundManager.ClipType.Button);

		switch (_buttonType) {
			case ButtonType.mm_Play:
				MadLevel.LoadNext();
				break;

			case ButtonType.mm_RateUs:
				Debug.Log("market://details?id=" + Application.identifier);
				Application.OpenURL("market://details?id=" + Application.identifier);
				break;
			case ButtonType.mm_MoreGames:
				Debug.Log("market://search?q=example+studio+games");
				Application.OpenURL("market://search?q=example+studio+games");
				break;
			case ButtonType.mm_Sound:
				break;
			case ButtonType.mm_Settings:
				MMViewManager.Instance.ShowSettingPanel();
				break;

			case ButtonType.gp_Restart:
				MadLevel.LoadLevelByName(MadLevel.currentLevelName);
				break;
			case ButtonType.gp_MainMenu:
				MadLevel.LoadLevelByName("MainMenu");
				break;
			case ButtonType.gp_NextLevel:
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
				break;
			case ButtonType.gp_Pause:
				GamePlayManager.Instance.PauseGame();
				GameViewManager.Instance.PauseGame();
				break;

			case ButtonType.mm_LowGraphics:
				// The index selects an entry in the project's quality list by position, with 0
				// being the first.
				QualitySettings.SetQualityLevel(0);
				break;
			case ButtonType.mm_MediumGraphics:
				QualitySettings.SetQualityLevel(1);
				break;
			case ButtonType.mm_HighGraphics:
				QualitySettings.SetQualityLevel(2);
				break;
			case ButtonType.mm_ButtonControl:
				break;
			case ButtonType.mm_SteeringControl:
				break;
			case ButtonType.mm_AccelControl:
				break;
			case ButtonType.debug_GameWin:
				GameViewManager.Instance.GameWin();
				GamePlayManager.Instance.GameWin();
				break;
			case ButtonType.debug_GameOver:
				GameViewManager.Instance.GameOver();
				break;
				
		}
	}

	/// <summary>
	/// The scene name is built from the number, so 3 gives "Level3".
	/// </summary>
	public void LevelButton(int levelNumber){
		MadLevel.LoadLevelByName("Level" + levelNumber);
    }
	
	// Use this for initialization
	void Start () {
		// The lock check uses the GameObject's name as the level name, so level buttons must be
		// named after their levels.
		if (_buttonType == ButtonType.ls_level && MadLevelProfile.IsLocked(this.gameObject.name)) {
			this.gameObject.GetComponent<Button>().interactable = false;
		}
		else{
			this.gameObject.GetComponent<Button>().interactable = true;
		}
	}
	
}
