/*
 * Provides static Unity helpers for text conversion, finding and destroying children, random
 * picks, time formatting and cloning. It also holds a texture downloader with a cache and a
 * generic keyed manager base. ImageLoader downloads each uid at most once through coroutines and
 * stores results in static maps shared by every instance. It then rebuilds an atlas and broadcasts
 * ImageLoadOK through Messager, and the listener added by init rebroadcasts SetHead with the
 * texture name, which is the uid. GenerateAtlas writes into the atlas that ImageLoader.init looks
 * up, so init must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class MirebexTool {

    public static string bytesToString(byte[] bytes) {
        if(bytes == null) {
            return string.Empty;
        }
        // Strips trailing NUL padding left by fixed-size byte buffers.
        return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
    }

    public static byte[] stringToBytes(string str) {
        return Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// Only direct children are removed. Destroy takes effect after the current frame, so the child
    /// count and indices stay valid for the whole loop.
    /// </summary>
    public static void destroyChild(Transform parent) {
        int cnt = parent.GetChildCount();
        for(int i=0;i<cnt;i++) {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Every direct child whose name matches exactly is destroyed, not just the first; deeper
    /// descendants are left alone.
    /// </summary>
    public static void destroyChild(Transform parent,string name) {
        int cnt = parent.GetChildCount();
        Transform go = null;
        for(int i = 0; i < cnt; i++) {
            go = parent.GetChild(i);
            if(go.name.Equals(name)) {
                UnityEngine.Object.Destroy(go.gameObject);
            }
        }
    }

    public static string GetHierarchy(Transform obj) {
        return NGUITools.GetHierarchy(obj.gameObject);
    }

    /// <summary>
    /// On failure it logs the object's hierarchy path before returning null, so callers still need
    /// a null check.
    /// </summary>
    public static T getParents<T>(Transform go) where T : Component {
        T rt = NGUITools.FindInParents<T>(go.gameObject);
        if(rt == null) {
            Debug.LogError("getParents<T> null " + GetHierarchy(go));
            return null;
        }
        return rt;
    }

    /// <summary>
    /// Collects every matching component below parent, depth-first and excluding parent itself,
    /// then returns the first whose GameObject name matches, or null.
    /// </summary>
    public static T getChild<T>(Transform parent,string name) where T : Component {
        List<T> list = new List<T>();
        getChild<T>(parent, list);
        for(int i=0;i<list.Count;i++) {
            if(list[i].name.Equals(name))
                return list[i];
        }
        return null;
    }

    /// <summary>
    /// Get-or-add: a second call on the same object returns the existing component instead of
    /// adding another.
    /// </summary>
    public static T AddComponent<T>(GameObject go) where T : Component {
        T t = go.GetComponent<T>();
        if(t == null) {
            return go.AddComponent<T>();
        }else
            return t;
    }

    /// <summary>
    /// Every descendant has a Transform, so this finds the first descendant of any kind with the
    /// given name, in the same depth-first order as getChild.
    /// </summary>
    public static Transform getChildTransform(Transform parent,string name) {
        List<Transform> list = new List<Transform>();
        getChild<Transform>(parent, list);
        for(int i = 0; i < list.Count; i++) {
            if(list[i].name.Equals(name))
                return list[i];
        }
        return null;
    }

    /// <summary>
    /// Pre-order recursion: a child's components are appended before those of its own children. A
    /// null parent appends nothing, and the list is appended to, never cleared.
    /// </summary>
    public static void getChild<T>(Transform parent, List<T> list) where T : Component {
        if(parent != null) {
            int cnt = parent.GetChildCount();
            Transform go = null;
            for(int i = 0; i < cnt; i++) {
                go = parent.GetChild(i);
                T[] ts = go.GetComponents<T>();
                if(ts != null) {
                    foreach(T t in ts) {
                        if(t != null)
                            list.Add(t);
                    }
                }
                getChild<T>(go, list);
            }
        }
    }

    public static int getLayer(string name_layer) {
        return LayerMask.NameToLayer(name_layer);
    }

    /// <summary>
    /// Maps NGUI touch id -1 to 0 and -2 to 1; any other id, such as a finger touch, gives -100.
    /// </summary>
    public static int leftOrRight() {
        if(UICamera.currentTouchID == -1) {
            return 0;//左
        }
        if(UICamera.currentTouchID == -2) {
            return 1;//右
        }
        return -100;
    }

    /// <summary>
    /// Callers in this class pass Length-1 as max, so max is treated as inclusive. When max&lt;min
    /// the error is only logged and the call still proceeds.
    /// </summary>
    public static int range(int min, int max) {
        if(max < min) {
            Debug.LogError("max<min");
        }
        return NGUITools.RandomRange(min, max);
    }

    public static int range(int[] vals) {
        return vals[range(0, vals.Length - 1)];
    }
    /// <summary>
    /// Draws until nn distinct values are found, with n capped at the size of the range. For
    /// example, range(1,3,5) caps nn at 3 and returns 1, 2 and 3 in random order.
    /// </summary>
    public static List<int> range(int min, int max, int n) {
        List<int> list = new List<int>();
        int nn = n;
        if(nn > max - min + 1)
            nn = max - min + 1;
        while(list.Count < nn) {
            int val = range(min, max);
            if(!list.Contains(val))
                list.Add(val);
        }
        return list;
    }

    /// <summary>
    ///  0 <= numRequired <=valus.legth
    /// </summary>
    public static int[] rangeChooseSet(int[] vals, int numRequired) {
        // Selection sampling from the end: each element is taken with probability (slots
        // left)/(elements left), and slots fill from the back. For vals {10,20,30} and 2 required:
        // 30 is taken with chance 2/3. If it is skipped, 20 is taken with chance 2/2, and so on.
        // Once the slots left equal the elements left the chance is 1, so every slot gets filled.
        int[] ints = new int[numRequired];
        int randMax = numRequired;
        for(int i=vals.Length;i>0;--i) {
            float prob = (float)randMax / i;
            if(UnityEngine.Random.value <= prob) {
                randMax--;
                ints[randMax] = vals[i - 1];
                if(randMax == 0)
                    break;
            }
        }
        return ints;
    }

    /// <summary>
    /// vals中存储的是每一个中的权值。比如我想要获得下标为2的概率是2/3，那么可以这样写
    /// MirebexTool.rangeChoose(new float[]{ 0.5f,0.5f,5f,0.5f,0.5f,0.5f});
    /// </summary>
    public static float rangeChoose(float[] vals) {
        // Example with weights {1,3}: total 4, and a draw of 2.5 is not below 1, becomes 1.5, is
        // below 3, so index 1 is returned.
        float probTotal = 0f;
        foreach(float prob in vals) {
            probTotal += prob;
        }
        float rand = UnityEngine.Random.value * probTotal;
        for(int i = 0; i < vals.Length; ++i) {
            if(rand < vals[i])
                return i;
            else
                rand -= vals[i];
        }
        // Reached when the draw is not below the last remaining weight, for example when
        // Random.value is exactly 1.
        return vals.Length - 1;
    }

    /// <summary>
    /// Each position is swapped with a random index anywhere in the array, which may be itself.
    /// </summary>
    public static void rangeShuffle(int[] vals) {
        for(int i = 0; i < vals.Length; i++) {
            int val = vals[i];
            int rand = range(0, vals.Length - 1);
            vals[i] = vals[rand];
            vals[rand] = val;
        }
    }

    /// <summary>
    /// Clears parent even when go is null. Local scale is kept; only position and rotation are
    /// reset.
    /// </summary>
    public static void setSwing(Transform go, Transform parent) {
        destroyChild(parent);
        if(go == null)
            return;
        go.parent = parent;
        go.localPosition = Vector3.zero;
        go.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// Parsing ignores case. A non-enum T logs and returns default(T) without parsing.
    /// </summary>
    public static T stringToEnum<T>(string val) {
        if(!typeof(T).IsEnum) {
            Debug.LogError("T is not Enum!!!");
            return default(T);
        }
        return (T)Enum.Parse(typeof(T), val, true);
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss; 3725 gives "01:02:05". Hours are not capped, so 360000 seconds
    /// gives "100:00:00".
    /// </summary>
    public static string countDown(int _miao) {
        int hh = _miao / 3600;
        string shh = hh < 10 ? "0" + hh : hh.ToString();
        int mm = _miao % 3600 / 60;
        string smm = mm < 10 ? "0" + mm : mm.ToString();
        int ss = _miao % 60;
        string sss = ss < 10 ? "0" + ss : ss.ToString();
        return shh + ":" + smm + ":" + sss;
    }

    /// <summary>
    /// 生成图集
    /// </summary>
    public static UIAtlas GenerateAtlas(List<Texture2D> images) {
        // PackTextures resizes this 1x1 texture to hold all images with no padding and returns
        // each image's rect in 0..1 texture coordinates.
        var texture = new Texture2D(1, 1);
        var rects = texture.PackTextures(images.ToArray(), 0);
        var mat = new Material(Shader.Find("Unlit/Transparent Colored"));
         mat.SetTexture("_MainTex",texture);
        // Sprites are appended to the shared atlas from ImageLoader; existing sprites are not
        // removed.
        UIAtlas atlas = ImageLoader.Instance.atlasFBHead;
        atlas.spriteMaterial = mat;
        // TexCoords matches the normalized rects from PackTextures; switching to Pixels afterwards
        // lets the atlas hold the sprites in pixel units.
        atlas.coordinates = UIAtlas.Coordinates.TexCoords;
        for(int i = 0; i < rects.Length; i++) {
            var sprite = new UIAtlas.Sprite();
            sprite.name = images[i].name;
            var rect = rects[i];
            sprite.inner = rect;
            sprite.outer = rect;
            atlas.spriteList.Add(sprite);
            atlas.MarkAsDirty();
        }
        atlas.coordinates = UIAtlas.Coordinates.Pixels;
        return atlas;
    }

    public static T Clone<T>(T _t) where T : Component {
        return UnityEngine.Object.Instantiate(_t) as T;
    }

    /// <summary>
    /// The clone is parented under the source object itself.
    /// </summary>
    public static T Clone<T>(GameObject _go) where T : Component {
        return Clone<T>(_go, _go.transform);
    }

    public static T Clone<T>(GameObject _go, Transform parent) where T : Component {
        GameObject go = UnityEngine.GameObject.Instantiate(_go) as GameObject;
        if(go != null) {
            // Setting parent keeps the world position, so the source's local position, rotation
            // and scale are copied afterwards. The clone is activated even if the source was
            // inactive.
            go.transform.parent = parent;
            go.transform.localPosition = _go.transform.localPosition;
            go.transform.localRotation = _go.transform.localRotation;
            go.transform.localScale = _go.transform.localScale;
            go.layer = _go.layer;
            go.SetActive(true);
        }
        return go.GetComponent<T>();
    }


    public static bool isDebugPlat() {
        return Application.platform == RuntimePlatform.WindowsEditor;
    }

    public static bool isPlatformWeb() {
        return Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;
    }

    /// <summary>
    /// 去除头部 A_
    /// </summary>
    public static string get_name(string val) {
        string[] strs = val.Split('_');
        string rt = val;
        if(strs.Length > 1) {
            rt = rt.Substring(strs[0].Length + 1);
        }
        return rt;
    }
}
public class ImageLoader : Singleton<ImageLoader> {

    /// <summary>
    /// Static maps keyed by uid: downloaded textures, display names, and flags for downloads
    /// started but not finished.
    /// </summary>
    private static MultiDictionary<string, UnityEngine.Texture2D> texMap = new MultiDictionary<string, UnityEngine.Texture2D>();
    private static MultiDictionary<string, string> nameMap = new MultiDictionary<string, string>();
    private static MultiDictionary<string, byte> prepareMap = new MultiDictionary<string, byte>();
    private static Callback<string, Texture2D> cl;
    public UIAtlas atlasFBHead;

    /// <summary>
    /// Clears only the in-progress flags, which allows another attempt; cached textures and names
    /// stay.
    /// </summary>
    public void reset() {
        prepareMap.Clear();
    }

    public bool hasTex(string uid) {
        return texMap.ContainsKey(uid);
    }

    public bool wasPrepare(string uid) {
        return prepareMap.ContainsKey(uid);
    }

    /// <summary>
    /// A uid already flagged returns at once, so a failed download is not retried until reset.
    /// </summary>
    public void load(string url, string uid,string fbname) {
        if(wasPrepare(uid)) {
            Debug.Log("已经尝试下载，无需重复下载" + uid);
            return;
        }
        prepareMap.Add(uid, 1);
        Debug.Log("开始尝试下载" + uid);
        StartCoroutine(_loadImage(url, uid,fbname));
    }

    public string getName(string fbid) {
        return nameMap.FindOne(fbid);
    }

    public void init() {
        // Requires a root GameObject named FBAtlas with a UIAtlas component.
        atlasFBHead = GameObject.Find("/FBAtlas").GetComponent<UIAtlas>();
        Messager.AddListener<string, Texture2D>(MainEType.ImageLoadOK.ToString(), (name, texture) => {
            Messager.Broadcast(MainEType.SetHead.ToString(), texture.name);
        });
    }

    IEnumerator _getImage(string url, string uid, string fbname) {
        WWW _www = new WWW(url);
         yield return _www;
        // Only a non-empty response is cached and announced; otherwise the uid stays flagged and
        // nothing is broadcast.
        if(_www.isDone && _www.bytes.Length > 0) {
            Texture2D _tex = _www.texture;
            _tex.name = uid;
            texMap.Add(uid, _tex);
            nameMap.Add(uid, fbname);
            prepareMap.Remove(uid);
            // The atlas is rebuilt from every cached texture, not just the new one.
            CreatAtlas.CreatAtlasFromTex(texMap.ValueOneList);
            Debug.Log("ImageLoader:start _getImage ok:" + uid);
            Messager.Broadcast(MainEType.ImageLoadOK.ToString(), fbname, _tex);
        }
    }

    IEnumerator _loadImage(string url, string uid, string fbname) {
        // A cached texture is announced right away without downloading; an empty url with no cache
        // does nothing.
        if(texMap.ContainsKey(uid)) {
            Messager.Broadcast(MainEType.ImageLoadOK.ToString(), fbname, texMap.FindOne(uid));
            yield return 0;
        }
        else if(url != string.Empty) {
            StartCoroutine(_getImage(url, uid,fbname));
        }
    }
}
/// <summary>
/// Base for keyed stores over a MultiDictionary; subclasses define how values are added, removed
/// and looked up.
/// </summary>
public abstract class Manager<TKey, TValue> {

    public MultiDictionary<TKey, TValue> dic = new MultiDictionary<TKey, TValue>();

    protected Manager() { }

    public int Count {
        get { return dic.Count; }
    }

    protected void Add(TKey key, TValue t) {
        dic.Add(key, t);
    }

    protected void Remove(TKey key) {
        dic.Remove(key);
    }

    protected void clear() {
        dic.Clear();
        // After this dic is null, so Count, Add and lookups cannot be used until dic is assigned
        // again.
        dic = null;
    }

    protected TValue getTValue(TKey key) {
        return dic.FindOne(key);
    }

    /// <summary>
    /// Removes by key, unlike the abstract overload that removes by value.
    /// </summary>
    public void removeEntry(TKey key) {
        Remove(key);
    }


    public abstract void addEntry(TValue t);

    public abstract void removeEntry(TValue t);

    public abstract TValue getEntry(TKey key);
}
