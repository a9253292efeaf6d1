/*
 * Plays music and sound effects by clip name from Inspector lists, each behind an on/off switch
 * stored in PlayerPrefs. Every music clip gets its own looping AudioSource child, which is created
 * on first play and reused after that. Effects are one-shot clips played at a point. Turning music
 * off stops all tracks, while turning sound off only blocks future effects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	public class SoundManager : MonoBehaviour
	{	
		public static SoundManager ins;
		
		[Range(0f,1f)]
		public float volume = 1f;
		
		[Range(0f,1f)]
		public float volumeMusic = 1f;
		public bool debugLevel = false;
	    List<AudioSource> musicList = new List<AudioSource>();
		
		/// <summary>
		/// Finds the manager in the scene on first access and caches it; it returns null when none
		/// exists and never creates one.
		/// </summary>
		public static SoundManager Instance
		{
			get{
				
				if(ins==null){
					ins = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				}
				return ins;
			}
		}
		public List<AudioClip> musics;
		public List<AudioClip> sounds;

		public void PlayMusic(string musicName) {
			PlayMusic(musicName,false);
		}
		/// <summary>
		/// Unless isReload is true, all tracks are stopped first. A track's source is matched by
		/// GameObject name, which equals the clip name, so a repeat call reuses the existing source
		/// instead of adding one.
		/// </summary>
		public void PlayMusic(string musicName,bool isReload) {
			if(!IsMusicOn)
			{
				if(debugLevel) Debug.Log ("[SoundManager.class] - Is Music Off : " + musicName); 
				return;
			}
			var clipMusic = musics.SingleOrDefault(d => d.name == musicName);
		
			if(musicList.Count > 0 && !isReload)
			{
				foreach(AudioSource a in musicList)
				{
					a.Stop();
				}
			}
			var source = musicList.SingleOrDefault(d => d.name == clipMusic.name);

			if(source != null) {
				// Playing only a stopped source keeps a running track from restarting at its
				// beginning.
				if(!source.isPlaying)
				{
					source.Play();
					source.loop = true;
				}
				
			} else {
				GameObject newMusic = new GameObject(clipMusic.name);
				
				newMusic.AddComponent<AudioSource>();
				
				newMusic.transform.parent = transform;
				
				AudioSource audioSource  = newMusic.GetComponent<AudioSource>();
				audioSource.clip = clipMusic;
				audioSource.loop = true;
				// volumeMusic is applied only when the source is created, so later changes to it
				// do not reach existing tracks.
				audioSource.volume = volumeMusic;
				
				audioSource.Play();
				musicList.Add(audioSource);
			}
		}

		public void StopMusic(string music) {
			if(musicList.Count > 0) {
				
	 			var s = musicList.SingleOrDefault(d => d.name == music);
				if(s != null)
				{
					s.Stop();                                                      
				}
			}
		}

		public void StopAllMusic() {
			if(musicList.Count > 0) {
				foreach(AudioSource s in musicList)
				{
					s.Stop();                                                      
				}
			}
		}
		
		public void MusicOn () {
			PlayerPrefs.SetInt("music" , 1);
		}
		
		public void MusicOff () {
			StopAllMusic();
			PlayerPrefs.SetInt("music" , 0);
			
		}
		
		public bool IsMusicOn {
			// GetInt returns 0 for a missing key, so music and sound stay off until MusicOn or
			// SoundOn has stored 1.
			get{ return 1 == PlayerPrefs.GetInt("music"); }
		}

		public void PlaySound(string soundName){
			PlaySound(soundName,Vector3.zero,this.volume);
		}
		public void PlaySound(string soundName , float volume){
			PlaySound(soundName,Vector3.zero,volume);
		}
		public void PlaySound(string soundName , Vector3 position , float volume){
			if(!IsSoundOn)
			{
				if(debugLevel) Debug.Log ("[SoundManager.class] - Is Sound Off : " + soundName); 
				return;
			}
			var clipSeff = sounds.SingleOrDefault(d => d.name == soundName);
			// The shorter overloads play at the origin, and the one without a volume uses the
			// volume field.
			AudioSource.PlayClipAtPoint(clipSeff,position,volume);
		}

		
		/// <summary>
		/// Bật sound
		/// </summary>
		public void SoundOn () {
			PlayerPrefs.SetInt("sound" , 1);
		}
		
		/// <summary>
		/// Tắt sound
		///  </summary>
		public void SoundOff () {
			PlayerPrefs.SetInt("sound" , 0);		
		}
		
		
		/// <summary>
		/// Return status sound
		/// </summary>
		public bool IsSoundOn {
			get{ return 1 == PlayerPrefs.GetInt("sound"); }  
		}
	}
}
