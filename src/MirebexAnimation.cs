/*
 * Plays clips on the object's legacy Animation component and runs a callback once the tracked clip
 * has finished. setDelegate stores a callback and an argument per clip name and makes that clip
 * the tracked one in nameClip, while playAnimation marks a clip as started in startDic. Update
 * polls every frame. When the tracked clip is marked started and the component is no longer
 * playing, it hides or destroys the object as configured, invokes the callback, clears the started
 * mark and, by default, drops the callback. init must run first, because it assigns animationP.
 */
using System;
using UnityEngine;

public class MirebexAnimation : MirebexControl
{
    [HideInInspector]
    public Animation animationP;
    /// <summary>
    /// 默认情况，hide
    /// </summary>
    public bool defaultHide;
    /// <summary>
    /// When set, a finished clip destroys the parent object, or this object itself if it has no
    /// parent.
    /// </summary>
    public bool autoDestroyParent;

    /// <summary>
    /// EventDelegate 就一次
    /// </summary>
    [SerializeField()]
    private bool _autoDestroyDelegate;
    public bool AutoDestroyDelegate
    {
        get
        {
            return _autoDestroyDelegate;
        }
        set
        {
            _autoDestroyDelegate = value;
        }
    }

    public string nameClip;
    /// <summary>
    /// clip名字,delegate
    /// </summary>
    public MultiDictionary<string, dicDelegate> delegateDic = new MultiDictionary<string, dicDelegate>();
    /// <summary>
    /// clip名字,object
    /// </summary>
    public MultiDictionary<string, object> objectDic = new MultiDictionary<string, object>();

    /// <summary>
    /// Maps a clip name to whether playAnimation has started it and Update has not yet handled its
    /// end.
    /// </summary>
    public MultiDictionary<string, bool> startDic = new MultiDictionary<string, bool>();

    public void setDelegate(string name, dicDelegate _delegate, object o)
    {
        nameClip = name;
        delegateDic.Add(name, _delegate);
        objectDic.Add(name, o);
    }
    /// <summary>
    /// 在动画结束调用
    /// </summary>
    /// <param name="_delegate"></param>
    public void setDelegate(dicDelegate _delegate, object o)
    {
        // Uses the component's default clip; with none set, nothing is stored and an error is
        // logged.
        if (animationP.clip != null)
        {
            setDelegate(animationP.clip.name, _delegate, o);
        }
        else
        {
            Debug.LogError("animationP.clip  null");
        }
    }
    public void setDelegate(dicDelegate _delegate)
    {
        setDelegate(_delegate, null);
    }
    public void setDelegate(string name, dicDelegate _delegate)
    {
        setDelegate(name, _delegate, null);
    }

    public void actionDelegate()
    {
        dicDelegate d = delegateDic.FindOne(nameClip);
        if (d != null)
        {
            // The object stored for the same clip is passed to the callback, null when one of the
            // shorter overloads was used.
            d.Invoke(objectDic.FindOne(nameClip));
        }
    }

    public override void init()
    {
        base.init();
        animationP = animation;
        if (defaultHide)
        {
            show(false);
        }
        // Forces this back to true, whatever value was serialized.
        AutoDestroyDelegate = true;
    }

    private void Update()
    {
        // Only nameClip is polled, so a clip that setDelegate has not made the tracked one never
        // reaches this block.
        if (startDic.FindOne(nameClip))
        {
            // Copied before actionDelegate runs, because a callback that calls setDelegate changes
            // nameClip; the flag and removal below still target the clip that finished.
            string playedClip = nameClip;
            if (!animationP.isPlaying)
            {
                if (defaultHide)
                {
                    show(false);
                }
                if (autoDestroyParent)
                {
                    if (transform.parent == null)
                    {
                        UnityEngine.Object.Destroy(transform.gameObject);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(transform.parent.gameObject);
                    }
                }
                actionDelegate();
                startDic.Add(playedClip, false);
                if (AutoDestroyDelegate)
                {
                    delegateDic.Remove(playedClip);
                }
            }
        }
    }
    /// <summary>
    /// 停止指定的动画
    /// </summary>
    /// <param name="name"></param>
    public void StopAnimation(string name)
    {
        animationP.Stop(name);
    }

    public void StopAnimation()
    {
        animationP.Stop();
    }

    /// <summary>
    /// play上次的一套完全体
    /// </summary>
    private void playAnimation()
    {
        if (animationP.clip != null)
        {
            if (defaultHide)
            {
                show(true);
            }
            startDic.Add(animationP.clip.name, true);
            animationP.Play();
        }
        else
        {
            Debug.LogError("animationP.clip  null");
        }
    }
    /// <summary>
    /// play制定播放动画
    /// </summary>
    /// <param name="name"></param>
    private void playAnimation(string name)
    {
        // Unlike the default-clip overload, this one does not call show(true) when defaultHide is
        // set.
        startDic.Add(name, true);
        animationP.Play(name);
    }

    /// <summary>
    /// 播放上次的一套完全体,stop表示是否自动终止其他在播放的动画
    /// </summary>
    /// <param name="stop"></param>
    public void playAnimation(bool stop)
    {
        if (stop)
        {
            StopAnimation();
        }
        playAnimation();
    }

    /// <summary>
    /// 播放制定播放动画,stop表示是否自动全部终止其他在播放的动画
    /// </summary>
    /// <param name="name"></param>
    /// <param name="stop"></param>
    public void playAnimation(string name, bool stop)
    {
        if (stop)
        {
            StopAnimation();
        }
        playAnimation(name);
    }
}
