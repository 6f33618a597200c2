using UnityEngine;

/// <summary>
/// The round's sound player: init makes sure that the scene holds one.
/// </summary>
public class SoundManagerC : MonoBehaviour {
	
	public static void init() {
		if(GameObject.Find("SoundManager") == null)
			new GameObject("SoundManager").AddComponent<SoundManagerC>();
	}
}
