/*
 * Plays background music on one looping AudioSource, created on first use at volume 0 and owned by
 * the singleton set in Awake. PlayBGM and StopBGM each stop every running coroutine on this
 * component before starting their own, so the latest call wins and any fade in progress halts at
 * its current volume. Changing tracks fades the old clip out, stops it, swaps the clip and fades
 * in to the option music volume.
 */
using UnityEngine;
using System.Collections;

public class BgmManager : MonoBehaviour {

    private static BgmManager s_Singleton;
    private AudioSource s_Source;
	
	static public BgmManager Instance
    {
        get { return s_Singleton; }
    }
    static public bool HasInstance
    {
        get { return s_Singleton != null; }
    }
    public void Awake()
    {
        s_Singleton = this;
    }
    
	private AudioSource BgmSource
	{ 
		get {
			if( null == s_Source ) {
				s_Source = gameObject.AddComponent<AudioSource>();
				s_Source.loop = true;
				s_Source.volume = 0f;
			}
			
			return s_Source; 
		}
	}

    /// <summary>
	/// Plays the background music.
	/// </summary>
	/// <param name="bgClip">Background clip.</param>
	public void PlayBGM(string bgClip)
    {
        // A null, empty or unloadable path still cancels any running fade here, leaving the volume
        // where it was.
        base.StopAllCoroutines();
        base.StartCoroutine(_PlayBgmCoroutine(bgClip));
    }

    IEnumerator _PlayBgmCoroutine(string path)
    {
		if( null != path && path.Length != 0) {
	        var clip = Resources.Load<AudioClip>(path);			
			if( null != clip ) {
		        // The same clip already set is not restarted; it resumes if it was stopped, and
		        // fades in to the option volume from wherever a cancelled fade left it.
		        if( clip != BgmSource.clip ) {
		            // Waits for the full fade-out and stop of the current clip before switching.
		            yield return StartCoroutine(_StopBgmCoroutine());
		            yield return null;
		            BgmSource.clip = clip;
			        Log.LogPrint("BgmManager::PlayBGM->" + path);
		        }
		
		        if (!BgmSource.isPlaying)
		        {
		            BgmSource.Play();
		        }
		        yield return StartCoroutine(FadeIn());
			}
		}
    }

    public void StopBGM()
    {
        base.StopAllCoroutines();
        base.StartCoroutine(_StopBgmCoroutine());
    }

    IEnumerator _StopBgmCoroutine()
    {
        yield return StartCoroutine(FadeOut());

        BgmSource.Stop();
    }

    IEnumerator FadeIn()
    {
        if (null != s_Source) {
	        while (BgmSource.volume < OptionSetting.instance.MusicVolume)
	        {
	            // Rises 0.01 every 0.2 s, so reaching a music volume of 0.5 from 0 takes 50 steps,
	            // about 10 s; the assignment after the loop trims any overshoot past the target.
	            BgmSource.volume += 0.01f;
	            yield return new WaitForSeconds(0.2f);
	        }
	        BgmSource.volume = OptionSetting.instance.MusicVolume;
        }
    }

    IEnumerator FadeOut()
    {
		if( null != s_Source && s_Source.isPlaying ) {
	        while (BgmSource.volume > 0f)
	        {
	            // Falls 0.02 every 0.1 s, so a volume of 1 reaches 0 in 50 steps, about 5 s; a
	            // source that is not playing skips the fade and is stopped at its current volume.
	            BgmSource.volume -= 0.02f;
	            yield return new WaitForSeconds(0.1f);
	        }
	        BgmSource.volume = 0f;
		}
    }
}
