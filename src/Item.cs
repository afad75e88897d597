// A song: path is its id.
public class Item
{
	public string path;
	public string name;
	public string group;
	public SONGTYPE type;
	public int diamonds;
}
