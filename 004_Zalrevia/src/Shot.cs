/*
 * Shots are sprites with a fixed velocity, kept by ShotManager in the fixed-size Gl.oShot slot
 * array. ShotMake fills the lowest free slot. Each frame ShotMain moves every live shot, frees the
 * slots of those flagged Out, then draws the rest, so a shot leaving this frame is never drawn.
 */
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
        /// Speed per shot type, filled in the constructor and indexed by fType, the same index that
        /// picks the image from Gl.hShot.
        /// </summary>
        private double[] aSpd = new double[2];
        public Shot(int pType, double pX, double pY, double pAngle, int pTopCheck = DX.TRUE)
        {
            aSpd[Gl.SHOT_NORM] = Gl.SPEED_SHOT;
            aSpd[Gl.SHOT_LASER] = Gl.SPEED_LASER;
            fType = pType;
            Handle = Gl.hShot[pType];
            X = pX;
            Y = pY;
            fAppear = fType;
            // For example, 270 degrees gives cos 0 and sin -1, so the velocity is (0, -speed):
            // straight up the screen.
            double wRad = Gl.AngleToRadian(pAngle);
            fVX = Math.Cos(wRad) * aSpd[fType];
            fVY = Math.Sin(wRad) * aSpd[fType];
            // With Revise off the shot is never clamped, so Move flags it Out once it crosses an
            // edge.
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
            // With all SHOTS_MAX slots in use the shot is silently dropped.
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
            for (int lpf0 = 0; lpf0 < Gl.SHOTS_MAX; lpf0++)
            {
                if (Gl.oShot[lpf0] != null)
                {
                    Gl.oShot[lpf0].MoveEx();
                    if (Gl.oShot[lpf0].Out == DX.TRUE)
                    {
                        Gl.oShot[lpf0] = null;
                    }
                }
            }
        }
        private static void ShotDraw()
        {
            for (int lpf0 = 0; lpf0 < Gl.SHOTS_MAX; lpf0++)
            {
                if (Gl.oShot[lpf0] != null)
                {
                    Gl.oShot[lpf0].Draw();
                }
            }
        }
        /// <summary>
        /// Linear search returning the lowest null index, so freed slots are reused from the front.
        /// </summary>
        private static int ShotID()
        {
            int i;
            int wID = -1;
            for (i = 0; i < Gl.SHOTS_MAX; i++)
            {
                if (Gl.oShot[i] == null)
                {
                    wID = i;
                    break;
                }
            }
            return wID;
        }
    }
}
