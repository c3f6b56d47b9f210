using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance is the component already in the loaded scene, so the fields set
/// in the scene are kept; without one it is added to the "/Singleton" object, as
/// CallWhenFinished.Instance does. It does not rely on its own Awake, which subclasses declare.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    GameObject go = GameObject.Find("/Singleton");
                    if (go == null)
                    {
                        go = new GameObject("Singleton");
                    }
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
