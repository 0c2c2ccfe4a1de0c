/// <summary>
/// Plain (non-component) handler singleton: the one instance of T is made on first use.
/// </summary>
public class DefaultHandler<T> where T : class, new()
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
			}
			return instance;
		}
	}
}
