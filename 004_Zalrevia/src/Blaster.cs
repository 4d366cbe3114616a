/*
 * Keeps a beam between the top of the screen and the player's nose. BlasterMain runs each frame on
 * Gl.oBlaster: it moves, draws and tests the beam, then drops it after FRAMES frames and calls the
 * player's SetNoDefence.
 */
using DxLibDLL;

namespace Zalrevia
{
    /// <summary>
    /// A beam from the player's nose up to the top of the screen, following the player.
    /// </summary>
    class Blaster
    {
        private const int WIDTH = 16;
        private const int FRAMES = 90;
        private double fX;
        private double fY;
        private int vCnt = 0;

        public Blaster(double pX, double pY)
        {
            fX = pX;
            fY = pY;
            DX.PlaySoundMem(Gl.hSndBlaster, DX.DX_PLAYTYPE_BACK);
        }
        public void MoveEx()
        {
            // With no player, the beam stays where it last was.
            if (Gl.oPlayer != null)
            {
                // The beam is centred on the player and ends at the player's top edge: a player at
                // X 100 and Width 32 gives fX 116, so the beam spans x 108 to 124.
                fX = Gl.oPlayer.X + Gl.oPlayer.Width / 2;
                fY = Gl.oPlayer.Y;
            }
            vCnt++;
        }
        public void Draw()
        {
            DX.DrawBox((int)fX - WIDTH / 2, 0, (int)fX + WIDTH / 2, (int)fY, DX.GetColor(120, 220, 255), DX.TRUE);
        }
        public bool Hit(Sprite pObj)
        {
            return AtariManager.HitBox(fX - WIDTH / 2, 0, fX + WIDTH / 2, fY, pObj);
        }
        public int Over
        {
            get { return (vCnt >= FRAMES) ? DX.TRUE : DX.FALSE; }
        }
    }
    class BlasterManager
    {
        /// <summary>
        /// The beam hurts the enemies and erases the bullets it touches; when it ends, the player
        /// cannot shoot for a while.
        /// </summary>
        public static void BlasterMain()
        {
            if (Gl.oBlaster == null)
            {
                return;
            }
            Gl.oBlaster.MoveEx();
            Gl.oBlaster.Draw();
            for (int i = 0; i < Gl.BALLETS_MAX; i++)
            {
                if (Gl.oBallet[i] != null && Gl.oBlaster.Hit(Gl.oBallet[i]))
                {
                    Gl.oBallet[i] = null;
                }
            }
            for (int i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                if (Gl.oEnemy[i] != null && Gl.oBlaster.Hit(Gl.oEnemy[i]))
                {
                    // One damage for each frame of contact, so an enemy under the beam for its
                    // whole life takes up to 90.
                    AtariManager.EnemyDamage(i, 1);
                }
            }
            // Over is tested after the hits, so the last frame still hurts enemies.
            if (Gl.oBlaster.Over == DX.TRUE)
            {
                if (Gl.oPlayer != null)
                {
                    Gl.oPlayer.SetNoDefence();
                }
                Gl.oBlaster = null;
            }
        }
    }
}
