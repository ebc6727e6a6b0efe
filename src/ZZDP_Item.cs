/// <summary>
/// An owned item: its category, resource key, grade and stacked count.
/// </summary>
public class ZZDP_Item
{
	public string Category;
	public string ResourceName;
	public int Grade;
	public int Count;
}
