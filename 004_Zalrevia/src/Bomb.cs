using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    /// <summary>
    /// pType 1 is the bomb button's bomb, 0 the auto-bomb fired on a hit, which lasts shorter.
    /// </summary>
    class Bomb
    {
        private static int[] aFrames = { 60, 90 };
        private int fFrames;
        private int vCnt = 0;

        public Bomb(int pType)
        {
            fFrames = aFrames[pType];
            DX.PlaySoundMem(Gl.hSndBomb, DX.DX_PLAYTYPE_BACK);
        }
        public void DrawEx()
        {
            // A frame that grows from the middle of the play area to its sides.
            int wR = 8 + (DxC.SCREEN_W / 2 - 8) * vCnt / fFrames;
            int wX = DxC.SCREEN_X + DxC.SCREEN_W / 2;
            int wY = DxC.SCREEN_Y + DxC.SCREEN_H / 2;
            DX.DrawBox(wX - wR, wY - wR, wX + wR, wY + wR, DX.GetColor(255, 255, 255), DX.FALSE);
            vCnt++;
        }
        public int Over
        {
            get { return (vCnt >= fFrames) ? DX.TRUE : DX.FALSE; }
        }
    }
    class BombManager
    {
        /// <summary>
        /// Each frame of the bomb clears every bullet and hurts every enemy on screen by 1.
        /// </summary>
        public static void BombMain()
        {
            if (Gl.oBomb == null)
            {
                return;
            }
            for (int i = 0; i < Gl.BALLETS_MAX; i++)
            {
                Gl.oBallet[i] = null;
            }
            for (int i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                if (Gl.oEnemy[i] != null && Gl.oEnemy[i].Y + Gl.oEnemy[i].Height > DxC.SCREEN_Y)
                {
                    AtariManager.EnemyDamage(i, 1);
                }
            }
            Gl.oBomb.DrawEx();
            if (Gl.oBomb.Over == DX.TRUE)
            {
                Gl.oBomb = null;
            }
        }
    }
}
