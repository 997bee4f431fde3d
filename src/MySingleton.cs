/// <summary>
/// One plain object of type T, made on first use.
/// </summary>
public class MySingleton<T> where T : new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
