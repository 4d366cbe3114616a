/*
 * Runs 004_Zalrevia in-process through its entry point, drives the startup and config dialogs by
 * clicking their buttons and the game window by key presses, and reads and sets the static fields
 * of Gl between frames. Start gives the frmStartup dialog, StartGame clicks into the title and
 * StartStage goes on through the select into a stage; Calm then empties the stage so a test can
 * place its own enemies, bullets or items. Since Gl is static and used by the running game loop,
 * changes are made on the window's thread through On, and Frames sleeps about the given number of
 * frames at 60 a second. Gl.func compared with the DxC constants tells where the game is.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DxConst;
using DxLibDLL;
using Xunit;
using Zalrevia;

namespace Tests
{
    /// <summary>
    /// 004_Zalrevia, started through its Main: the startup dialog, the config dialog and the game
    /// that MainDX runs frame by frame, played with its keys (Z shot, X bomb, C blaster, Space on
    /// the title) while Gl, the game's shared state, is read between frames.
    /// </summary>
    public class ZalreviaTests : System.IDisposable
    {
        /// <summary>
        /// Entry point of the assembly holding Gl, invoked by reflection in Start.
        /// </summary>
        private static readonly MethodInfo main = typeof(Gl).Assembly.EntryPoint;
        private ProgramRun run;
        private Form window;

        // Starts the program as its start command does and gives the startup dialog; with no
        // config file the defaults hold.
        private frmStartup Start(bool keepConfig = false)
        {
            // A second Start in one test ends the earlier run first.
            Dispose();
            if (!keepConfig)
            {
                // With config.ini gone the defaults apply; keepConfig leaves it for the test that
                // reads it back.
                File.Delete(Path.Combine(ProgramRun.PartFolder("004_Zalrevia"), "config.ini"));
            }
            run = new ProgramRun("004_Zalrevia", () => main.Invoke(null, null));
            return run.Window<frmStartup>();
        }

        // Clicks the dialog's button; the click may start the game loop, so it is not waited for.
        private static void Click(Form dialog, string button)
        {
            Button control = (Button)dialog.Controls.Find(button, true)[0];
            // BeginInvoke queues the click on the dialog's thread and returns at once, so the test
            // is not held while the click runs the game loop.
            dialog.BeginInvoke((System.Action)control.PerformClick);
        }

        private void StartGame(string button = "btnWindow")
        {
            Click(Start(), button);
            // The game window is told apart from other forms by the title ZALREVIA and a set
            // background image.
            window = run.Window<Form>(f => f.Text == "ZALREVIA" && f.BackgroundImage != null);
            run.WaitFor(() => Gl.func == DxC.FUNC_TITLE, "the title");
            // The title is seen before a key is pressed on it.
            Frames(5);
        }

        private void StartStage(Keys type)
        {
            StartGame();
            // Space leaves the title, the arrow key picks a character and Z confirms it; Left
            // keeps the helicopter, which is lit first on the select screen.
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => Gl.func == DxC.FUNC_SELECT, "the character select");
            ProgramRun.Press(window, type);
            ProgramRun.Press(window, Keys.Z);
            run.WaitFor(() => Gl.func == DxC.FUNC_MAIN, "the stage");
        }

        // Clears the stage and stops its enemies coming, so that only what a test puts there acts.
        private void Calm()
        {
            On(() =>
            {
                // Emptying the objects and the bomb, setting vBossFlag 1 and restarting vGameTime
                // at 0 lets a test then set vScrollY and vGameTime just before a known entry, for
                // example 2998 so the middle boss comes two frames later at 3000.
                Gl.ObjectClear();
                Gl.oBomb = null;
                Gl.vScrollY = 0;
                Gl.vBossFlag = 1;
                Gl.vGameTime = 0;
            });
        }

        public void Dispose()
        {
            if (run != null)
            {
                run.Dispose();
            }
        }

        private void On(System.Action work)
        {
            ProgramRun.On(window, work);
        }

        private void Frames(int count)
        {
            // Integer frame time plus 100 ms margin: 3 frames sleep 50 + 100 = 150 ms, 10 frames
            // 166 + 100 = 266 ms.
            System.Threading.Thread.Sleep(count * 1000 / 60 + 100);
        }

        private static Enemy[] Enemies(int enemyClass)
        {
            // Empty slots of oEnemy are null and skipped.
            return Gl.oEnemy.Where(e => e != null && e.EnemyClass == enemyClass).ToArray();
        }

        // A bullet fired down at the centre of the player's hit box.
        private static void BulletAtPlayer()
        {
            // Fired at angle PI / 2 from the centre of the player's hit box, so it lands on the
            // player at once.
            BalletManager.BalletMake(Gl.BALLET_NORM, Gl.AIM_RADIAN, Gl.oPlayer.X + Gl.oPlayer.Width / 2, Gl.oPlayer.Y + Gl.oPlayer.Height / 2, Gl.PI / 2);
        }

        /// <summary>
        /// Ink of the bomb count; blue below is the ink of the shield.
        /// </summary>
        private static readonly System.Func<Color, bool> red = c => c.R > 150 && c.G < 100 && c.B < 100;
        private static readonly System.Func<Color, bool> blue = c => c.B > 150 && c.R < 100 && c.G < 100;

        // How far right the text in the ink reaches in a row of the information display.
        private int TextEnd(int left, int top, System.Func<Color, bool> ink)
        {
            // Keeps the largest x of an ink pixel in a 150 by 16 area; 0 means no ink, which the
            // fps check relies on.
            int end = 0;
            using (Bitmap frame = ProgramRun.Frame(window))
            {
                for (int y = top; y < top + 16; y++)
                {
                    for (int x = left; x < left + 150; x++)
                    {
                        if (ink(frame.GetPixel(x, y)))
                        {
                            end = System.Math.Max(end, x);
                        }
                    }
                }
            }
            return end;
        }

        [Fact]
        public void TheStartupDialogStartsTheGameInAWindowOrFullScreenAndOpensTheConfig()
        {
            StartGame();
            // The windowed game has a 640 by 480 client area and a border.
            Assert.Equal(new Size(640, 480), window.ClientSize);
            Assert.NotEqual(FormBorderStyle.None, window.FormBorderStyle);
            // Full screen drops the border and covers the primary screen.
            StartGame("btnFullScreen");
            Assert.Equal(FormBorderStyle.None, window.FormBorderStyle);
            Assert.Equal(Screen.PrimaryScreen.Bounds, window.Bounds);
            Click(Start(), "btnConfig");
            frmConfig config = run.Window<frmConfig>();
            Click(config, "btnCancel");
            run.WaitFor(() => config.IsDisposed, "the config dialog closing");
        }

        [Fact]
        public void TheConfigShowsTheValuesSavesThemOnOkKeepsThemOnCancelAndOpensFromTheTitle()
        {
            frmStartup startup = Start();
            Click(startup, "btnConfig");
            frmConfig config = run.Window<frmConfig>();
            CheckBox fps = (CheckBox)config.Controls.Find("chkShowFPS", true)[0];
            ComboBox shot = (ComboBox)config.Controls.Find("cboShot", true)[0];
            ComboBox bomb = (ComboBox)config.Controls.Find("cboBomb", true)[0];
            // Defaults with no config file: fps off, shot index 0 and bomb index 1.
            Assert.False(ProgramRun.On(config, () => fps.Checked));
            Assert.Equal(new[] { 0, 1 }, ProgramRun.On(config, () => new[] { shot.SelectedIndex, bomb.SelectedIndex }));
            ProgramRun.On(config, () =>
            {
                fps.Checked = true;
                ((CheckBox)config.Controls.Find("chkAutoBomb", true)[0]).Checked = true;
                shot.SelectedIndex = 3;
            });
            Click(config, "btnOK");
            run.WaitFor(() => config.IsDisposed, "OK closing the dialog");
            // After OK, Gl holds the dialog's values: fps and auto-bomb 1, hit box still 0, shot
            // index 3 as PAD_INPUT_X and bomb index 1 as PAD_INPUT_B.
            Assert.Equal(new[] { 1, 0, 1, DX.PAD_INPUT_X, DX.PAD_INPUT_B }, new[] { Gl.conf_ShowFPS, Gl.conf_ShowHit, Gl.conf_AutoBomb, Gl.conf_Shot, Gl.conf_Bomb });

            Click(startup, "btnConfig");
            config = run.Window<frmConfig>();
            CheckBox hit = (CheckBox)config.Controls.Find("chkShowHit", true)[0];
            Assert.True(ProgramRun.On(config, () => ((CheckBox)config.Controls.Find("chkShowFPS", true)[0]).Checked));
            ProgramRun.On(config, () => hit.Checked = true);
            // The hit box change is made under Cancel, so conf_ShowHit stays 0.
            Click(config, "btnCancel");
            run.WaitFor(() => config.IsDisposed, "CANCEL closing the dialog");
            Assert.Equal(0, Gl.conf_ShowHit);
            ProgramRun.On(startup, () => startup.Close());
            Assert.True(run.Ended());
            // Gl is static and outlives the run, so zeroing these fields makes the check after the
            // restart show values read back from config.ini.
            Gl.conf_ShowFPS = Gl.conf_AutoBomb = Gl.conf_Shot = 0;
            startup = Start(true);
            Assert.Equal(new[] { 1, 0, 1, DX.PAD_INPUT_X }, new[] { Gl.conf_ShowFPS, Gl.conf_ShowHit, Gl.conf_AutoBomb, Gl.conf_Shot });
            Click(startup, "btnWindow");
            window = run.Window<Form>(f => f.Text == "ZALREVIA" && f.BackgroundImage != null);
            run.WaitFor(() => Gl.func == DxC.FUNC_TITLE, "the title");
            // Enter goes through the display, so that its release lands in the dialog it opens.
            ProgramRun.Xdotool("search --onlyvisible --name ^ZALREVIA$ windowfocus --sync");
            ProgramRun.Xdotool("sleep 0.5 keydown Return sleep 0.1 keyup Return");
            config = run.Window<frmConfig>();
            Click(config, "btnCancel");
            run.WaitFor(() => config.IsDisposed, "the dialog from the title closing");
            Frames(10);
            // Ten frames after closing, no second config dialog is open, so the one Enter opened
            // only one.
            Assert.DoesNotContain(Application.OpenForms.OfType<frmConfig>(), f => !f.IsDisposed);
            // Space, also through the display, leaves the title as usual once the dialog is gone.
            ProgramRun.Xdotool("keydown space sleep 0.1 keyup space");
            run.WaitFor(() => Gl.func == DxC.FUNC_SELECT, "the character select after the dialog");
        }

        [Fact]
        public void TheTitleLeadsToTheSelectWhereTheFighterIsTakenAndFiresItsLaser()
        {
            StartGame();
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => Gl.func == DxC.FUNC_SELECT, "the character select");
            // The helicopter at x 240 is lit first and the fighter at x 400 dark; Right swaps
            // them.
            run.WaitFor(() => ProgramRun.Near(ProgramRun.Pixel(window, 240, 240), 80, 200, 240), "the helicopter lit");
            Assert.True(ProgramRun.Near(ProgramRun.Pixel(window, 400, 240), 90, 90, 40), "the fighter dark");
            ProgramRun.Press(window, Keys.Right);
            run.WaitFor(() => ProgramRun.Near(ProgramRun.Pixel(window, 400, 240), 240, 240, 120), "the fighter lit");
            ProgramRun.Press(window, Keys.Z);
            run.WaitFor(() => Gl.func == DxC.FUNC_MAIN, "the stage");
            Assert.Equal(Gl.hPlayer[Gl.PLAYER_FIGHTER], Gl.oPlayer.Handle);
            // A new game begins at stage 1, rank 0, score 0.
            Assert.Equal(new[] { 1, 0, 0 }, new[] { Gl.vStage, Gl.vRank, Gl.vScore });
            Calm();
            // Z held 300 ms fires the laser; after Calm the first shot in oShot is it.
            ProgramRun.Press(window, Keys.Z, 300);
            Shot laser = Gl.oShot.First(s => s != null);
            Assert.Equal(24, laser.Height);
            // Y and vGameTime are read together on the window's thread, so the distance moved over
            // the frames elapsed gives the speed, checked against SPEED_LASER to three decimals.
            double[] before = ProgramRun.On(window, () => new[] { laser.Y, Gl.vGameTime });
            Frames(3);
            double[] after = ProgramRun.On(window, () => new[] { laser.Y, Gl.vGameTime });
            Assert.Equal(Gl.SPEED_LASER, (before[0] - after[0]) / (after[1] - before[1]), 3);
        }

        [Fact]
        public void TheStageScrollsAndBringsItsTableGroundEnemiesWavesCarriersBigZakoAndBosses()
        {
            StartStage(Keys.Left);
            int scroll = Gl.vScrollY;
            Frames(10);
            // vScrollY falls as the stage scrolls.
            Assert.True(Gl.vScrollY < scroll, "the background scrolls");

            Calm();
            // Two above the table's first entry time, so the scroll reaches it within frames as it
            // counts down.
            On(() => Gl.vScrollY = Gl.aEntryTime[0] + 2);
            run.WaitFor(() => Gl.oEnemy.Any(e => e != null && e.ATTR == Gl.ATTR_GROUND && e.X == DxC.SCREEN_X + Gl.aEntryX[0]), "the table's first ground enemy");

            Calm();
            // vGameTime 78 with vEnemyCnt 1 brings an air wave of two zako; vEnemyCnt 5 below
            // brings a carrier instead.
            On(() => { Gl.vScrollY = 3000; Gl.vGameTime = 78; Gl.vEnemyCnt = 1; });
            run.WaitFor(() => Enemies(Gl.CLASS_ZAKO).Count(e => e.ATTR == Gl.ATTR_AIR) == 2, "an air wave of two");

            Calm();
            On(() => { Gl.vScrollY = 3000; Gl.vGameTime = 78; Gl.vEnemyCnt = 5; });
            run.WaitFor(() => Gl.oEnemy.Any(e => e != null && e.haveItem == 1), "a carrier");
            Frames(20);
            // After 20 frames the carrier is found again by haveItem, and 99 damage destroys it,
            // leaving an item of kind ITEM_POW or above.
            int carrier = System.Array.FindIndex(Gl.oEnemy, e => e != null && e.haveItem == 1);
            Assert.True(carrier >= 0, "the carrier still there after it entered");
            On(() => AtariManager.EnemyDamage(carrier, 99));
            Assert.Contains(Gl.oItem, item => item != null && item.Kind >= Gl.ITEM_POW);

            Calm();
            // vGameTime 798 brings one big zako.
            On(() => { Gl.vScrollY = 3000; Gl.vGameTime = 798; });
            run.WaitFor(() => Enemies(Gl.CLASS_BIGZAKO).Length == 1, "a big zako");

            Calm();
            On(() => { Gl.vScrollY = 3000; Gl.vGameTime = 2998; });
            run.WaitFor(() => Enemies(Gl.CLASS_MIDDLEBOSS).Length == 1, "the middle boss at frame 3000");

            Calm();
            // vScrollY 3 with vBossFlag 0 lets the boss enter at the end of the scroll.
            On(() => { Gl.vScrollY = 3; Gl.vBossFlag = 0; });
            run.WaitFor(() => Enemies(Gl.CLASS_BOSS).Length == 1, "the boss at the end of the scroll");
        }

        [Fact]
        public void ShotsDestroyEnemiesForScoreItemsAreTakenAndTheHelicopterSpreadsWhenPoweredUp()
        {
            StartStage(Keys.Left);
            Calm();
            // A zako at the player's x and y 100 stands in the line of fire.
            On(() => Gl.oEnemy[0] = new Enemy(0, Gl.oPlayer.X, 100, 0, 1));
            ProgramRun.Key(window, Keys.Z, true);
            run.WaitFor(() => Gl.oEnemy[0] == null, "the enemy shot down");
            ProgramRun.Key(window, Keys.Z, false);
            // Shooting it down gives 100 points, a vanish effect and a small score item.
            Assert.Equal(100, Gl.vScore);
            Assert.Contains(Gl.oVanish, v => v != null);
            Assert.Contains(Gl.oItem, item => item != null && item.Kind == Gl.ITEM_SCORE_S);

            Calm();
            // Text ends measured before the items are taken, to compare afterwards.
            int shield = TextEnd(165, 440, blue);
            int bombs = TextEnd(400, 440, red);
            On(() =>
            {
                double x = Gl.oPlayer.X;
                double y = Gl.oPlayer.Y;
                foreach (int kind in new[] { Gl.ITEM_SCORE_S, Gl.ITEM_SCORE_L, Gl.ITEM_POW, Gl.ITEM_HP, Gl.ITEM_BOMB })
                {
                    // All five item kinds are dropped on the player, who takes them at once.
                    ItemManager.ItemDrop(kind, x, y);
                }
            });
            run.WaitFor(() => Gl.oItem.All(item => item == null), "the items taken");
            // Calm keeps the score, so the items add 1100 to the earlier 100; HP and Bomb both
            // reach 4.
            Assert.Equal(new[] { 1200, 4, 4 }, new[] { Gl.vScore, Gl.oPlayer.HP, Gl.oPlayer.Bomb });
            Frames(2);
            Assert.True(TextEnd(165, 440, blue) > shield, "a longer shield");
            Assert.True(TextEnd(400, 440, red) > bombs, "one more bomb");

            ProgramRun.Key(window, Keys.Z, true);
            run.WaitFor(() => ProgramRun.On(window, () => Gl.oShot.Any(s => s != null)), "a volley");
            ProgramRun.Key(window, Keys.Z, false);
            Shot[] volley = ProgramRun.On(window, () => Gl.oShot.Where(s => s != null).ToArray());
            // With the power-up, one volley is three shots at three distinct x.
            Assert.Equal(3, volley.Length);
            Assert.Equal(3, volley.Select(s => s.X).Distinct().Count());
        }

        [Fact]
        public void TheBombClearsBulletsAndHurtsEnemiesByButtonAndByAutoBomb()
        {
            StartStage(Keys.Left);
            Calm();
            On(() =>
            {
                Gl.oEnemy[0] = new Enemy(10, 200, 100, 0, 1);
                // A big zako and a bullet stand on the stage before the bomb.
                BalletManager.BalletMake(Gl.BALLET_NORM, Gl.AIM_RADIAN, 300, 50, Gl.PI / 2);
            });
            // X sets off a bomb at once: Bomb falls to 2, every bullet is cleared and the enemy is
            // hurt below 15 HP or gone.
            ProgramRun.Press(window, Keys.X);
            Assert.NotNull(Gl.oBomb);
            Assert.Equal(2, Gl.oPlayer.Bomb);
            Assert.DoesNotContain(Gl.oBallet, b => b != null);
            Assert.True(Gl.oEnemy[0] == null || Gl.oEnemy[0].HP < 15, "the big zako hurt");
            run.WaitFor(() => Gl.oBomb == null, "the bomb's end");

            Calm();
            // With auto-bomb on, a bullet at the player sets off a bomb in place of the hit: HP
            // stays 3 and Bomb goes from 2 to 1.
            On(() => { Gl.conf_AutoBomb = DX.TRUE; BulletAtPlayer(); });
            run.WaitFor(() => Gl.oBomb != null, "the auto-bomb");
            Assert.Equal(new[] { 3, 1 }, new[] { Gl.oPlayer.HP, Gl.oPlayer.Bomb });
        }

        [Fact]
        public void TheBlasterCostsShieldHurtsWhatItTouchesThenLeavesThePlayerWithoutDefence()
        {
            StartStage(Keys.Left);
            Calm();
            // A big zako over the player's centre column at y 60, in the beam's way.
            On(() => Gl.oEnemy[0] = new Enemy(10, Gl.oPlayer.X + Gl.oPlayer.Width / 2 - 32, 60, 0, 1));
            // C starts the blaster at once, costing one HP: 3 to 2.
            ProgramRun.Press(window, Keys.C);
            Assert.NotNull(Gl.oBlaster);
            Assert.Equal(2, Gl.oPlayer.HP);
            // A bullet in the beam's column is gone within two frames.
            On(() => BalletManager.BalletMake(Gl.BALLET_NORM, Gl.AIM_RADIAN, Gl.oPlayer.X + Gl.oPlayer.Width / 2, 200, 0));
            Frames(2);
            Assert.DoesNotContain(Gl.oBallet, b => b != null);
            run.WaitFor(() => Gl.oEnemy[0] == null, "the big zako destroyed by the beam");
            run.WaitFor(() => Gl.oBlaster == null, "the blaster's end");
            // After the blaster the player has no defence and Z fires no shot.
            Assert.Equal(DX.TRUE, Gl.oPlayer.IsNoDefence);
            ProgramRun.Press(window, Keys.Z, 500);
            Assert.DoesNotContain(Gl.oShot, s => s != null);
        }

        [Fact]
        public void APlayerHitIsDamagedThenDestroyedAndTheGameOverLeadsToTheTitle()
        {
            StartStage(Keys.Left);
            Calm();
            // An air enemy 16 pixels above the player collides, taking HP from 3 to 2 and making
            // the player invincible.
            On(() => Gl.oEnemy[0] = new Enemy(0, Gl.oPlayer.X, Gl.oPlayer.Y - 16, 0, 1));
            run.WaitFor(() => Gl.oPlayer.HP == 2, "the air enemy's hit");
            Assert.Equal(DX.TRUE, Gl.oPlayer.IsInvinsible);
            // Calm removes the enemy so no second hit comes while the invincible time runs.
            Calm();
            run.WaitFor(() => Gl.oPlayer.IsInvinsible == DX.FALSE, "the invincible time's end");
            // GainHP(-1) takes HP to 1, so the bullet after the next invincible time destroys the
            // player.
            On(() => Gl.oPlayer.GainHP(-1));
            run.WaitFor(() => Gl.oPlayer.IsInvinsible == DX.FALSE, "the invincible time's end");
            On(BulletAtPlayer);
            run.WaitFor(() => Gl.oPlayer == null, "the player destroyed");
            Assert.NotNull(Gl.oPlayerVanish);
            run.WaitFor(() => Gl.func == DxC.FUNC_GAMEOVER, "the game over");
            ProgramRun.Press(window, Keys.Z);
            run.WaitFor(() => Gl.func == DxC.FUNC_TITLE, "the title again");
        }

        [Fact]
        public void TheBossDestroyedClearsTheStageAndAfterStageFiveStageOneComesWithTheRankUp()
        {
            StartStage(Keys.Left);
            foreach (int stage in new[] { 1, 5 })
            {
                Calm();
                // Stage 1 cleared leads to stage 2; stage 5 cleared leads back to stage 1, with
                // vLoop and vRank raised to 2.
                On(() => { Gl.vStage = stage; Gl.vScrollY = 2; Gl.vBossFlag = 0; });
                run.WaitFor(() => Enemies(Gl.CLASS_BOSS).Length == 1, "the boss");
                // 999 damage to the boss's slot destroys it and starts its explosion.
                On(() => AtariManager.EnemyDamage(System.Array.FindIndex(Gl.oEnemy, e => e != null && e.EnemyClass == Gl.CLASS_BOSS), 999));
                Assert.NotNull(Gl.oBossExplode);
                run.WaitFor(() => Gl.func == DxC.FUNC_CLEAR, "the clear");
                ProgramRun.Press(window, Keys.Z);
                run.WaitFor(() => Gl.func == DxC.FUNC_MAIN, "the next stage");
            }
            Assert.Equal(new[] { 1, 2, 2 }, new[] { Gl.vStage, Gl.vLoop, Gl.vRank });
        }

        [Fact]
        public void TheFpsAndTheHitBoxShowWhenSet()
        {
            StartStage(Keys.Left);
            Calm();
            // FPS text is white ink from x 485; the hit box is pure red at the player's centre.
            System.Func<bool> fps = () => TextEnd(485, 440, c => c.R > 150 && c.G > 150 && c.B > 150) > 0;
            System.Func<bool> hitBox = () => ProgramRun.Near(ProgramRun.Pixel(window, (int)(Gl.oPlayer.X + Gl.oPlayer.Width / 2), (int)(Gl.oPlayer.Y + Gl.oPlayer.Height / 2)), 255, 0, 0);
            Assert.False(fps() || hitBox());
            // Both are off at first; set on the window's thread, both are drawn two frames later.
            On(() => { Gl.conf_ShowFPS = DX.TRUE; Gl.conf_ShowHit = DX.TRUE; });
            Frames(2);
            Assert.True(fps() && hitBox());
        }

        [Fact]
        public void EscapeQuitsTheGame()
        {
            // The built exe runs in its own process: Space leaves the title, then Escape must quit
            // with exit code 0.
            int exitCode = ProgramRun.RunWithXdotool("004_Zalrevia", "Zalrevia.exe",
                "windowfocus --sync {window}",
                "sleep 1 key space",
                "windowfocus --sync {window}",
                "sleep 1 keydown Escape sleep 0.2 keyup Escape");
            Assert.Equal(0, exitCode);
        }
    }
}
