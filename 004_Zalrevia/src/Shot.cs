using System;
using DxLibDLL;

namespace Zalrevia
{
    class Shot : Sprite
    {
        //自機／敵機
        private int fType;
        //移動量
        private double fVX;
        private double fVY;
        //出現
        private int fAppear;
        /// <summary>
        /// Speed per type: 5 for the helicopter shot, 7 for the fighter laser.
        /// </summary>
        private double[] aSpd = new double[2];
        public Shot(int pType, double pX, double pY, double pAngle, int pTopCheck = DX.TRUE)
        {
            aSpd[0] = 5;
            aSpd[1] = 7;
            fType = pType;
            Handle = Gl.hShot[pType];
            X = pX;
            Y = pY;
            fAppear = fType;
            // 270 degrees points straight up in screen coordinates, where y grows downward; 267
            // and 273 give the spread.
            double pHaP = Gl.AngleToRadian(pAngle);
            fVX = Math.Cos(pHaP) * aSpd[fType];
            fVY = Math.Sin(pHaP) * aSpd[fType];
            Revise = DX.FALSE;
            TopCheck = DX.TRUE;
        }
        public void MoveEx()
        {
            //ショット移動
            Move(fVX, fVY);
        }
    }
    class ShotManager
    {
        public static void ShotMake(int pType, double pX, double pY, double pAngle)
        {
            int lpShoot;
            lpShoot = ShotID();
            // With all 50 slots in use the shot is silently dropped.
            if (lpShoot != -1)
            {
                Gl.oShot[lpShoot] = new Shot(pType, pX, pY, pAngle, DX.TRUE);
            }
        }
        public static void ShotMain()
        {
            ShotMove();
            ShotDraw();
        }
        private static void ShotMove()
        {
            for (int lpf0 = 0; lpf0 < 50; lpf0++)
            {
                if (Gl.oShot[lpf0] != null)
                {
                    Gl.oShot[lpf0].MoveEx();
                    // Out is set when the shot leaves the play area, which frees its slot for
                    // reuse.
                    if (Gl.oShot[lpf0].Out == DX.TRUE)
                    {
                        Gl.oShot[lpf0] = null;
                    }
                }
            }
        }
        private static void ShotDraw()
        {
            for (int lpf0 = 0; lpf0 < 50; lpf0++)
            {
                if (Gl.oShot[lpf0] != null)
                {
                    Gl.oShot[lpf0].Draw();
                }
            }
        }
        private static int ShotID()
        {
            int pID;
            int EID = -1;
            for (pID = 0; pID < 50; pID++)
            {
                if (Gl.oShot[pID] == null)
                {
                    EID = pID;
                    break;
                }
            }
            return EID;
        }
    }
}
