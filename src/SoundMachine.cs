/*
 * A sound player that lives across scenes and is reached through Instance. Effects go to the
 * multitrack sources in turn, so several can play at once. Music plays on the single musicTrack.
 * Each effect or music number maps through a switch to a clip and a volume, and every path ends in
 * PlaySound. The two Fade coroutines change a source's volume step by step over a given number of
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class SoundMachine : MonoBehaviour
{
    public enum Fade
    {
        In, Out
    }
    /// <summary>
    /// Null until the first Awake runs; Instance returns this value.
    /// </summary>
    static SoundMachine _instance =null;
    void Awake()
    {
        // Only the first instance becomes Instance and is kept across scene loads; a second one,
        // from loading its scene again, is destroyed.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

	// Use this for initialization
	void Start ()
	{
		StartMusicPlay (0);
	}
    // Soundtracks, war Testen vorgesehen, allerdings sind sie zu lang.
    public AudioSource Track1;
    public AudioSource Track2;
    public int currentTrack = 0;
	
	
	
	public AudioSource[] multitrack;				// multitrack for sfx
	public AudioSource musicTrack; 				// track for musics
	public AudioClip[] music = new AudioClip[2];
	public float[] musicvolume = new float[2];
    public AudioClip[] sfx = new AudioClip[15];
	public float[] sfxvolume = new float[15];
	public bool iPodisRunning = false;
	public float fadeTime =2.0f;
    public static SoundMachine Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Round robin over the sources: currentTrack moves up before use, so with three sources and
    /// currentTrack at 0 the calls return 1, 2, 0, 1 and so on. There must be at least one source.
    /// </summary>
    public AudioSource GetNextTrack()
    {
        currentTrack += 1;
        if (currentTrack>=multitrack.Length)
        {
            currentTrack = 0;
        }
        return multitrack[currentTrack];
    }
	// Plays a soundeffect with a specific number
	// expl.: 
	// SoundMachine.Instance.StartExternalSoundPlay (0);
	public void StartExternalSoundPlay(int effectnumber) 
	{
		// Each number picks sfx[n] with its own fixed volume; a number without a case plays
		// nothing.
		switch (effectnumber)
		{
		case 0: 
			PlaySound (GetNextTrack (), sfx [0], false, 1.0f);
			break;	
        case 1:
            PlaySound(GetNextTrack(), sfx[1], false, 1.1f);
            break;	
        case 2:
            PlaySound(GetNextTrack(), sfx[2], false, 1.3f);
            break;	
        case 3:
            PlaySound(GetNextTrack(), sfx[3], false, 1.0f);
            break;	
        case 4:
            PlaySound(GetNextTrack(), sfx[4], false, 1.0f);
            break;	
        case 5:
            PlaySound(GetNextTrack(), sfx[5], false, 1.2f);
            break;	
        case 6:
            PlaySound(GetNextTrack(), sfx[6], false, 1.2f);
            break;	
        case 7:
            PlaySound(GetNextTrack(), sfx[7], false, 1.0f);
            break;	
        case 8:
            PlaySound(GetNextTrack(), sfx[8], false, 1.1f);
            break;
        case 9:
            PlaySound(GetNextTrack(), sfx[9], false, 1.3f);
            break;	
        case 10:
            PlaySound(GetNextTrack(), sfx[10], false, 1.0f);
            break;	
        case 11:
            PlaySound(GetNextTrack(), sfx[11], false, 1.1f);
            break;	
        case 12:
            PlaySound(GetNextTrack(), sfx[12], false, 1.0f);
            break;	
        case 13:
            PlaySound(GetNextTrack(), sfx[13], false, 1.0f);
            break;	
        case 14:
            PlaySound(GetNextTrack(), sfx[14], false, 1.0f);
            break;	
        case 15:
            PlaySound(GetNextTrack(), sfx[15], false, 1.0f);
            break;	
			
		}
	}

	
	// Plays a music-track with a specific number
	// expl.: 
	// SoundMachine.Instance.StartMusicPlay (0);
	public void StartMusicPlay(int track)
	{
		// Plays music[track] looping at volume 1 on musicTrack; a number without a case plays
		// nothing.
		switch(track)
		{
		case 0:
			PlaySound (musicTrack, music [0], true, 1.0f);
			break;
		case 1:
			PlaySound (musicTrack, music [1], true, 1.0f);
			break;
		case 2:
			PlaySound (musicTrack, music [2], true, 1.0f);
			break;
		case 3:
			PlaySound (musicTrack, music [3], true, 1.0f);
			break;
		case 4:
			PlaySound (musicTrack, music [4], true, 1.0f);
			break;
		}
		
	}

    /// <summary>
    /// i goes up by deltaTime/timer on each pass, so the fade takes about timer seconds. With timer
    /// 2 and deltaTime 0.02, step is 0.5 and i rises by 0.01 per pass. A disabled source ends the
    /// coroutine at once.
    /// </summary>
    public IEnumerator FadeAudio(float timer, Fade fadeType, AudioSource track, AudioClip music)
    {
        
        if (track.enabled)
        {
            if (track.clip != music)
            {
                track.clip = music;
            }

            // Fade.In goes from volume 0 to 1 and Fade.Out from 1 to 0.
            float start = fadeType == Fade.In ? 0.0f : 1.0f;
            float end = fadeType == Fade.In ? 1.0f : 0.0f;
            float i = 0.0f;
            float step = 1.0f / timer;

            if (!track.isPlaying)
            {
                track.Play();
            }
            
            while (i <= 1.0f)
            {
                i += step * Time.deltaTime;

                track.volume = Mathf.Lerp(start, end, i);
                yield return new WaitForSeconds(step * Time.deltaTime);
            }
        }
    }
	public IEnumerator FadeAudioVolume(float timer, float volume, AudioSource track)
    {
        
        if (track.enabled)
        {
			// Starts from the current volume, so the fade has no jump when it begins.
			float start = track.volume;
			float end = volume;
            float i = 0.0f;
            float step = 1.0f / timer;
         
            while (i <= 1.0f)
            {
                i += step * Time.deltaTime;
                track.volume = Mathf.Lerp(start, end, i);
                // WaitForSeconds counts scaled time, so dividing by timeScale keeps each pause
                // close to the same real length when the game is slowed.
                yield return new WaitForSeconds(step * Time.deltaTime / Time.timeScale);
            }
        }
    }
	
	// Plays Sounds, loops, gives Randomness to musictrack
    private void PlaySound(AudioSource track, AudioClip theclip, bool looping, float volume)
    {
        if (track.enabled)
        {
			// On the music source, a clip that is already playing is left alone. Asking for the
			// same music again therefore does not restart it.
			if( track == musicTrack)
			{
				if( track.clip != theclip || !track.isPlaying)
	    		{
					track.loop = looping;
					track.clip = theclip; //OST
					track.volume = volume;
					track.Play();
					if(theclip == music[0])
					{ // Gif Musictrack-number (to mix songs from musictrack[0]
						// Random.value lies in 0..1, so the product lies in 0..4.99 and the floor
						// picks case 0 to 4. For example, 0.5 gives 2.495, which floors to 2 and
						// starts at 30.545 s.
						int switchit = (Mathf.FloorToInt (Random.value * 4.99f));
						switch(switchit)
						{
						case 0:
							track.time = 13.09f; 
							break;
						case 1:
							track.time = 21.818f; 
							break;
						case 2:
							track.time = 30.545f; 
							break;
						case 3:
							track.time = 39.272f; 
							break;
						case 4:
							track.time = 0f; 
							break;
						}
					}else
					{
						track.time = 0;
					}
	    		}
			}else
			{
				// Effect sources always take the new clip and start again, which cuts off whatever
				// that source was playing.
				track.loop = looping;
				track.clip = theclip; //OST
				track.volume = volume;
				track.Play();	
			}
			
			
	    }
    }
	
	
}
