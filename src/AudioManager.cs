/*
 * Keeps a list of registered AudioSources so the sound setting can be applied to all of them at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
    private static AudioManager instance;

    public List<AudioSource> sources = new List<AudioSource>();

    private AudioManager() { }

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AudioManager();
            }
            return instance;
        }
    }

    public void AddSource(AudioSource source)
    {
        sources.Add(source);    
    }

    public void RemoveAudioSource(AudioSource source)
    {
        if (sources.Contains(source))
        {
            sources.Remove(source);
        }
    }

    /// <summary>
    /// Copies UserDataManager's IsCloseVoice onto each source's mute; sources added later keep
    /// their own mute state until this runs again.
    /// </summary>
    public void RefreshAudioSources()
    {
        foreach (var item in sources)
        {
            item.mute = UserDataManager.Instance.IsCloseVoice;
        }
    }
  
}
