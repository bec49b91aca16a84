using UnityEngine;

/// <summary>
/// Background music and sound effects, one across scene loads. Effects play only while the sound
/// setting is on; the music is muted while the music setting is off.
/// </summary>
public class Sound : MonoBehaviour {

	/*--------PUBLIC FIELDS--------*/
	public static Sound instance = null;
	public AudioClip audioBtnTap;
	public AudioClip audioStar;
	public AudioSource audioMusic;
	public AudioSource audioSfx;


	/*--------EVENTS--------*/
	void Awake() {
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(transform.gameObject);
		audioMusic.loop = true;
		audioMusic.Play();
	}

	void Update() {
		audioMusic.mute = UserRecord.GetMusic() == 0;
	}

	/*--------PUBLIC METHODS--------*/
	public void PlaySfx(AudioClip clip) {
		if(UserRecord.GetSound() == 1) {
			audioSfx.PlayOneShot(clip);
		}
	}
}
