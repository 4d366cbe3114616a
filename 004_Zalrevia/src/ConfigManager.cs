/*
 * Saves and loads the six settings held in Gl's conf_ fields, using an EasyIni IniFile on
 * config.ini under the section Config. Each key is the field name without its conf_ prefix.
 * IsExist reports with DX.TRUE or DX.FALSE whether the file is present. ReadIni copies the file's
 * values into Gl, and WriteIni writes Gl's values back and ends with Save.
 */
using System.IO;
using DxLibDLL;
using EasyIni;

namespace Zalrevia
{
    /// <summary>
    /// Keeps the config values of Gl in an ini file in the folder the program runs in.
    /// </summary>
    class ConfigManager
    {
        private const string FILE_NAME = "config.ini";
        private const string SECTION = "Config";

        public static int IsExist()
        {
            // The name has no folder, so it is looked up in the current working directory.
            return File.Exists(FILE_NAME) ? DX.TRUE : DX.FALSE;
        }
        public static void ReadIni()
        {
            // A missing or broken value reads as 0.
            IniFile oIni = new IniFile(FILE_NAME);
            Gl.conf_ShowFPS = oIni.ReadInt(SECTION, "ShowFPS", 0);
            Gl.conf_ShowHit = oIni.ReadInt(SECTION, "ShowHit", 0);
            Gl.conf_AutoBomb = oIni.ReadInt(SECTION, "AutoBomb", 0);
            Gl.conf_Shot = oIni.ReadInt(SECTION, "Shot", 0);
            Gl.conf_Bomb = oIni.ReadInt(SECTION, "Bomb", 0);
            Gl.conf_Special = oIni.ReadInt(SECTION, "Special", 0);
        }
        public static void WriteIni()
        {
            IniFile oIni = new IniFile(FILE_NAME);
            oIni.WriteInt(SECTION, "ShowFPS", Gl.conf_ShowFPS);
            oIni.WriteInt(SECTION, "ShowHit", Gl.conf_ShowHit);
            oIni.WriteInt(SECTION, "AutoBomb", Gl.conf_AutoBomb);
            oIni.WriteInt(SECTION, "Shot", Gl.conf_Shot);
            oIni.WriteInt(SECTION, "Bomb", Gl.conf_Bomb);
            oIni.WriteInt(SECTION, "Special", Gl.conf_Special);
            oIni.Save();
        }
    }
}
