using System;
using DxLibDLL;

namespace Zalrevia
{
    /// <summary>
    /// Enemy bullet: BALLET_NORM or BALLET_FAST, moving straight along its angle in radians.
    /// </summary>
    class Ballet : Sprite
    {
        private double fVX;
        private double fVY;
        public Ballet(int pKind, double pX, double pY, double pAngle)
        {
            Handle = Gl.hBallet[pKind];
            // Centred on the point it is fired from.
            X = pX - Width / 2;
            Y = pY - Height / 2;
            double wSpd = (pKind == Gl.BALLET_FAST) ? Gl.SPEED_BALLET_H : Gl.SPEED_BALLET_N;
            fVX = Math.Cos(pAngle) * wSpd;
            fVY = Math.Sin(pAngle) * wSpd;
            Revise = DX.FALSE;
            TopCheck = DX.TRUE;
        }
        public void MoveEx()
        {
            Move(fVX, fVY);
        }
    }
    class BalletManager
    {
        /// <summary>
        /// AIM_SNIPE aims from (pX, pY) at the player and ignores pAngle; AIM_RADIAN fires along
        /// pAngle.
        /// </summary>
        public static void BalletMake(int pKind, int pAim, double pX, double pY, double pAngle)
        {
            // With all slots in use the bullet is dropped.
            int wID = Array.IndexOf(Gl.oBallet, null);
            if (wID == -1)
            {
                return;
            }
            if (pAim == Gl.AIM_SNIPE)
            {
                pAngle = Gl.BalletAtan2(pX, pY);
            }
            Gl.oBallet[wID] = new Ballet(pKind, pX, pY, pAngle);
        }
        public static void BalletMain()
        {
            for (int i = 0; i < Gl.BALLETS_MAX; i++)
            {
                if (Gl.oBallet[i] == null)
                {
                    continue;
                }
                Gl.oBallet[i].MoveEx();
                if (Gl.oBallet[i].Out == DX.TRUE)
                {
                    Gl.oBallet[i] = null;
                }
                else
                {
                    Gl.oBallet[i].Draw();
                }
            }
        }
    }
}
