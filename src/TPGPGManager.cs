using Prime31;
using UnityEngine;

/// <summary>
/// The options dialog's Google Play Games buttons: sign-in while signed out, sign-out while signed
/// in. The player's choice is saved, so that the next start signs in silently or not.
/// </summary>
public class TPGPGManager : MonoBehaviour {
	
	public GameObject signInButton, signOutButton;
	
	void Start () {
		updateUI();
	}
	
	void OnEnable() {
		PlayGameServices.authenticationSucceededEvent += authenticationSucceeded;
	}
	
	void OnDisable() {
		PlayGameServices.authenticationSucceededEvent -= authenticationSucceeded;
	}
	
	public void updateUI() {
		signInButton.SetActive(!PlayGameServices.isSignedIn());
		signOutButton.SetActive(PlayGameServices.isSignedIn());
	}
	
	public void updateUI(bool signedIn) {
		SaveManager.SaveWillAuthGoogle(signedIn);
		updateUI();
	}
	
	void authenticationSucceeded(string playerId) {
		updateUI(true);
	}
}
