// Stand-in for ClockStone's AudioController (Audio Toolkit asset): each audio ID is tracked as playing or not; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One AudioObject per audio ID, made on its first Play and kept across scene loads; Play starts
/// it again. A sound counts as playing from Play until Stop (or StopMusic for the music), since
/// no clip lengths are known. An empty or null ID names no audio item: Play answers null, as the
/// asset does for an unknown ID.
/// </summary>
public static class AudioController
{
    private static readonly Dictionary<string, AudioObject> audioObjects = new Dictionary<string, AudioObject>();
    private static AudioObject music;

    /// <summary>Nothing is heard, so a category's volume changes nothing here.</summary>
    public static void SetCategoryVolume(string name, float volume)
    {
    }

    /// <summary>Stops the music playing, if any, then plays this ID as the music.</summary>
    public static AudioObject PlayMusic(string audioID)
    {
        StopMusic();
        music = Play(audioID);
        return music;
    }

    public static void StopMusic()
    {
        if (music != null)
            music.GetComponent<AudioSource>().Stop();
        music = null;
    }

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, 1f);
    }

    public static AudioObject Play(string audioID, float volume)
    {
        if (string.IsNullOrEmpty(audioID))
        {
            Debug.LogWarning("AudioController: no audio item named '" + audioID + "'");
            return null;
        }
        AudioObject audioObject = Find(audioID);
        if (audioObject == null)
        {
            GameObject go = new GameObject("AudioObject " + audioID);
            Object.DontDestroyOnLoad(go);
            go.AddComponent<AudioSource>();
            audioObject = go.AddComponent<AudioObject>();
            audioObject.audioID = audioID;
            audioObjects[audioID] = audioObject;
        }
        AudioSource source = audioObject.GetComponent<AudioSource>();
        source.volume = volume;
        source.panStereo = 0f;
        source.Play();
        return audioObject;
    }

    public static bool IsPlaying(string audioID)
    {
        AudioObject audioObject = Find(audioID);
        return audioObject != null && audioObject.GetComponent<AudioSource>().isPlaying;
    }

    public static void Stop(string audioID)
    {
        AudioObject audioObject = Find(audioID);
        if (audioObject != null)
            audioObject.GetComponent<AudioSource>().Stop();
    }

    /// <summary>The live object of this ID, or null (also once its object was destroyed).</summary>
    private static AudioObject Find(string audioID)
    {
        AudioObject audioObject;
        if (audioID == null || !audioObjects.TryGetValue(audioID, out audioObject))
            return null;
        return audioObject != null ? audioObject : null;
    }
}

/// <summary>
/// What AudioController.Play answers: the object of one audio ID, carrying the AudioSource that
/// "plays" it.
/// </summary>
public class AudioObject : MonoBehaviour
{
    public string audioID;
}
