/*
 * Plays location music and action effects on two separate audio sources, each choosing its clip by
 * list index. OnSound gates both sources and also switches which music icon is shown. Start calls
 * ChangeSound(true), which starts music clip 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Sound : MonoBehaviour {
	public GameObject mh_MusicOn;
	public GameObject mh_MusicOFF;
	public AudioSource mh_AudioLocation;
	public AudioSource mh_AudioAction;
	public bool OnSound = true;
	public List<AudioClip> ml_FonMusic = new List<AudioClip>();
	public List<AudioClip> ml_Sound = new List<AudioClip>();

	// Use this for initialization
	void Start () {
		ChangeSound (true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ChangeSound(bool  OnOFF) {
		OnSound = OnOFF;
		mh_MusicOFF.SetActive(!OnOFF);
		mh_MusicOn.SetActive(OnOFF);
		// The single & evaluates both sides, and the music stops only when it is playing and sound
		// is off. Turning sound on restarts clip 0, even during the game.
		if (mh_AudioLocation.isPlaying  & !OnSound) {
			mh_AudioLocation.Stop();
		} else if (OnSound) {
			PlayLocation(0);
		} 
	}

	public void PlayLocation(int IndexL) {
		if (OnSound) {
			mh_AudioLocation.clip = ml_FonMusic[IndexL];
			mh_AudioLocation.Play();
		}
	}

	public void StopLocation() {
		// Does nothing while muted.
		if (OnSound) {
			mh_AudioLocation.Stop();
		}
	}

	public void PlayAction(int IndexL) {
		if (OnSound) {
			mh_AudioAction.clip = ml_Sound[IndexL];
			mh_AudioAction.Play();
		}
	}
}
