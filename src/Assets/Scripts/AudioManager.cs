/*
 * Plays sound effects and background audio through an indexed array of sources plus the
 * component's own source, and survives scene loads. Loading scene 2 resets every source to volume
 * 1 and starts the ambient sequence: wait for the Rocks scene, play index 4, fade in and keep
 * replaying the index 6 loop until playCountDown is set, then fade it out and play index 3. Pause
 * and unpause fade the shared sources.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RockSound{
	public string rockName;
	public AudioClip createSound;
	public AudioClip[] crushSound;
}

public class AudioManager : Pausable {
	public bool playSounds = true;
	public bool playMusic = true;
	public bool playCountDown;
	public RockSound[] rockSounds;
	/// <summary>
	/// Code addresses these by index: 0 click, 1 click and slide, 2 high score, 5 efficiency bonus,
	/// 6 game loop, 3 and 4 in the ambient sequence; at least seven entries are needed.
	/// </summary>
	public AudioSource[] soundSources;

	private bool paused = false;

	public void Start () {
		GameObject.DontDestroyOnLoad(this);
	}

	public void gameStart () {
		playCountDown = false;
		StartCoroutine(playAmbientSounds());
	}

	public void playHighScoreSound () {
		soundSources[2].Play();
	}

	public override void pause () {
		paused = true;
		Debug.Log("stop game loop");
		// Stopped by name because playAmbientSounds started it by name; StopCoroutine with a
		// string only stops coroutines started with that string.
		StopCoroutine("fadeInGameLoopSound");
		StartCoroutine(fadeOutSound());
	}

	public void playEfficiencyBonusSound () {
		soundSources[5].Play();
	}

	public override void unpause () {
		paused = false;
		StartCoroutine(fadeInSound());
	}

	private IEnumerator fadeInSound () {
		float volume = 0f;
		if(!playCountDown){
			while(volume < 1f){
				volume += Time.deltaTime * 2;
				audio.volume += volume;
				soundSources[6].volume += volume;
				soundSources[3].volume += volume;
				soundSources[4].volume += volume;
				yield return new WaitForEndOfFrame();
			}
		}
	}

	private IEnumerator fadeOutSound () {
		float volume = 1f;
		while(volume > 0f){
			volume -= Time.deltaTime * 2;
			audio.volume -= Time.deltaTime * 2;
			soundSources[6].volume -= volume;
			soundSources[3].volume -= volume;
			soundSources[4].volume -= volume;

			yield return new WaitForEndOfFrame();
		}
		// The main source is paused rather than stopped, and its volume put back to 1 for later
		// playback.
		audio.Pause();
		audio.volume = 1f;
	}

	private IEnumerator fadeOutGameLoopSound () {
		while (soundSources[6].volume > 0f){
			soundSources[6].volume -= Time.deltaTime / 2;
			yield return new WaitForEndOfFrame();
		}
		audio.Stop();
	}

	private IEnumerator fadeInGameLoopSound () {
		Debug.Log("fade in game loop");
		soundSources[6].volume = 0f;
		soundSources[6].Play();
		while (soundSources[6].volume < 1f || !paused){
			soundSources[6].volume += Time.deltaTime / 5;
			yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator playAmbientSounds () {
		while(Application.isLoadingLevel || Application.loadedLevelName != "Rocks"){
			yield return new WaitForEndOfFrame();
		}
		soundSources[4].Play();
		yield return new WaitForSeconds(1f);
		StartCoroutine("fadeInGameLoopSound");
		Debug.Log("starting game loop audio");
		while(!playCountDown){
			if(!soundSources[6].isPlaying){
				Debug.Log("Play Loop");
				soundSources[6].Play();
			}
			yield return new WaitForSeconds(0.0001f);
		}
		StartCoroutine(fadeOutGameLoopSound());
		soundSources[3].Play();
		yield return new WaitForSeconds(soundSources[3].clip.length);
	}
	
	public void playRockCreateSound(string rockName) {
		foreach(RockSound r in rockSounds) {
			if(r.rockName == rockName && r.createSound != null) {
				audio.PlayOneShot(r.createSound);
			}
		}
	}

	public void playRockCrushSound(string rockName) {
		foreach(RockSound r in rockSounds) {
			if(r.rockName == rockName && r.crushSound != null) {
				// Integer Random.Range excludes its upper bound, so any clip in the array can be
				// picked; every entry whose name matches plays.
				audio.PlayOneShot(r.crushSound[Random.Range(0, r.crushSound.Length)]);
			}
		}
	}

	public void OnLevelWasLoaded(int level) {
		// Ends the previous scene's fade and ambient coroutines first, so none of them keeps
		// changing the volumes reset below.
		StopAllCoroutines();
		Debug.Log("level loaded");
		Debug.Log("Stop Sounds");
		foreach(AudioSource a in soundSources){
			a.Stop();
			a.volume = 1f;
		}
		audio.Stop();
		Debug.Log("Audio: " + audio.isPlaying);
		audio.volume = 1f;
		if(level == 2){
			gameStart();
		}
	}

	public void toggleSound () {
		playSounds = !playSounds;
		Debug.Log("Toggle Sound");
		audio.mute = !playSounds;
		foreach(AudioSource source in soundSources){
			source.mute = !playSounds;
		}
	}

	public void playButtonClick () {
		soundSources[0].Play();
	}

	public void playButtonClickAndSlide () {
		soundSources[1].Play();
	}
}
