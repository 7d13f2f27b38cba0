namespace Modbus_Poll { public static class modbus { } } namespace Ini { public class IniFile { public IniFile(string p) {} } }
namespace Ctrl_Profile.Class { class _X {} }
