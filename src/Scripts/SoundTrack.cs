/*
 * Every slowRepeatRate seconds, picks a random clip from soundtrackClips and plays it if nothing
 * is playing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SoundTrack : MonoBehaviour {
    public AudioClip[] soundtrackClips;
    public AudioSource audioSource;
    public float slowRepeatRate = 5;

    void Start ()
    {
        if(audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        // Looping is turned off so isPlaying goes false when a clip ends. The next clip then
        // starts at the following check, up to slowRepeatRate seconds later.
        audioSource.loop = false;
        InvokeRepeating("CheckIsPlaying", slowRepeatRate, slowRepeatRate);
	}

    void PlayRandomClip()
    {
        // Integer Random.Range excludes its upper bound, so any index of the array can be picked.
        // The same clip can come up twice in a row.
        audioSource.clip = soundtrackClips[Random.Range(0, soundtrackClips.Length)];
        audioSource.Play();
    }

    void CheckIsPlaying()
    {
        if(!audioSource.isPlaying)
        {
            PlayRandomClip();
        }
    }

    void Update ()
    {
		
	}
}
