using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    /// <summary>
    /// Kinds: 0 to 5 air zako by rank, 6 to 8 the stage table's ground zako, 9 the item carrier,
    /// 10 and 11 big zako, 12 and 13 middle bosses, 14 to 18 the stage bosses. Each table below
    /// is indexed by kind.
    /// </summary>
    class Enemy : Sprite
    {
        //画像（Gl.hEnemyの番号）
        private static int[] aImage = { 0, 1, 2, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        //耐久力
        private static int[] aHP = { 1, 1, 2, 2, 3, 3, 3, 4, 5, 4, 15, 20, 80, 100, 200, 230, 260, 290, 320 };
        //得点
        private static int[] aScore = { 100, 100, 150, 150, 200, 200, 300, 400, 500, 500, 2000, 3000,
                                        10000, 10000, 30000, 35000, 40000, 45000, 50000 };
        //射撃間隔（EnemyClassの順）
        private static int[] aShotInterval = { 90, 60, 40, 30 };

        private int fKind;
        private int fAttr;
        private int fClass;
        private int fHP;
        private int fCanShot;
        private int fTopCheck;
        private double fVX = 1;
        private int vCnt = 0;
        //アイテム持ち
        public int haveItem;

        public Enemy(int pKind, double pX, double pY, int pCanShot, int pTopCheck)
        {
            fKind = pKind;
            Handle = Gl.hEnemy[aImage[pKind]];
            X = pX;
            Y = pY;
            fHP = aHP[pKind];
            fCanShot = pCanShot;
            fAttr = (pKind >= 6 && pKind <= 8) ? Gl.ATTR_GROUND : Gl.ATTR_AIR;
            if (pKind < 10)
            {
                fClass = Gl.CLASS_ZAKO;
            }
            else if (pKind < 12)
            {
                fClass = Gl.CLASS_BIGZAKO;
            }
            else if (pKind < 14)
            {
                fClass = Gl.CLASS_MIDDLEBOSS;
            }
            else
            {
                fClass = Gl.CLASS_BOSS;
            }
            haveItem = (pKind == 9) ? 1 : 0;
            Revise = DX.FALSE;
            // The top check starts once the enemy is in the play area, so one that enters from
            // above is not out on its first frames.
            fTopCheck = pTopCheck;
            TopCheck = DX.FALSE;
        }
        public void MoveEx()
        {
            vCnt++;
            if (fAttr == Gl.ATTR_GROUND)
            {
                // Ground enemies ride the background, which scrolls one pixel a frame.
                Move(0, 1);
            }
            else if (fClass == Gl.CLASS_ZAKO)
            {
                // Kinds 3 to 5 steer toward the player; the carrier comes down slower.
                double wVX = 0;
                if (fKind >= 3 && fKind <= 5 && Gl.oPlayer != null)
                {
                    wVX = (Gl.oPlayer.X > X) ? 1 : -1;
                }
                Move(wVX, (fKind == 9) ? 2 : Gl.SPEED_AIRZAKO);
            }
            else if (fClass == Gl.CLASS_BIGZAKO)
            {
                Move(0, Gl.SPEED_BIGZAKO);
            }
            else if (Y < 40)
            {
                // Bosses come down to y 40, then sway from side to side in the play area.
                Move(0, 1);
            }
            else
            {
                if (X + fVX < DxC.SCREEN_X || X + Width + fVX > DxC.SCREEN_X + DxC.SCREEN_W)
                {
                    fVX = -fVX;
                }
                Move(fVX, 0);
            }
            if (Y >= DxC.SCREEN_Y)
            {
                TopCheck = fTopCheck;
            }
            // Higher ranks shoot more often.
            if (fCanShot == 1 && vCnt % (aShotInterval[fClass] - Gl.vRank * 2) == 0)
            {
                Fire();
            }
        }
        private void Fire()
        {
            double wX = X + Width / 2;
            double wY = Y + Height / 2;
            int wKind = (Gl.vRank >= 5) ? Gl.BALLET_FAST : Gl.BALLET_NORM;
            // Zako aim at the player; the others take turns between aiming and a spread of
            // five bullets downward.
            if (fClass == Gl.CLASS_ZAKO || (vCnt / aShotInterval[fClass]) % 2 == 0)
            {
                BalletManager.BalletMake(wKind, Gl.AIM_SNIPE, wX, wY, 0);
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    BalletManager.BalletMake(Gl.BALLET_NORM, Gl.AIM_RADIAN, wX, wY, Gl.PI / 2 + Gl.rang(0.8));
                }
            }
        }
        public int ATTR
        {
            get { return fAttr; }
        }
        public int EnemyClass
        {
            get { return fClass; }
        }
        public int Score
        {
            get { return aScore[fKind]; }
        }
        public int HP
        {
            get { return fHP; }
            set { fHP = value; }
        }
    }
}
