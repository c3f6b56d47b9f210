// Stand-in for Unity 4's Standard Assets "Image Effects": the effects only log when they are added;
// nothing is rendered.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    void Awake()
    {
        Debug.Log("[ImageEffects] " + GetType().Name + " added");
    }
}

public class PostEffectsBase : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("[ImageEffects] " + GetType().Name + " added");
    }
}

public class GrayscaleEffect : ImageEffectBase
{
}

public class SepiaToneEffect : ImageEffectBase
{
}

public class TwirlEffect : ImageEffectBase
{
    public Vector2 radius;
    public float angle;
    public Vector2 center;
}

public class Fisheye : PostEffectsBase
{
    public float strengthX;
    public Shader fishEyeShader;
}

public class Vignetting : PostEffectsBase
{
    public float intensity;
}
