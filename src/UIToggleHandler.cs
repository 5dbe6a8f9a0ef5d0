/*
 * Forwards the toggle's state to the sound manager's music or SFX mute, using the Toggle cached in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleHandler : MonoBehaviour {

	Toggle _toggle;

	void Start () {
		_toggle = GetComponent<Toggle>();
	}

	public void MusicToggle(){
		Managers.Instance.GetSoundManager.ToggleMusicMute(_toggle.isOn);
	}

	public void SFXToggle(){
		Managers.Instance.GetSoundManager.ToggleSFXMute(_toggle.isOn);
	}
}
