/*
 * Spawns copies of the sound prefab as children for music and effects, using soundEntityScript's
 * flags to tell looping music from effects. Changing the music fades out the old track while the
 * new one fades in from zero, and effects are capped by counting objects tagged "sound".
 */
using UnityEngine;

public class soundScript : MonoBehaviour {
	
	public GameObject sound;
	const int maxEntity = 128;
	public AudioClip[] bgm;
	public AudioClip[] se;
	
	public void muteSound() {
		
		// Music fades out over about a second, while effects stop at once.
		GameObject[] bgmO;
		bgmO = GameObject.FindGameObjectsWithTag("sound");
		
		for(int i=0;i<bgmO.Length;i++) {
			if(bgmO[i].GetComponent<soundEntityScript>().isBGM) {
				bgmO[i].GetComponent<soundEntityScript>().fadeOut();
			} else {
				Destroy(bgmO[i]);
			}
		}
	}

	public void muteBGM() {
		
		GameObject[] bgmO;
		bgmO = GameObject.FindGameObjectsWithTag("sound");
		
		for(int i=0;i<bgmO.Length;i++) {
			if(bgmO[i].GetComponent<soundEntityScript>().isBGM)
				bgmO[i].GetComponent<soundEntityScript>().fadeOut();
		}
	}

	public void setBGM(int Index) {
		
		GameObject[] bgmO;
		bgmO = GameObject.FindGameObjectsWithTag("sound");
		
		for(int i=0;i<bgmO.Length;i++) {
			if(bgmO[i].GetComponent<soundEntityScript>().isBGM) {
				bgmO[i].GetComponent<soundEntityScript>().fadeOut();
			}
		}
		
		GameObject ses;
		ses = (GameObject)Instantiate(sound, transform.position, Quaternion.identity);
		ses.transform.parent = this.transform;
		ses.GetComponent<soundEntityScript>().setLoop(true);
		// The clip is set before the entity's Start runs, so Start plays this clip.
		ses.audio.clip = bgm[Index];
	}

	public GameObject playSound(int Index) {
		
		// With 129 or more tagged objects, no effect is made and null is returned.
		if(GameObject.FindGameObjectsWithTag("sound").Length>maxEntity)
			return null;
		
		GameObject ses;
		ses = (GameObject)Instantiate(sound, transform.position, Quaternion.identity);
		ses.transform.parent = this.transform;
		ses.audio.clip = se[Index];
		return ses;
	}

	public GameObject playSound_position(int Index, float t) {
		
		if(GameObject.FindGameObjectsWithTag("sound").Length>maxEntity)
			return null;
		
		GameObject ses;
		ses = (GameObject)Instantiate(sound, transform.position, Quaternion.identity);
		ses.transform.parent = this.transform;
		ses.audio.clip = se[Index];
		// Playback starts before the time is moved, so the clip begins t seconds in.
		ses.audio.Play();
		ses.audio.time = t;
		return ses;
	}
}
