using System;
using System.Windows.Forms;

namespace Zalrevia
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Not used below; the config presence check and read go through ConfigManager.
            string strConfigFile = "ZALREVIA";
            if (ConfigManager.IsExist() == DxLibDLL.DX.TRUE)
            {
                ConfigManager.ReadIni();
            }
            else
            {   //コンフィグファイルがなければ初期値代入
                Gl.conf_ShowFPS = DxLibDLL.DX.FALSE;
                Gl.conf_ShowHit = DxLibDLL.DX.FALSE;
                Gl.conf_AutoBomb = DxLibDLL.DX.FALSE;
                // Default button bits for shot, bomb and special, tested against
                // GetJoypadInputState.
                Gl.conf_Shot = 0x0010;
                Gl.conf_Bomb = 0x0020;
                Gl.conf_Special = 0x0040;
            }
            Gl.oMainDX = new MainDX();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The game loop is entered from the startup form through Gl.oMainDX, not from here.
            Application.Run(new frmStartup());
        }
    }
}
