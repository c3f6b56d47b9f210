/*
 * Plays music and sound effects from clips loaded out of Resources/Sound, keyed by clip name. A
 * single AudioSource carries the background track, and its name is kept in nameAcBG. Effects go
 * through NGUITools.PlaySound or a temporary looping source. Every play call first checks the
 * matching on/off setting in GameSave.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{

    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private string nameAcBG;
    [SerializeField]
    private List<AudioClip> acList = new List<AudioClip>();
    private MultiDictionary<string, AudioClip> acDic = new MultiDictionary<string, AudioClip>();
    /// <summary>
    /// When no source is assigned, the main camera gets an AudioListener and the AudioSource, so a
    /// camera tagged MainCamera must exist when this runs.
    /// </summary>
    public void init()
    {
        Object[] tmp = Resources.LoadAll("Sound", typeof(AudioClip));
        for (int i = 0; i < tmp.Length; ++i)
        {
            AudioClip ac = tmp[i] as AudioClip;
            acList.Add(ac);
            acDic.Add(ac.name, ac);
        }

        if (source == null)
        {
            Camera.main.gameObject.AddComponent<AudioListener>();
            source = Camera.main.gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// An unknown name logs an error and yields null.
    /// </summary>
    private AudioClip getAudioClip(string name)
    {
        AudioClip ac = acDic.FindOne(name);
        if (ac == null)
        {
            Debug.LogError("AudioClip null " + name);
            return null;
        }

        return ac;
    }

    public void PlayBGSound(string name, bool loop)
    {
        if (!SingletonT<GameSave>.Instance.IsSoundBg)
        {
            return;
        }
        AudioClip ac = getAudioClip(name);
        // The same track already playing is left running instead of being restarted; clip.name is
        // read only while something is playing.
        if (source.isPlaying && source.clip.name.Equals(name))
        {
            return;
        }
        nameAcBG = name;
        source.clip = ac;
        source.loop = loop;
        source.Play();
    }

    public void PlayBGSound(bool loop)
    {
        if (!SingletonT<GameSave>.Instance.IsSoundBg)
        {
            return;
        }
        if (source.isPlaying && nameAcBG != null)
        {
            return;
        }
        if (source.clip != null)
        {
            // Playing again, so a second call finds it playing and does nothing.
            nameAcBG = source.clip.name;
            source.loop = loop;
            source.Play();
        }
    }

    /// <summary>
    /// Clearing the name lets PlayBGSound(bool) start the clip again later.
    /// </summary>
    public void StopBGSound()
    {
        nameAcBG = null;
        source.Stop();
    }

    /// <summary>
    /// All three overloads return null when effects are switched off, so callers must allow for a
    /// null result.
    /// </summary>
    public AudioSource PlaySound(string name)
    {
        if (!SingletonT<GameSave>.Instance.IsSound)
        {
            return null;
        }
        
        return NGUITools.PlaySound(getAudioClip(name));
    }

    public AudioSource PlaySound(string name, float volume)
    {
        if (!SingletonT<GameSave>.Instance.IsSound)
        {
            return null;
        }
        return NGUITools.PlaySound(getAudioClip(name), volume);
    }
    public AudioSource PlaySound(string name, float volume, float pitch)
    {
        if (!SingletonT<GameSave>.Instance.IsSound)
        {
            return null;
        }
        return NGUITools.PlaySound(getAudioClip(name), volume, pitch);
    }

    /// <summary>
    /// The looping source lives on its own GameObject, which is destroyed after time seconds and so
    /// ends the loop; the returned source no longer exists after that.
    /// </summary>
    public AudioSource PlayLoopSound(string name, float time)
    {
        if (!SingletonT<GameSave>.Instance.IsSound)
        {
            return null;
        }
        GameObject go = new GameObject("Audio:" + name);
        AudioSource tmp_source = go.AddComponent<AudioSource>();
        tmp_source.clip = getAudioClip(name);
        tmp_source.loop = true;
        tmp_source.Play();
        GameObject.Destroy(go, time);
        return tmp_source;
    }
}
