// Stand-in for the CSharpLit library's namespace: the scripts import it and use nothing from it.
namespace CSharpLit
{
	static class Namespace_Marker { }
}
