/// <summary>
/// Plain-object singleton, made with new T() on first use.
/// </summary>
public class SingletonManager<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
