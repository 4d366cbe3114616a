/*
 * Spawns, moves, draws and removes enemies held in the shared Gl.oEnemy slot array. TableRead must
 * run first for each stage: it loads that stage's ground spawn table into the Gl entry arrays and
 * sets Gl.func to the main or quit state. EnemyMain is then called per frame and runs entry,
 * movement and drawing in that order, so a new enemy moves and draws in the frame it appears.
 * Spawning is driven by Gl.vGameTime, Gl.vScrollY and Gl.vRank, and every spawn takes the first
 * free slot from EnemyID. EraseEnemy is the kill path: it drops an item, plays effects, adds score
 * and frees the slot.
 */
using System;
using System.IO;

using DxLibDLL;
using DxConst;

using Zalrevia.Properties;

namespace Zalrevia
{
    class EnemyManager
    {
        /// <summary>
        /// Stage file names indexed by Gl.vStage - 1, so stages run from 1 to 5; each line of a
        /// file is time,x,kind.
        /// </summary>
        private static String[] file = { "Stage1.csv", "Stage2.csv", "Stage3.csv", "Stage4.csv", "Stage5.csv" };
        /// <summary>
        /// Per-rank divisor for the air shot chance: GetRand(n) == 0 holds 1 time in n + 1, so rank
        /// 0 fires 1 in 7 and rank 9 fires 1 in 2.
        /// </summary>
        private static int[] aCanShotRate = { 6, 5, 5, 4, 4, 4, 3, 2, 2, 1 };
        /// <summary>
        /// Air enemy classes picked by a random index whose upper bound comes from aTableMax.
        /// </summary>
        private static int[] aEnemyTable = { 0, 1, 3, 4, 5, 2 };
        /// <summary>
        /// Highest index into aEnemyTable per rank, inclusive since GetRand(n) can return n: rank 0
        /// picks among classes 0, 1 and 3, rank 4 and up among all six.
        /// </summary>
        private static int[] aTableMax = { 2, 3, 3, 4, 5, 5, 5, 5, 5, 5 };

        public static void TableRead()
        {
            StreamReader oSR = null;
            int i;
            String[] aData = new String[3];

            // Clears the spawned flags of all 200 rows so a re-read stage spawns its ground
            // enemies again.
            for (i = 0; i < 200; Gl.aEntryFlag[i++] = 0) ;
            i = 0;
            try
            {
                oSR = new System.IO.StreamReader(file[Gl.vStage - 1]);

                while (true)
                {
                    if (oSR.EndOfStream)
                        break;
                    aData = oSR.ReadLine().Split(',');
                    Gl.aEntryTime[i] = Int32.Parse(aData[0]);
                    Gl.aEntryX[i] = Int32.Parse(aData[1]);
                    Gl.aEntryKind[i] = 6 + Int32.Parse(aData[2]);
                    i++;
                }
                // Row count read; EnemyEntry_GroundZako scans only this many rows.
                Gl.TableMax = i;
                Gl.func = DxC.FUNC_MAIN;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, a short line or a non-number, sends the
                // game to the quit state instead of the main loop.
                Console.WriteLine("Enemy Location File Error");
                Gl.func = DxC.FUNC_QUIT;
            }
            finally
            {
                if (oSR != null)
                    oSR.Close();
            }

        }
        public static void EnemyMain()
        {
            EnemyEntry();
            EnemyMove();
            EnemyDraw();
        }
        private static void EnemyEntry()
        {
            int wRange;
            //zakoのエントリ頻度をランクに応じて変える
            if (Gl.vRank < 2)
                wRange = 800;
            else
                wRange = 400;
            // Air waves come every 80 ticks but only while the scroll is above 480, so they stop
            // before the boss point at scroll 0.
            if (Gl.vGameTime % 80 == 0 && Gl.vScrollY > 480)
                EnemyEntry_AirZako();
            EnemyEntry_GroundZako();
            // Big enemies every 800 ticks at rank 0 or 1 and every 400 from rank 2; the > 0 check
            // skips tick 0.
            if (Gl.vGameTime > 0 && Gl.vGameTime % wRange == 0 && Gl.vScrollY > 480)
                EnemyEntry_BigZako();
            // Middle boss spawns at tick 3000 alone, with no scroll check.
            if (Gl.vGameTime == 3000)
                EnemyEntry_MiddleBoss();
            if (Gl.vScrollY == 0 && Gl.vBossFlag == 0)
            {
                EnemyEntry_Boss();
                // Flag keeps the boss from spawning again on later frames while the scroll stays
                // at 0.
                Gl.vBossFlag = 1;
            }
        }
        //
        //空中ザコ
        //
        private static void EnemyEntry_AirZako()
        {
            int i, wId, wClass;
            int wPicu = DX.GetRand(aTableMax[Gl.vRank]);
            wClass = aEnemyTable[wPicu];	//タイプ

            int wCanShot = 0;
            if (DX.GetRand(aCanShotRate[Gl.vRank]) == 0)
                wCanShot = 1;	//弾を射出するかどうか
            //２体で出すかどうかと、出現場所
            double wX, wY;
            // On counts 5, 15, 25 and so on a single class 9 enemy at y -32 replaces the pair.
            if (Gl.vEnemyCnt == 5 || (Gl.vEnemyCnt > 0 && ((Gl.vEnemyCnt - 5) % 10) == 0))
            {
                wX = DxC.SCREEN_X + DX.GetRand(288);
                wY = -32.0;
                wId = EnemyID();
                if (wId != -1)
                {
                    Gl.oEnemy[wId] = new Enemy(9, wX, wY, wCanShot, 1);
                }
            }
            else
            {
                // Otherwise two enemies of the same class and shot flag, each at its own random x
                // from SCREEN_X to SCREEN_X + 288.
                for (i = 0; i < 2; i++)
                {
                    wX = DxC.SCREEN_X + DX.GetRand(288);
                    wY = 0;
                    wId = EnemyID();
                    if (wId != -1)
                    {
                        Gl.oEnemy[wId] = new Enemy(wClass, wX, wY, wCanShot, 1);
                    }
                }
            }
            // Counter advances even when no slot was free, and wraps at 9999.
            Gl.vEnemyCnt = (Gl.vEnemyCnt + 1) % 9999;
        }
        private static void EnemyEntry_BigZako()
        {
            int wID, wClass;
            double wX, wY;
            // Class 10 or 11, with the x range narrowed by 32.
            wClass = 10 + DX.GetRand(1);
            wX = DxC.SCREEN_X + DX.GetRand(288 - 32);
            wY = 0;
            wID = EnemyID();
            if (wID != -1)
            {
                Gl.oEnemy[wID] = new Enemy(wClass, wX, wY, 1, 1);
            }
        }
        private static void EnemyEntry_MiddleBoss()
        {
            int wID, wClass;
            double wX, wY;
            // Odd stages get class 12, even stages class 13.
            wClass = 12 + ((Gl.vStage - 1) % 2);
            wX = DxC.SCREEN_X + DX.GetRand(288 - 32);
            wY = 0;
            wID = EnemyID();
            if (wID != -1)
            {
                Gl.oEnemy[wID] = new Enemy(wClass, wX, wY, 1, 1);
            }
        }
        //
        //地上ザコ
        //
        private static void EnemyEntry_GroundZako()
        {
            int i, wId, wClass;
            double wX, wY;

            for (i = 0; i < Gl.TableMax; i++)
            {
                // Matches the scroll position, not game time, and the flag makes each row fire
                // once.
                if (Gl.vScrollY == Gl.aEntryTime[i] && Gl.aEntryFlag[i] == 0)
                {
                    wX = DxC.SCREEN_X + Gl.aEntryX[i];
                    wY = -32;
                    wClass = Gl.aEntryKind[i];
                    wId = EnemyID();
                    if (wId != -1)
                    {
                        Gl.oEnemy[wId] = new Enemy(wClass, wX, wY, 1, 0);
                    }
                    // Set even when no slot was free, so a row lost to a full array is not
                    // retried.
                    Gl.aEntryFlag[i] = 1;
                }
            }
        }
        //
        //ボス
        //
        private static void EnemyEntry_Boss()
        {
            int wId, wClass;
            double wX, wY;
            double[] wOffSet = { 125.0, 170.0, 150.0, 150.0, 150.0 };

            // Stage music stops and the boss track loops before the boss spawns.
            DX.StopSoundMem(Gl.hSndBGM[0]);
            DX.StopSoundMem(Gl.hSndBGM[1]);
            DX.StopSoundMem(Gl.hSndBGM[2]);
            DX.PlaySoundMem(Gl.hSndBoss, DX.DX_PLAYTYPE_LOOP);

            // Boss class is 14 to 18 by stage; x centers wOffSet on 320, e.g. stage 2 gives 320 -
            // 170 / 2 = 235.
            wClass = 14 + (Gl.vStage - 1);
            wX = 320 - wOffSet[Gl.vStage - 1] / 2;
            wY = 0;
            wId = EnemyID();
            if (wId != -1)
            {
                Gl.oEnemy[wId] = new Enemy(wClass, wX, wY, 1, 1);
            }
        }
        private static void EnemyMove()
        {
            int i;
            for (i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                if (Gl.oEnemy[i] != null)
                {
                    Gl.oEnemy[i].MoveEx();
                    if (Gl.oEnemy[i].Out == DX.TRUE)
                    {
                        // Air enemies are removed as soon as they are out.
                        if (Gl.oEnemy[i].ATTR == Gl.ATTR_AIR)
                            Gl.oEnemy[i] = null;
                        else if (Gl.oEnemy[i].ATTR == Gl.ATTR_GROUND)
                        {
                            // Ground enemies are removed only below y 480 or past the playfield
                            // edges at x 160 and 480.
                            if (Gl.oEnemy[i].Y > 480)
                                Gl.oEnemy[i] = null;
                            // Re-checked because the line above may already have cleared the slot.
                            if (Gl.oEnemy[i] != null)
                            {
                                if (Gl.oEnemy[i].X < DxC.SCREEN_X || (Gl.oEnemy[i].X + Gl.oEnemy[i].Width) > DxC.SCREEN_X + DxC.SCREEN_W)
                                    Gl.oEnemy[i] = null;
                            }
                        }
                    }
                }
            }
        }
        private static void EnemyDraw()
        {
            int i;
            for (i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                if (Gl.oEnemy[i] != null)
                {
                    Gl.oEnemy[i].Draw();
                }
            }
        }
        /// <summary>
        /// Caller must pass an occupied slot; it is read throughout and freed only at the end.
        /// </summary>
        public static void EraseEnemy(int pId)
        {
            int wItem = 0;
            if (Gl.oEnemy[pId].haveItem == 1)
            {
                // Power drops cycle through three item ids from ITEM_POW, counted across all
                // kills.
                wItem = Gl.ITEM_POW + Gl.vItemCnt;
                Gl.vItemCnt = (Gl.vItemCnt + 1) % 3;
            }
            else
            {
                // Classes other than these two, bosses included, keep wItem at 0.
                if (Gl.oEnemy[pId].EnemyClass == Gl.CLASS_ZAKO)
                    wItem = Gl.ITEM_SCORE_S;
                if (Gl.oEnemy[pId].EnemyClass == Gl.CLASS_BIGZAKO)
                    wItem = Gl.ITEM_SCORE_L;
            }
            if (Gl.oEnemy[pId].EnemyClass == Gl.CLASS_BOSS)
            {
                DX.PlaySoundMem(Gl.hSndBossHit, DX.DX_PLAYTYPE_BACK);
                // Explosion origin is the boss center moved left by 34 and up by 70.
                int wX = (int)((Gl.oEnemy[pId].X + Gl.oEnemy[pId].Width / 2) - 34);
                int wY = (int)((Gl.oEnemy[pId].Y + Gl.oEnemy[pId].Height / 2) - 70);
                VanishManager.BossExplodeMake(wX, wY);
            }
            else
            {
                DX.PlaySoundMem(Gl.hSndHit, DX.DX_PLAYTYPE_BACK);
                VanishManager.VanishMake((int)Gl.oEnemy[pId].X, (int)Gl.oEnemy[pId].Y);
            }
            ItemManager.ItemDrop(wItem, Gl.oEnemy[pId].X + Gl.oEnemy[pId].Width / 2, Gl.oEnemy[pId].Y + Gl.oEnemy[pId].Height / 2);
            Gl.GainScore(Gl.oEnemy[pId].Score);
            Gl.oEnemy[pId] = null;
        }
        /// <summary>
        /// Returns the first free slot of ENEMIES_MAX, or -1 when all are full. Callers then skip
        /// the spawn.
        /// </summary>
        private static int EnemyID()
        {
            int i, wID;
            wID = -1;
            for (i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                if (Gl.oEnemy[i] == null)
                {
                    wID = i;
                    break;
                }
            }
            return wID;
        }


    }
}
