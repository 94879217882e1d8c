/*
 * Static helpers for loading prefabs and sounds from Resources, vibrating the device and playing
 * one-shot sounds; vibration and sound are skipped when the user's settings turn them off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Util
{
    #region 静态常量

    public Util()
    {
    }

    #endregion
    public static GameObject GetObjectByPath(string path)
    {
        GameObject obj = Resources.Load(path) as GameObject;
        if (obj == null)
        {
            Debug.LogError("resource下对应路径的资源不存在！");
        }

        return obj;
    }

    public static void ShakeMobile()
    {
        if (!UserDataManager.Instance.IsCloseShake)
        {
            Handheld.Vibrate();
        }
    }

    public static Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();

    public static AudioClip GetVoiceByName(string name)
    {
        // Clips are cached by name after the first successful load; a failed load is logged and
        // not cached, so it is tried again on every call.
        if (audioClips.ContainsKey(name))
        {
            return audioClips[name];
        }
        AudioClip c = Resources.Load<AudioClip>("Voices/" + name);
        if (c == null)
        {
            Debug.LogError("resource下对应路径的资源不存在！");
        }
        else
        {
            audioClips.Add(name, c);
        }
        return c;
    }

    public static void PlayVoice(string name, float volume = 1f)
    {
        if (!UserDataManager.Instance.IsCloseVoice)
        {
            // The one-shot sound is placed at the main camera's position, and the clip comes
            // through GetVoiceByName's cache.
            AudioSource.PlayClipAtPoint(GetVoiceByName(name), Camera.main.transform.position, volume);
        }
    }
}
