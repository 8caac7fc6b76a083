// Namespaces the scripts import that hold nothing they use yet.
namespace GameServer.Script.Model.DataModel { }
namespace Model.ConfigModel { }
namespace SysDefine { }
namespace Hamster.Module { }
namespace Protocol { }
