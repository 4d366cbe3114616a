// Stand-in for the EasyIni library, which no registry serves: an ini file read and written
// through the ini-parser package, with the members that Zalrevia's ConfigManager calls.
using System.IO;
using IniParser;
using IniParser.Model;

namespace EasyIni
{
    public class IniFile
    {
        private readonly string path;
        private readonly IniData data;

        public IniFile(string path)
        {
            this.path = path;
            data = File.Exists(path) ? new FileIniDataParser().ReadFile(path) : new IniData();
        }

        // The value of the key, or defaultValue where it is missing or not a number.
        public int ReadInt(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(data[section][key], out value) ? value : defaultValue;
        }

        public void WriteInt(string section, string key, int value)
        {
            data[section][key] = value.ToString();
        }

        public void Save()
        {
            new FileIniDataParser().WriteFile(path, data);
        }
    }
}
