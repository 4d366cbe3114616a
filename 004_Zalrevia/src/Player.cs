/*
 * Models the player craft. Each frame, MoveEx reads pad 1 once to fire, launch a blaster or a
 * bomb, and move. The craft keeps its HP, bomb stock, power level and frame countdowns.
 * PlayerManager makes the per-frame calls on Gl.oPlayer, skipping them when it is null, and
 * handles damage through HitProcess. The no-defence countdown from SetNoDefence blocks firing and
 * makes any hit fatal; the invincibility countdown after HP loss ignores hits; both make the
 * sprite blink.
 */
using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    class Player : Sprite
    {
        //ヘリコプター／戦闘機
        private int fType = 0;
        //体力
        private int fHP = 0;
        //パワーアップ状態
        private int fPow = 0;
        //ボム
        private int fBomb = 0;

        //ショットカウンタ
        private int vShotCnt = 0;
        //無敵カウンタ
        private int vInvincibleCnt = 0;
        //反撃停止カウンタ
        private int vNoDefenceCnt = 0;
        //ブラスター使用カウンタ
        private int vBlasterCnt = 0;
        //連射間隔
        private int[] aRapid = new int[2] { 16, 8 };

        /// <summary>
        /// Handle must be set before X and Y, because its setter supplies the size behind Width and
        /// Height. For example, a 32-pixel image is centred at X = 160 + 160 - 16 = 304 and sits on
        /// the bottom edge; Revise TRUE keeps it clamped there.
        /// </summary>
        public Player(int pType, int pTopCheck = DX.TRUE)
        {
            this.fType = pType;
            Handle = Gl.hPlayer[fType];
            fPow = 0;
            X = DxC.SCREEN_X + DxC.SCREEN_W / 2 - Width / 2;
            Y = DxC.SCREEN_H - Height;
            //ショットカウンタ
            vShotCnt = 0;
            //体力
            fHP = 3;
            //ボム
            fBomb = 3;
            Revise = DX.TRUE;
            TopCheck = pTopCheck;
        }
        /// <summary>
        /// vShotCnt counts frames, wrapping at 9999; while the button is held, a shot fires only on
        /// multiples of aRapid[fType], i.e. every 16 frames for type 0 and every 8 for type 1.
        /// </summary>
        public void MoveEx()
        {
            double wVX = 0, wVY = 0;
            vShotCnt = (vShotCnt + 1) % 9999;
            int pad = DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1);
            //射撃
            if ((pad & Gl.conf_Shot) != 0)
            {
                if (vShotCnt % aRapid[fType] == 0)
                {
                    Fire();
                }
            }
            //ブラスター
            if ((pad & Gl.conf_Special) != 0)
            {
                // Needs no active blaster, at least 2 HP so the 1 HP cost can't empty it, and no
                // invincibility; each use raises vBlasterCnt (capped at 9), lengthening later
                // no-defence periods.
                if ((Gl.oBlaster == null) && (fHP > 1) && (vInvincibleCnt <= 0))
                {
                    fHP--;
                    vBlasterCnt++;
                    if (vBlasterCnt > 9)
                    {
                        vBlasterCnt = 9;
                    }
                    Gl.oBlaster = new Blaster(X + Width / 2, Y);
                }
            }
            //ボム
            if ((pad & Gl.conf_Bomb) != 0)
            {
                // Only one bomb object exists at a time; a manual bomb passes 1 where the
                // automatic one in HitProcess passes 0.
                if ((Gl.oBomb == null) && (fBomb > 0))
                {
                    fBomb--;
                    Gl.vNoBombFlag = DX.FALSE;
                    Gl.oBomb = new Bomb(1);
                }
            }

            //移動
            if ((pad & DX.PAD_INPUT_UP) != 0)
            {
                // Later checks overwrite earlier ones, so down beats up and right beats left;
                // diagonals move at full speed on both axes.
                wVY = -Gl.SPEED_PLAYER;
            }
            if ((pad & DX.PAD_INPUT_DOWN) != 0)
            {
                wVY = Gl.SPEED_PLAYER;
            }
            if ((pad & DX.PAD_INPUT_LEFT) != 0)
            {
                wVX = -Gl.SPEED_PLAYER;
            }
            if ((pad & DX.PAD_INPUT_RIGHT) != 0)
            {
                wVX = Gl.SPEED_PLAYER;
            }
            Move(wVX, wVY);
            //無敵カウントダウン
            if (vInvincibleCnt > 0)
            {
                vInvincibleCnt--;
            }
            //反撃停止カウントダウン
            if (vNoDefenceCnt > 0)
            {
                vNoDefenceCnt--;
            }
        }
        /// <summary>
        /// Firing is suppressed during no-defence. aShotNum[fPow] is the last shot index, so power
        /// 0 gives one shot and power 1 gives three, at offsets 0, -7 and +7 from the centre, each
        /// shifted 6 left.
        /// </summary>
        private void Fire()
        {
            int[] aShotNum = new int[2] { 0, 2 };
            double[] adAngleX = new double[3] { 0, -3, 3 };
            int[] awAngleVal = new int[3] { 0, -7, 7 };
            int[] awRevise = new int[2] { 12, 24 };

            if (vNoDefenceCnt > 0)
            {
                return;
            }

            if (fType == Gl.PLAYER_HELI)
            {
                DX.PlaySoundMem(Gl.hSndShot[0], DX.DX_PLAYTYPE_BACK);
            }
            else
            {
                DX.PlaySoundMem(Gl.hSndShot[1], DX.DX_PLAYTYPE_BACK);
            }
            for (int lpf0 = 0; lpf0 <= aShotNum[fPow]; lpf0++)
            {
                double wX = X + Width / 2 + awAngleVal[lpf0] - 6;
                double wY = Y - awRevise[fType];
                if (fType == Gl.PLAYER_HELI)
                {
                    // 270 degrees points straight up because screen Y grows downward; type 0
                    // spreads its side shots to 267 and 273 degrees.
                    ShotManager.ShotMake(fType, wX, wY, 270 + adAngleX[lpf0]);
                }
                else if (fType == Gl.PLAYER_FIGHTER)
                {
                    ShotManager.ShotMake(fType, wX, wY, 270);
                }
            }
        }
        /// <summary>
        /// Draws a red 4x4 square centred on the sprite, e.g. a 32x32 sprite at (304, 448) gives
        /// (318, 462) to (322, 466).
        /// </summary>
        public void DrawHit()
        {
            int x1, y1, x2, y2;
            uint uColRed = DX.GetColor(255, 0, 0);
            x1 = (int)(X + Width / 2 - 2);
            y1 = (int)(Y + Height / 2 - 2);
            x2 = x1 + 4;
            y2 = y1 + 4;
            DX.DrawBox(x1, y1, x2, y2, uColRed, DX.TRUE);
        }
        /// <summary>
        /// A negative amount also starts 60 frames of invincibility and drops power to 0. HP is
        /// floored at 0 and capped at 5, paying 1000 points on overflow, e.g. 5 + 1 scores 1000 and
        /// stays 5; AddBomb applies the same bounds to bombs.
        /// </summary>
        public void GainHP(int pHP = -1)
        {
            fHP += pHP;
            if (pHP < 0)
            {
                vInvincibleCnt = 60;
                PowerDown();
            }
            if (fHP > 5)
            {
                Gl.GainScore(1000);
                fHP = 5;
            }
            if (fHP < 0)
            {
                fHP = 0;
            }
        }
        public void AddBomb(int pBom = -1)
        {
            fBomb += pBom;
            if (fBomb < 0)
            {
                fBomb = 0;
            }
            if (fBomb > 5)
            {
                Gl.GainScore(1000);
                fBomb = 5;
            }
        }
        public int HP
        {
            get { return fHP; }
        }
        public int Bomb
        {
            get { return fBomb; }
        }
        public int Broken
        {
            get
            {
                if (fHP <= 0)
                {
                    return DX.TRUE;
                }
                return DX.FALSE;
            }
        }
        public void PowerUp()
        {
            if (fPow == 1)
            {
                Gl.GainScore(1000);
            }
            fPow = 1;
        }
        public void PowerDown()
        {
            fPow = 0;
        }
        /// <summary>
        /// 120 frames plus 30 per blaster use since the last clear, e.g. 3 uses give 210, and the
        /// cap of 9 gives 390.
        /// </summary>
        public void SetNoDefence()
        {
            vNoDefenceCnt = 120 + 30 * vBlasterCnt;
        }
        public void ResetBlaster()
        {
            vBlasterCnt = 0;
        }
        public int IsInvinsible
        {
            get
            {
                if (vInvincibleCnt > 0) { return DX.TRUE; }
                return DX.FALSE;
            }
        }
        public int IsNoDefence
        {
            get
            {
                if (vNoDefenceCnt > 0) { return DX.TRUE; }
                return DX.FALSE;
            }
        }
    }
    class PlayerManager
    {
        public static void PlayerMain()
        {
            PlayerMove();
            PlayerDraw();
        }
        private static void PlayerMove()
        {
            if (Gl.oPlayer == null)
            {
                return;
            }
            Gl.oPlayer.MoveEx();
        }
        private static void PlayerDraw()
        {
            if (Gl.oPlayer == null)
            {
                return;
            }
            // While invincible or in no-defence, the craft is drawn only on even game-time frames,
            // which makes it blink.
            if ((Gl.oPlayer.IsInvinsible == DX.TRUE) || (Gl.oPlayer.IsNoDefence == DX.TRUE))
            {
                if (Gl.vGameTime % 2 == 0)
                {
                    Gl.oPlayer.Draw();
                    if (Gl.conf_ShowHit == DX.TRUE)
                    {
                        Gl.oPlayer.DrawHit();
                    }
                }
            }
            else
            {
                Gl.oPlayer.Draw();
                if (Gl.conf_ShowHit == DX.TRUE)
                {
                    Gl.oPlayer.DrawHit();
                }
            }
        }
        /// <summary>
        /// Gl.oPlayer must be non-null. Returns DX.TRUE only when the hit destroys the craft. With
        /// auto-bomb on and no no-defence period, a hit spends a bomb instead of HP, and does
        /// nothing if a bomb is already active.
        /// </summary>
        public static int HitProcess(int pDam = 1)
        {
            int broken = DX.FALSE;
            if (Gl.oPlayer.IsInvinsible == DX.TRUE)
            {
                //無敵状態
                return broken;
            }
            if ((Gl.conf_AutoBomb == DX.TRUE) && (Gl.oPlayer.IsNoDefence == DX.FALSE))
            {
                if (Gl.oPlayer.Bomb > 0)
                {
                    if (Gl.oBomb == null)
                    {
                        Gl.vNoBombFlag = DX.FALSE;
                        Gl.oPlayer.AddBomb(-1);
                        Gl.oBomb = new Bomb(0);
                    }
                }
                else
                {
                    broken = PlayerDamage(pDam);
                    // After real damage an empty bomb stock is refilled by one, as DX.TRUE is 1 in
                    // DxLib.
                    if (Gl.oPlayer != null && Gl.oPlayer.Bomb <= 0)
                    {
                        Gl.oPlayer.AddBomb(DX.TRUE);
                    }
                }
            }
            else
            {
                broken = PlayerDamage(pDam);
                if (Gl.oPlayer != null && Gl.oPlayer.Bomb <= 0)
                {
                    Gl.oPlayer.AddBomb(DX.TRUE);
                }
            }
            return broken;
        }
        /// <summary>
        /// During no-defence any hit is fatal without touching HP; otherwise pDam HP is lost, and
        /// the sound tells a fatal hit from a survived one.
        /// </summary>
        private static int PlayerDamage(int pDam = 1)
        {
            int broken = DX.FALSE;
            if (Gl.oPlayer.IsNoDefence == DX.TRUE)
            {
                DX.PlaySoundMem(Gl.hSndHit, DX.DX_PLAYTYPE_BACK);
                broken = DX.TRUE;
            }
            else
            {
                Gl.oPlayer.GainHP(-pDam);
                if (Gl.oPlayer.Broken == DX.TRUE)
                {
                    DX.PlaySoundMem(Gl.hSndHit, DX.DX_PLAYTYPE_BACK);
                    broken = DX.TRUE;
                }
                else
                {
                    DX.PlaySoundMem(Gl.hSndDamage, DX.DX_PLAYTYPE_BACK);
                }
            }
            return broken;
        }
    }
}
