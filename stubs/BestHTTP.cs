// Stand-in for the HTTP library's namespace: the scripts import it and use nothing from it.
namespace BestHTTP
{
	static class Namespace_Marker { }
}
