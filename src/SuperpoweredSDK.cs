using UnityEngine;
using System.Collections;
using System.IO;

public class SuperpoweredSDK : MonoBehaviour
{
	public static SuperpoweredSDK instance;
	float currentPosition = 0.0f;
	AudioSource audioSource;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	AndroidJavaObject context;
	AndroidJavaClass musicPlay;
	const float VOLUME = 1.0f;

	[HideInInspector]
	public float musicLength = 0.0f;

	bool isReady = false;
	Coroutine coroutine;

	float currVolume = 1.0f;
	bool playingBeforePause = false;

	public static int GetAndroidSDKInt(){
		using (var version = new AndroidJavaClass ("android.os.Build$VERSION"))
		{
			return version.GetStatic<int>("SDK_INT");
		}
	}

	public static bool CheckUsingAudioSource()
	{
		return false;
	}

	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
			InitInstance ();
		} else if (instance != null) {
			Destroy (this.gameObject);
		}
	}

	void InitInstance(){
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		musicPlay = new AndroidJavaClass("com.minonia.superpowered.MusicPlay");

		musicPlay.CallStatic<string>("SetContext", activity);
		musicPlay.CallStatic<string>("InitAudio");
		
		gameObject.AddComponent<AudioSource>();
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.playOnAwake = false;
	}

	#region API
	public void LoadMusic(string path, bool isPlayAfterLoad = false, bool isLoop = false){
		isReady = false;
		musicLength = 0.0f;
		if (!Configuration.instance.isSuperpowered) {
			audioSource.loop = isLoop;
			StartCoroutine (AudioClipLoadMusic (path, isPlayAfterLoad));
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredLoadMusic", path, isPlayAfterLoad, isLoop);
		}
	}

	public void RemoveMusic(string path){
	}

	void SetReady(string ready){
		if (ready == "1")
			isReady = true;
		else
			isReady = false;
	}

	public float[] GetBPM(string path){
		string BPM = null;
		#if UNITY_ANDROID && !UNITY_EDITOR
		BPM = musicPlay.CallStatic<string>("onSuperpoweredGetBPM", path);
		#endif
		return ParseBPM (BPM);
	}

	public string AndroidSdCardPath(){
		#if UNITY_ANDROID && !UNITY_EDITOR
		return musicPlay.CallStatic<string>("onSuperpoweredSDCardDir");
		#endif
		return Directory.GetCurrentDirectory () + "/sdcard/";
	}

	public string GetDeviceCountry(){
		#if UNITY_ANDROID && !UNITY_EDITOR
		return musicPlay.CallStatic<string>("GetDeviceCountry");
		#endif
		return "Korea";
	}

	public float[] ParseBPM(string bpmStr){
		//Default value
		float bpm = 100.0f;
		float firstCrotchetPosition = 0.0f;

		if (!string.IsNullOrEmpty (bpmStr)) {
			try {
				string[] bpmStrs = bpmStr.Split ('|');
				bpm = float.Parse (bpmStrs [0]);

				float secondsPerCrotchet = 60.0f / bpm;
				firstCrotchetPosition = float.Parse (bpmStrs [1]) / 1000.0f + 0.835f * secondsPerCrotchet;
				if (firstCrotchetPosition > secondsPerCrotchet) {
					firstCrotchetPosition = firstCrotchetPosition % secondsPerCrotchet;
				}
			} catch (System.Exception) {
				
			}
		}
		return new float[] { bpm, firstCrotchetPosition };
	}

	public void PlayMusic(){
		if (!Configuration.instance.isSuperpowered) {
			audioSource.Play ();
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredPlay");
		}
	}

	public void PauseMusic(){
		if (!Configuration.instance.isSuperpowered) {
			audioSource.Pause ();
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredPause");
		}
	}

	public void SetSpeed(float speed){
		if (!Configuration.instance.isSuperpowered) {
			if (speed > 3.0f) {
				speed = 3.0f;
			}
			audioSource.pitch = speed;
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredSetSpeed", speed);
		}
	}

	public void UpdateMusicLength(){
		if (!Configuration.instance.isSuperpowered) {
			musicLength = audioSource.clip.length;
		} else {
			musicLength = musicPlay.CallStatic<int>("onSuperpoweredGetCurrentLength") / 1000.0f; 
		}
	}
	/**
	 * time in seconds (time in ms = position * 1000)
	 */
	public void SetPosition(float position, bool andStop = false) {
		if (!Configuration.instance.isSuperpowered) {
			audioSource.time = position;
			if (andStop)
				audioSource.Pause ();
			else
				audioSource.Play ();
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredSetPosition", position * 1000.0f, andStop, false);
		}
	}
	/**
	 * unit is seconds (ms = * 1000);
	 */
	public float GetPosition() {
		float currentPosition = 0.0f;
		if (!Configuration.instance.isSuperpowered) {
			currentPosition = audioSource.time;
		} else {
			currentPosition = musicPlay.CallStatic<float> ("onSuperpoweredGetPosition") / 1000; 
		}
		return currentPosition;
	}

	public float GetVolume()
	{
		return currVolume;
	}

	/**
	 * volume param range 0~1
	 */
	public void SetVolume(float volume){
		if (!Configuration.instance.isSuperpowered) {
			audioSource.volume = volume;
		} else {
			musicPlay.CallStatic<string> ("onSuperpoweredSetVolume", volume);
		}

		currVolume = volume;
	}

	public bool IsPlaying(){
		if (!Configuration.instance.isSuperpowered) {
			return audioSource.isPlaying;
		} else {
			return musicPlay.CallStatic<bool> ("onSuperpoweredIsPlaying");
		}
	}
		
	public bool IsReady(){
		if (!Configuration.instance.isSuperpowered) {
			return isReady;
		} else {
			int result = musicPlay.CallStatic<int> ("onSuperpoweredLoadMusicResult");
			if (result == 2 || result == 0)
				return true;
			return false;
		}
	}

	public bool IsFinished(){
		if (!Configuration.instance.isSuperpowered)
			return isReady;
		else
			return musicPlay.CallStatic<int> ("onSuperpoweredLoadMusicResult") == 2;
	}

	#endregion
	#region Async
	public void SmoothPause(float sec, bool resetPosition = true)
	{
		if (coroutine != null) {
			StopCoroutine (coroutine);
		}
		coroutine = StartCoroutine (_SmoothPause (sec, resetPosition));
	}

	public void SmoothPlay(float sec)
	{
		if (coroutine != null) {
			StopCoroutine (coroutine);
		}
		coroutine = StartCoroutine (_SmoothPlay (sec));
	}
	#endregion

	void OnApplicationPause(bool pauseStatus)
	{
		if (musicPlay != null && Configuration.instance.isSuperpowered) {
			if (pauseStatus) {
				playingBeforePause = IsPlaying ();
				musicPlay.CallStatic<string> ("onSuperpoweredPause");
				musicPlay.CallStatic<string> ("onSuperpoweredBackground");
			} else {
				musicPlay.CallStatic<string> ("onSuperpoweredForeground");
				if (playingBeforePause)
					musicPlay.CallStatic<string> ("onSuperpoweredPlay");
			}
		}
	}

	void OnApplicationQuit(){
		if (Configuration.instance.isSuperpowered) {
			musicPlay.CallStatic<string> ("onSuperpoweredDestroy");
		}
	}

	IEnumerator AudioClipLoadMusic(string path, bool isPlayAfterLoad){
		path = "file://" + path;
		WWW www = new WWW (path);
		yield return www;

		if (www.error != null) {
			isReady = false;
		} else {
			AudioClip ac = www.GetAudioClip ();
			if (ac.loadState == AudioDataLoadState.Loaded) {
				audioSource.clip = ac;
				isReady = true;
				if (isPlayAfterLoad)
					audioSource.Play ();
			} else {
				isReady = false;
			}
		}
		www.Dispose ();
	}

	IEnumerator _SmoothPause(float timer, bool resetPosition = true)
	{
		float original = GetVolume ();
		float destination = 0;

		if (timer > 0) 
		{
			var t = 0f;
			while (t < 1)
			{
				t += Time.unscaledDeltaTime / timer;
				SetVolume (Mathf.Lerp (original, destination, t));
				yield return null;
			}
		}

		PauseMusic ();
		SetVolume (destination);

		if (resetPosition) { //더이상 재생하지 않는 경우는 초기화.
			instance.SetPosition (0, true);
		}
	}

	IEnumerator _SmoothPlay(float timer)
	{
		PlayMusic ();

		float original = 0;
		float destination = GetVolume ();
		if (Mathf.Approximately (destination, 0))
		{
			destination = VOLUME;
		}

		if (timer > 0 && destination > 0) 
		{
			var t = 0f;
			while (t < 1)
			{
				t += Time.unscaledDeltaTime / timer;
				SetVolume (Mathf.Lerp (original, destination, t));
				yield return null;
			}
		}

		SetVolume (destination);
	}

	public static string GetStreamingPath()
	{
		return "jar:file://" + Application.dataPath + "!/assets/";
	}

	public static string GetPersistentPath()
	{
		return Application.persistentDataPath + "/";
	}
}
