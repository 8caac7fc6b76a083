// Namespaces the scripts import that hold nothing they use yet; each needs one type to exist.
namespace GameServer.Script.Model.DataModel { static class Namespace_Marker { } }
namespace Model.ConfigModel { static class Namespace_Marker { } }
namespace SysDefine { static class Namespace_Marker { } }
namespace Hamster.Module { static class Namespace_Marker { } }
namespace Protocol { static class Namespace_Marker { } }
