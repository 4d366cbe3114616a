/*
 * Draws the HUD text straight from the shared state in Gl: score and hi-score at the top, shield
 * and bomb gauges at the bottom, and the frame rate.
 */
using DxLibDLL;

namespace Zalrevia
{
    class InfomationManager
    {
        public static void InfoDrawA()
        {
            uint red = DX.GetColor(255, 0, 0);
            uint white = DX.GetColor(255, 255, 255);
            DX.DrawString(165, 5, "SCORE", red);
            // The score is zero-padded to eight digits, so 1234 shows as 00001234.
            DX.DrawString(165, 25, Gl.vScore.ToString("00000000"), white);
            DX.DrawString(400, 5, "HI-SCORE", red);
            DX.DrawString(400, 25, Gl.vHiScore.ToString("00000000"), white);
        }

        public static void InfoDrawB()
        {
            uint red = DX.GetColor(255, 0, 0);
            uint white = DX.GetColor(255, 255, 255);
            uint blue = DX.GetColor(0, 0, 255);

            DX.DrawString(165, 420, "SHIELD", red);
            uint c;
            int sc;
            string str;

            if (Gl.oPlayer == null)
            {
                sc = 0;
                str = new string('>', sc);
                c = blue;
            }
            else
            {
                // The shield shows one '>' per HP, replaced by a red DANGER! while IsNoDefence is
                // 1. HP and Bomb must not be negative, because new string throws on a negative
                // count.
                if (Gl.oPlayer.IsNoDefence == 1)
                {
                    str = "DANGER!";
                    c = red;
                }
                else
                {
                    sc = Gl.oPlayer.HP;
                    str = new string('>', sc);
                    c = blue;
                }
            }
            DX.DrawString(165, 440, str, c);

            DX.DrawString(400, 420, "BOMB", red);

            if (Gl.oPlayer == null)
            {
                sc = 0;
            }
            else
            {
                sc = Gl.oPlayer.Bomb;
            }
            str = new string('*', sc);
            DX.DrawString(400, 440, str, red);
        }

        //FPS表示
        public static void FPSDraw()
        {
            uint white = DX.GetColor(255, 255, 255);
            // Needs Gl.oFPS to be set. The format keeps one decimal place, so 59.94 shows as 59.9
            // and 5 shows as 5.0.
            DX.DrawString(485, 440, Gl.oFPS.FPS.ToString("##0.0"), white);
        }
    }

}
