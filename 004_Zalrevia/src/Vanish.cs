/*
 * Explosion sprites that step through three images and then mark themselves for removal.
 * VanishManager keeps ordinary explosions in the Gl.oVanish slots, where they drift down a pixel a
 * frame. It also keeps two single objects, the player's explosion and a BossExplode, which are
 * drawn but never moved. When either single object finishes, it sets Gl.vFade to 255, starting the
 * fade that ends the stage in MainDX.
 */
using DxLibDLL;

namespace Zalrevia
{
    class Vanish : Sprite
    {
        private int vGraphLev;
        private int fErase;
        // The three images drawn in turn; BossExplode puts Gl.hBossExplode here.
        protected int[] aGraph = Gl.hVanish;
        public Vanish(double pX, double pY)
        {
            vGraphLev = 0;
            fErase = DX.FALSE;
            X = pX;
            Y = pY;
            Revise = DX.FALSE;
            TopCheck = DX.TRUE;
        }
        public void DrawEx()
        {
            DX.DrawGraph((int)X, (int)Y, aGraph[vGraphLev], DX.TRUE);
            // Images change on frames where game time is a multiple of 5, so each shows for 5
            // calls except the first, e.g. a first draw at time 13 shows image 0 at 13 to 15, then
            // image 1 from 16 to 20.
            if (Gl.vGameTime % 5 == 0)
            {
                vGraphLev++;
                // Removed after the third frame is shown, not after a fourth, so aGraph is only
                // ever indexed 0 to 2.
                if (vGraphLev > 2)
                {
                    fErase = DX.TRUE;
                }
            }
        }
        /// <summary>
        /// Revise is off, so drifting past the bottom edge flags Out and VanishMove drops the
        /// explosion early.
        /// </summary>
        public void MoveEx()
        {
            Move(0, 1);
        }
        public int BeErase
        {
            get { return fErase; }
        }
    }
    class VanishManager
    {
        public static void VanishMake(int pX, int pY)
        {
            int lpV;
            lpV = VanishID();
            // With all VANISHES_MAX slots in use the explosion is silently dropped.
            if (lpV != -1)
            {
                Gl.oVanish[lpV] = new Vanish(pX, pY);
            }
        }
        /// <summary>
        /// Only one player explosion exists; a new call replaces any that is still running.
        /// </summary>
        public static void PlayerVanishMake(int pX, int pY)
        {
            Gl.oPlayerVanish = new Vanish(pX, pY);
        }
        public static void BossExplodeMake(int pX, int pY)
        {
            Gl.oBossExplode = new BossExplode(pX, pY);
        }
        public static void VanishMain()
        {
            VanishMove();
            VanishDraw();
        }
        private static void VanishMove()
        {
            for (int lpf0 = 0; lpf0 < Gl.VANISHES_MAX; lpf0++)
            {
                if (Gl.oVanish[lpf0] != null)
                {
                    Gl.oVanish[lpf0].MoveEx();
                    if (Gl.oVanish[lpf0].Out == DX.TRUE)
                    {
                        Gl.oVanish[lpf0] = null;
                    }
                }
            }
        }
        private static void VanishDraw()
        {
            for (int lpf0 = 0; lpf0 < Gl.VANISHES_MAX; lpf0++)
            {
                if (Gl.oVanish[lpf0] != null)
                {
                    Gl.oVanish[lpf0].DrawEx();
                    if (Gl.oVanish[lpf0].BeErase == DX.TRUE)
                    {
                        Gl.oVanish[lpf0] = null;
                    }
                }
            }
            // Removing the finished explosion and setting vFade together makes GameMain start its
            // fade on its next call.
            if (Gl.oPlayerVanish != null)
            {
                Gl.oPlayerVanish.DrawEx();
                if (Gl.oPlayerVanish.BeErase == DX.TRUE)
                {
                    Gl.oPlayerVanish = null;
                    Gl.vFade = 255;
                }
            }
            if (Gl.oBossExplode != null)
            {
                Gl.oBossExplode.DrawEx();
                if (Gl.oBossExplode.BeErase == DX.TRUE)
                {
                    Gl.oBossExplode = null;
                    Gl.vFade = 255;
                }
            }
        }
        private static int VanishID()
        {
            int i;
            int wID = -1;
            for (i = 0; i < Gl.VANISHES_MAX; i++)
            {
                if (Gl.oVanish[i] == null)
                {
                    wID = i;
                    break;
                }
            }
            return wID;
        }
    }
}
