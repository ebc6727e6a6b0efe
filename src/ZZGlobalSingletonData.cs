/// <summary>One instance of T for the whole run, kept across level loads.</summary>
public class ZZGlobalSingletonData<T> where T : new()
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
