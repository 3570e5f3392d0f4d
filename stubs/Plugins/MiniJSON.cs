// Stand-in for the MiniJSON plug-in, which StorePage imports; nothing in it is called.
namespace MiniJSON
{
	public static class Json
	{
	}
}
