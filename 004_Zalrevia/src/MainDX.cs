/*
 * Runs the game as one frame loop steered by the mode number in Gl.func. Each pass clears the back
 * buffer, calls the routine for the current mode, draws the optional FPS readout, then flips and
 * waits on Gl.oFPS. Mode routines change mode only by writing Gl.func. They share all state
 * through static Gl members: score, stage, fade level, and the image and sound handles. Loading
 * happens once before the title; the play modes that follow lead on to the next stage's setup or
 * back to the title.
 */
using System;
using DxLibDLL;
using FPSControl;
using DxConst;

namespace Zalrevia
{
    class MainDX
    {
        /// <summary>
        /// DX.TRUE for pWindowMode opens a window rather than full screen; the method never returns
        /// normally, since it ends the process with Environment.Exit.
        /// </summary>
        public void Main(int pWindowMode = DX.TRUE, string pTitle = "DXライブラリアプリ")
        {
            int quitFlag = DX.FALSE;
            DX.ChangeWindowMode(pWindowMode);
            DX.SetWindowText(pTitle);
            DX.DxLib_Init();
            Gl.oFPS = new FPSCtrl(60, 60);
            // Drawing goes to the back buffer, so nothing a mode draws is seen until ScreenFlip at
            // the end of the pass.
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
            Gl.func = DxC.FUNC_GAMEINIT;
            while (true)
            {
                Gl.oFPS.Update();
                DX.ClearDrawScreen();
                switch (Gl.func)
                {
                    // The shown code sets this mode only at start-up, and it moves straight on to
                    // the title, so loading runs once.
                    case DxC.FUNC_GAMEINIT:
                        GameInit();
                        MaterialLoad();
                        Gl.func = DxC.FUNC_TITLE;
                        break;
                    case DxC.FUNC_TITLE:
                        Title();
                        break;
                    case DxC.FUNC_SELECT:
                        PlayerSelect();
                        break;
                    // Score, loop, rank and stage are reset only here, once per new game; Clear
                    // returns to stage setup without passing through here, so score and rank carry
                    // across stages.
                    case DxC.FUNC_PLAYINIT:
                        PlayInit();
                        Gl.func = DxC.FUNC_STAGEINIT;
                        break;
                    case DxC.FUNC_STAGEINIT:
                        StageInit();
                        break;
                    case DxC.FUNC_MAIN:
                        GameMain();
                        break;
                    case DxC.FUNC_CLEAR:
                        Clear();
                        break;
                    case DxC.FUNC_GAMEOVER:
                        GameOver();
                        break;
                    case DxC.FUNC_QUIT:
                        quitFlag = DX.TRUE;
                        break;
                }
                if (Gl.conf_ShowFPS == DX.TRUE)
                {
                    InfomationManager.FPSDraw();
                }
                // The quit check comes before ScreenFlip, so the last drawn frame is never shown;
                // Environment.Exit then also ends the Windows Forms message loop started in
                // Program.
                if ((IsQuit() == DX.TRUE) || (quitFlag == DX.TRUE))
                {
                    break;
                }
                DX.ScreenFlip();
                Gl.oFPS.Wait();
            }
            DX.DxLib_End();
            Environment.Exit(0);
        }
        private void GameInit()
        {
            Gl.vHiScore = 50000;
        }
        private void MaterialLoad()
        {
            // The text is centred on x 320, the middle of the play area (160 + 320 / 2), e.g. a
            // width of 88 draws at 276; flipping at once keeps it visible while the loads below
            // run.
            string strv = "Now Loading";
            int len = strv.Length;
            int wid = DX.GetDrawStringWidth(strv, len);
            DX.DrawString(320 - wid/2, 240, strv, DX.GetColor(255, 255, 255));
            DX.ScreenFlip();
            //画像読込み
            Gl.hTitle = DX.LoadGraph("m\\title.bmp");
            // Player and Shot index these slots by player type, so slot 0 pairs heli.bmp with
            // shot.bmp and slot 1 pairs fighter.bmp with laser.bmp.
            Gl.hPlayer[0] = DX.LoadGraph("m\\heli.bmp");
            Gl.hPlayer[1] = DX.LoadGraph("m\\fighter.bmp");
            Gl.hSelHeli[0] = DX.LoadGraph("m\\selH_d.bmp");
            Gl.hSelHeli[1] = DX.LoadGraph("m\\selH_l.bmp");
            Gl.hSelFighter[0] = DX.LoadGraph("m\\selF_d.bmp");
            Gl.hSelFighter[1] = DX.LoadGraph("m\\SelF_l.bmp");
            Gl.hShot[0] = DX.LoadGraph("m\\shot.bmp");
            Gl.hShot[1] = DX.LoadGraph("m\\laser.bmp");
            Gl.hEnemy[0] = DX.LoadGraph("m\\air1.bmp");
            Gl.hEnemy[1] = DX.LoadGraph("m\\air2.bmp");
            Gl.hEnemy[2] = DX.LoadGraph("m\\air3.bmp");
            Gl.hEnemy[3] = DX.LoadGraph("m\\ground1.bmp");
            Gl.hEnemy[4] = DX.LoadGraph("m\\ground2.bmp");
            Gl.hEnemy[5] = DX.LoadGraph("m\\ground3.bmp");
            Gl.hEnemy[6] = DX.LoadGraph("m\\carrior.bmp");
            Gl.hEnemy[7] = DX.LoadGraph("m\\bigzako1.bmp");
            Gl.hEnemy[8] = DX.LoadGraph("m\\bigzako2.bmp");
            Gl.hEnemy[9] = DX.LoadGraph("m\\EnemyMB1.bmp");
            Gl.hEnemy[10] = DX.LoadGraph("m\\EnemyMB2.bmp");
            Gl.hEnemy[11] = DX.LoadGraph("m\\Boss1.bmp");
            Gl.hEnemy[12] = DX.LoadGraph("m\\Boss2.bmp");
            Gl.hEnemy[13] = DX.LoadGraph("m\\Boss3.bmp");
            Gl.hEnemy[14] = DX.LoadGraph("m\\Boss4.bmp");
            Gl.hEnemy[15] = DX.LoadGraph("m\\Boss5.bmp");
            Gl.hBallet[0] = DX.LoadGraph("m\\ballet_n.bmp");
            Gl.hBallet[1] = DX.LoadGraph("m\\ballet_f.bmp");
            Gl.hItem[0] = DX.LoadGraph("m\\item_ss.bmp");
            Gl.hItem[1] = DX.LoadGraph("m\\item_sb.bmp");
            Gl.hItem[3] = DX.LoadGraph("m\\item_s.bmp");
            Gl.hItem[2] = DX.LoadGraph("m\\item_p.bmp");
            Gl.hItem[4] = DX.LoadGraph("m\\item_b.bmp");
            Gl.hMap[0] = DX.LoadGraph("m\\zalrevia_s1.bmp");
            Gl.hMap[1] = DX.LoadGraph("m\\zalrevia_s2.bmp");
            Gl.hMap[2] = DX.LoadGraph("m\\zalrevia_s3.bmp");
            Gl.hMap[3] = DX.LoadGraph("m\\zalrevia_s4.bmp");
            Gl.hMap[4] = DX.LoadGraph("m\\zalrevia_s5.bmp");
            Gl.hVanish[0] = DX.LoadGraph("m\\explode1.bmp");
            Gl.hVanish[1] = DX.LoadGraph("m\\explode2.bmp");
            Gl.hVanish[2] = DX.LoadGraph("m\\explode3.bmp");
            // hVanish and hBossExplode each hold three frames, matching the 0 to 2 range
            // Vanish.DrawEx steps through.
            Gl.hBossExplode[0] = DX.LoadGraph("m\\BossExplode1.bmp");
            Gl.hBossExplode[1] = DX.LoadGraph("m\\BossExplode2.bmp");
            Gl.hBossExplode[2] = DX.LoadGraph("m\\BossExplode3.bmp");
            Gl.hGameOver = DX.LoadGraph("m\\GameOver.bmp");
            Gl.hClear = DX.LoadGraph("m\\Clear.bmp");
            //音声読込み
            Gl.hSndTitle = DX.LoadSoundMem("m\\opening.mp3");
            Gl.hSndSelect = DX.LoadSoundMem("m\\ready.mp3");
            Gl.hSndBGM[0] = DX.LoadSoundMem("m\\bgm1.mp3");
            Gl.hSndBGM[1] = DX.LoadSoundMem("m\\bgm2.mp3");
            Gl.hSndBGM[2] = DX.LoadSoundMem("m\\bgm3.mp3");
            Gl.hSndBoss = DX.LoadSoundMem("m\\BossBGM.mp3");
            Gl.hSndClear = DX.LoadSoundMem("m\\result.mp3");
            Gl.hSndGameOver = DX.LoadSoundMem("m\\gameover.mp3");
            Gl.hSndShot[0] = DX.LoadSoundMem("m\\shot.mp3");
            Gl.hSndShot[1] = DX.LoadSoundMem("m\\laser.mp3");
            Gl.hSndHit = DX.LoadSoundMem("m\\hit.wav");
            Gl.hSndBossHit = DX.LoadSoundMem("m\\explosion2.mp3");
            Gl.hSndDamage = DX.LoadSoundMem("m\\shock.wav");
            Gl.hSndPowerUp = DX.LoadSoundMem("m\\powerup.wav");
            Gl.hSndScore = DX.LoadSoundMem("m\\item.wav");
            Gl.hSndBomb = DX.LoadSoundMem("m\\bomb.mp3");
            Gl.hSndBlaster = DX.LoadSoundMem("m\\beam5.mp3");

            // 最初から再生
            DX.PlaySoundMem(Gl.hSndTitle, DX.DX_PLAYTYPE_LOOP);
        }
        private void Title()
        {
            // Restores full brightness, which the stage fade-out in GameMain may have lowered.
            DX.SetDrawBright(255, 255, 255);
            DX.DrawGraph(DxC.SCREEN_X, DxC.SCREEN_Y, Gl.hTitle, DX.FALSE);
            // Gl.trig makes the start button edge-triggered: it acts only on the first frame the
            // button is down and re-arms after release, so holding it does nothing more.
            if ((DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1) & DX.PAD_INPUT_10) != 0)
            {
                if (Gl.trig == 0)
                {
                    DX.StopSoundMem(Gl.hSndTitle);
                    DX.PlaySoundMem(Gl.hSndSelect, DX.DX_PLAYTYPE_LOOP);
                    CharacterSelect.SelectInit();
                    Gl.trig = 1;
                    Gl.func = DxC.FUNC_SELECT;
                }
            }
            else
            {
                Gl.trig = 0;
            }
            // Enter opens the config form modally; ShowDialog blocks this loop, so no frames are
            // drawn or flipped until the form closes.
            if (DX.CheckHitKey(DX.KEY_INPUT_RETURN)==DX.TRUE)
            {
                frmConfig ocfg = new frmConfig();
                ocfg.ShowDialog();
                ocfg.Dispose();
            }
        }
        private void PlayerSelect()
        {
            CharacterSelect.SelectMain();
        }
        private void PlayInit()
        {
            Gl.vScore = 0;
            Gl.vLoop = 1;
            Gl.vRank = 0;
            Gl.vStage = 1;
        }
        private void StageInit()
        {
            // Runs at the start of every stage, after PlayInit or after Clear, so it resets only
            // per-stage counters and leaves score, rank and stage number alone.
            Gl.ObjectClear();
            EnemyManager.TableRead();
            Gl.vEnemyCnt = 0;
            Gl.vGameTime = 0;
            Gl.vItemCnt = 0;
            Gl.vBossFlag = 0;
            Gl.vScrollY = Gl.SCROLL_START;
            Gl.vNoBombFlag = 1;
            DX.SetDrawBright(255, 255, 255);
            DX.StopSoundMem(Gl.hSndSelect);
            // Stage 5 gets the third track; other stages alternate by parity, e.g. stages 1 and 3
            // use index 1, and stages 2 and 4 use index 0.
            if (Gl.vStage == 5)
            {
                DX.PlaySoundMem(Gl.hSndBGM[2], DX.DX_PLAYTYPE_LOOP);
            }
            else
            {
                DX.PlaySoundMem(Gl.hSndBGM[Gl.vStage%2], DX.DX_PLAYTYPE_LOOP);
            }
        }
        private void GameMain()
        {
            // A positive vFade means the stage is ending. VanishManager sets it to 255 when the
            // player's or the boss's explosion finishes. Each frame here dims the screen by one
            // step, so the fade lasts 255 frames.
            if (Gl.vFade > 0)
            {
                DX.SetDrawBright(Gl.vFade, Gl.vFade, Gl.vFade);
                Gl.vFade--;
                if (Gl.vFade <= 0)
                {
                    // A null Gl.oPlayer leads to the game-over screen and anything else to the
                    // clear screen; each branch swaps the music and sets its screen's wait in
                    // frames (1020 or 1440).
                    if (Gl.oPlayer == null)
                    {
                        DX.StopSoundMem(Gl.hSndBGM[0]);
                        DX.StopSoundMem(Gl.hSndBGM[1]);
                        DX.StopSoundMem(Gl.hSndBGM[2]);
                        DX.StopSoundMem(Gl.hSndBoss);
                        DX.PlaySoundMem(Gl.hSndGameOver, DX.DX_PLAYTYPE_LOOP);
                        Gl.SceneWaitCnt = 255 * 4;
                        Gl.func = DxC.FUNC_GAMEOVER;
                    }
                    else
                    {
                        DX.StopSoundMem(Gl.hSndBoss);
                        DX.PlaySoundMem(Gl.hSndClear, DX.DX_PLAYTYPE_LOOP);
                        Gl.SceneWaitCnt = 240 * 6;
                        Gl.func = DxC.FUNC_CLEAR;
                    }
                }
            }
            //背景
            BackGroundManager.BackGroundDraw();
            //情報表示
            InfomationManager.InfoDrawA();
            //メインオブジェクト
            InfomationManager.InfoDrawB();
            // Each manager moves and then draws its own objects, so later calls draw over earlier
            // ones. Hit checks run only after all of them, using the positions reached this frame.
            BombManager.BombMain();
            BlasterManager.BlasterMain();
            PlayerManager.PlayerMain();
            ShotManager.ShotMain();
            EnemyManager.EnemyMain();
            BalletManager.BalletMain();
            ItemManager.ItemMain();
            VanishManager.VanishMain();
            //当たり判定
            AtariManager.HitCheckMain();
            //タイム
            Gl.vGameTime = (Gl.vGameTime + 1) % 99999;
        }
        private void Clear()
        {
            // Gl.oPlayer is non-null here because GameMain enters this mode only when it is;
            // clearing the blaster count means the next stage's first no-defence period is the
            // base 120 frames.
            Gl.oPlayer.ResetBlaster();
            DX.SetDrawBright(255, 255, 255);
            DX.DrawGraph(DxC.SCREEN_X, DxC.SCREEN_Y, Gl.hClear, DX.FALSE);
            Gl.SceneWaitCnt--;
            int pad1 = DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1);
            // Leaves on timeout or while the shot button is held; the button is read as a level,
            // not an edge.
            if ((Gl.SceneWaitCnt <= 0)||((pad1 & Gl.conf_Shot) != 0))
            {
                // After stage 5 play wraps to stage 1 and vLoop is set to 2 (set, not added); rank
                // rises by one per clear up to 9, e.g. 0 becomes 6 after six clears.
                Gl.vStage++;
                if (Gl.vStage > 5)
                {
                    Gl.vStage = 1;
                    Gl.vLoop = 2;
                }
                Gl.vRank++;
                if (Gl.vRank > 9)
                {
                    Gl.vRank = 9;
                }
                DX.StopSoundMem(Gl.hSndClear);
                Gl.func = DxC.FUNC_STAGEINIT;
            }
        }
        private void GameOver()
        {
            DX.SetDrawBright(255, 255, 255);
            DX.DrawGraph(DxC.SCREEN_X, DxC.SCREEN_Y, Gl.hGameOver, DX.FALSE);
            Gl.SceneWaitCnt--;
            int pad1 = DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1);
            if ((Gl.SceneWaitCnt <= 0) || ((pad1 & Gl.conf_Shot) != 0))
            {
                DX.StopSoundMem(Gl.hSndGameOver);
                DX.PlaySoundMem(Gl.hSndTitle, DX.DX_PLAYTYPE_LOOP);
                Gl.func = DxC.FUNC_TITLE;
            }
        }
        private int IsQuit()
        {
            // DxLib's ProcessMessage returns -1 when the window is closed or an error occurs;
            // Escape also quits.
            if ((DX.ProcessMessage() == -1) || (DX.CheckHitKey(DX.KEY_INPUT_ESCAPE)==DX.TRUE))
            {
                return DX.TRUE;
            }
            return DX.FALSE;
        }
    }
}
