/// <summary>
/// Holder of one plain object: Instance stays null until it is assigned.
/// </summary>
public class SingletonT<T> where T : class
{
    public static T Instance { get; set; }
}
