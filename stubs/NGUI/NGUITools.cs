// Stand-in for NGUI 2.x: NGUITools, the helper functions the game calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A plain field in this stub that starts at 1 on every run, whereas NGUI's soundVolume is a
    /// property kept in PlayerPrefs, so there the setting survives a restart.
    /// </summary>
    public static float soundVolume = 1f;

    static AudioSource mSource;

    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        return PlaySound(clip, volume, 1f);
    }

    // Plays the clip once on a shared source (on the main camera when there is one).
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f)
        {
            return null;
        }
        if (mSource == null)
        {
            Camera cam = Camera.main;
            GameObject go = cam != null ? cam.gameObject : new GameObject("NGUI Sound");
            mSource = go.GetComponent<AudioSource>();
            if (mSource == null)
            {
                mSource = go.AddComponent<AudioSource>();
            }
        }
        mSource.pitch = pitch;
        mSource.PlayOneShot(clip, volume);
        return mSource;
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    // The object's path from its root, e.g. "Root/Panel/Button".
    public static string GetHierarchy(GameObject obj)
    {
        string path = obj.name;
        for (Transform t = obj.transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    // Inclusive of max.
    public static int RandomRange(int min, int max)
    {
        if (min == max)
        {
            return min;
        }
        return Random.Range(min, max + 1);
    }
}
