/*
 * Starts the application: reads settings when ConfigManager finds a config file, otherwise sets
 * default display flags and button bits. It then creates the MainDX instance in Gl.oMainDX and
 * runs the startup form as the Windows Forms message loop.
 */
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
            if (ConfigManager.IsExist() == DxLibDLL.DX.TRUE)
            {
                ConfigManager.ReadIni();
            }
            else
            {   //コンフィグファイルがなければ初期値代入
                Gl.conf_ShowFPS = DxLibDLL.DX.FALSE;
                Gl.conf_ShowHit = DxLibDLL.DX.FALSE;
                Gl.conf_AutoBomb = DxLibDLL.DX.FALSE;
                Gl.conf_Shot = DxLibDLL.DX.PAD_INPUT_A;
                Gl.conf_Bomb = DxLibDLL.DX.PAD_INPUT_B;
                Gl.conf_Special = DxLibDLL.DX.PAD_INPUT_C;
            }
            Gl.oMainDX = new MainDX();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmStartup());
        }
    }
}
