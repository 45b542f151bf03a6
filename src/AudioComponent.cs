/*
 * Plays one-shot or looping clips on this GameObject, reusing an AudioSource that is not playing
 * and adding a new one when every existing source is busy, so overlapping sounds each get their
 * own source.
 */
using UnityEngine;

public class AudioComponent : MonoBehaviour {

	// 播放指定资源
	public void PlayAudioClip( string audioClipPath, bool loop = false )
	{
		if( audioClipPath == null )
			return;
			
		AudioClip clip = Resources.Load<AudioClip>( audioClipPath );
		if( null == clip )
			return;
			
		PlayAudioClip( clip, loop );
	}
	
	// 播放指定资源
	public void PlayAudioClip( AudioClip clip, bool loop = false )
	{
		if( null == clip )
			return;
			
		AudioSource source = getNotPlayAudioSource();
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}
	
	// 获取一个非播放状态的source
	private AudioSource getNotPlayAudioSource()
	{
		// Returns the first idle source in component order; with two sources both playing, a third
		// is added and kept for later reuse.
		AudioSource[] sources = gameObject.GetComponents<AudioSource>();
		if( null == sources || sources.Length == 0 ) {
			return gameObject.AddComponent< AudioSource >();
		}
		
		for( uint i = 0; i < sources.Length; ++i ) {
			if( !sources[i].isPlaying ) {
				return sources[i];
			}
		}
		
		return gameObject.AddComponent< AudioSource >();
	}
}
