/*
 * Switches between the entry and live scenes behind a full-screen black fade drawn in OnGUI. It
 * remembers the previous scene in PlayerPrefs under "previous", so backScene still works after a
 * scene load. changeScene or backScene sets the target and starts a fade-out, and the level loads
 * when the fade reaches 1. A newly loaded scene starts at fade 1 and fades in. isShadow instead
 * holds the screen at a half-dark overlay.
 */
using UnityEngine;

public class sceneManager : MonoBehaviour {

	/// <summary>
	/// Indexed by enumScene, so the order of these names must match the order of the enum.
	/// </summary>
	private string[] sceneName = {"entry", "live"};

	public enum enumScene {entry, live}

	public enumScene currentScene;
	private enumScene previousScene;
	
	public Texture blackTexture;
	
	private float fade = 1f;
	private bool isOut;
	
	void Awake() {
		// PlayerPrefs returns 0, the entry scene, when nothing has been stored.
		previousScene = (enumScene)PlayerPrefs.GetInt ("previous");
	}

	public void changeScene(enumScene nextScene) {

		previousScene = currentScene;
		currentScene = nextScene;

		PlayerPrefs.SetInt ("previous", (int)previousScene);

		this.nextScene = sceneName [(int)currentScene];

		// BGM is muted only when the object tagged "main" has a soundScript.
		if(GameObject.FindWithTag("main").GetComponent<soundScript>() != null) {
		
			GameObject.FindWithTag("main").GetComponent<soundScript>().muteBGM();
		}

		isOut = true;
	}

	public void backScene() {

		currentScene = previousScene;
		
		// previousScene is left unchanged, so repeated calls keep returning to the same scene.
		PlayerPrefs.SetInt ("previous", (int)previousScene);

		nextScene = sceneName [(int)currentScene];
		isOut = true;
	}

	public bool isShadow;
	string nextScene;

	void OnGUI() {

		// Stepping only on Repaint events advances the fade once per repaint, not once for every
		// GUI event.
		if (Event.current.type == EventType.Repaint) {
			
			if (isShadow) {

				// Moves fade toward 0.5 from either side by 0.05 per repaint and clamps it there,
				// so the overlay settles at half darkness.
				if (fade < 0.5f) {
					fade += 0.05f;
					if (fade > 0.5f) {
						fade = 0.5f;
					}
				} else if (fade > 0.5f) {
					fade -= 0.05f;			
					if (fade < 0.5f) {
						fade = 0.5f;
					}
				}

				GUI.color = new Color(0, 0, 0, fade);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);

			} else {

				if (isOut) {
			
					if (fade < 1f) {
						fade += 0.05f;
				
						// The level loads on the repaint where fade first reaches 1; starting from
						// 0 this takes about 20 repaints.
						if (fade >= 1f) {
							Application.LoadLevel(nextScene);
						}
				
						GUI.color = new Color(0, 0, 0, fade);
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
					}
				
				} else {
			
					if (fade > 0.0f) {
				
						fade -= 0.05f;
				
						if (fade < 0f) {
							fade = 0f;
						}

						GUI.color = new Color(0, 0, 0, fade);
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
					}
				}
			}
		}
	}
}
