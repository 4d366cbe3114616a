/*
 * Drives the 003_Fenlalor game through ProgramRun, which builds GameMain and plays it while the
 * test reads the window's pixels and, by reflection, the private rpgMap field. Play trims
 * GameMain's scenario list to the rows a test needs before MainStory starts, so each test plays
 * only its own scene and rows. Step and Steps press arrow keys and wait until the player's
 * movement counter is back at zero, so later pixel or position checks see a settled map. Shows,
 * TextIn, MessageLine, ItemLine and Face look at fixed screen spots; the dark colour at (400, 590)
 * marks a shown message board throughout.
 */
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fenlalor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 003_Fenlalor: GameMain and its RpgMap, played from the shipped data with the keys.
    /// </summary>
    public class FenlalorTests : System.IDisposable
    {
        /// <summary>
        /// Reflection handle for GameMain's non-public instance field rpgMap; Map reads it through
        /// game on every access.
        /// </summary>
        private static readonly FieldInfo rpgMap = typeof(GameMain).GetField("rpgMap", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// Assigned on the program's side only after the scenario list is trimmed; Play waits until
        /// it is non-null, so tests never see the untrimmed list.
        /// </summary>
        private GameMain game;
        private ProgramRun run;
        private Form window;

        // Makes the game as Program.Main does, keeps the scenario rows that the test plays, then
        // plays them; rows that end at once leave no window to wait for.
        private void Play(System.Predicate<AdventureInfo> rows, int scene = 0, bool endsAtOnce = false)
        {
            // RemoveAll drops every row the predicate rejects, so with WalkRow only the マップ row
            // with nSelectNo 0 is left to play.
            run = new ProgramRun("003_Fenlalor", () =>
            {
                GameMain made = new GameMain();
                made._lstAdventureInfo.RemoveAll(row => !rows(row));
                // Set after the trimming and before MainStory, so the wait at the end of Play
                // passes as soon as the scene has begun.
                game = made;
                made.MainStory(scene);
            });
            // A scene of rows that finish at once, such as the 移動 rows, can end before a window is
            // made, so no window is waited for.
            if (!endsAtOnce)
            {
                window = run.DxWindow();
            }
            run.WaitFor(() => game != null, "the game");
        }

        /// <summary>
        /// Ends the program run after each test; run stays null when no program was started.
        /// </summary>
        public void Dispose()
        {
            if (run != null)
            {
                run.Dispose();
            }
        }

        /// <summary>
        /// The free-walking map row; the route test keeps the マップ row with nSelectNo 1 instead.
        /// </summary>
        private static bool WalkRow(AdventureInfo row)
        {
            return row.strSelectMode == "マップ" && row.nSelectNo == 0;
        }

        private RpgMap Map
        {
            // Read anew rather than cached, so each check sees the field's current value.
            get { return (RpgMap)rpgMap.GetValue(game); }
        }

        // One square's step, or a turn where the way is shut: the key is let go before the step's
        // six frames end.
        private void Step(Keys key)
        {
            ProgramRun.Press(window, key, 120);
            // The player is lstPlayer[0]; waiting for nMoveChara to reach zero lets the next press
            // start from a finished step rather than arrive mid-step.
            run.WaitFor(() => Map.lstPlayer[0].nMoveChara == 0, "the step's end");
        }

        private void Steps(Keys key, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Step(key);
            }
        }

        private bool Shows(int x, int y, int red, int green, int blue)
        {
            // Near compares the window pixel with the colour, with whatever tolerance ProgramRun
            // applies.
            return ProgramRun.Near(ProgramRun.Pixel(window, x, y), red, green, blue);
        }

        // Whether white text stands in the box.
        private bool TextIn(int left, int top, int width, int height)
        {
            // One captured frame is scanned and the method returns at the first pixel whose three
            // channels all exceed 200; the using block disposes the bitmap on either return.
            using (Bitmap frame = ProgramRun.Frame(window))
            {
                for (int y = top; y < top + height; y++)
                {
                    for (int x = left; x < left + width; x++)
                    {
                        Color color = frame.GetPixel(x, y);
                        if (color.R > 200 && color.G > 200 && color.B > 200)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // The rows where the glyphs of a line of text stand.
        private bool MessageLine(int line)
        {
            return TextIn(160, 506 + line * 20, 400, 12);
        }

        private bool ItemLine(int line)
        {
            // Item rows start at y 6 with the same 20 pixel pitch in the left 200 columns, so
            // ItemLine(1) checks y 26 to 37.
            return TextIn(0, 6 + line * 20, 200, 12);
        }

        private bool Face(int red, int green, int blue)
        {
            // Both the board colour at (400, 590) and the speaker's colour at (70, 520) must
            // match, so a face colour seen without the board does not count.
            return Shows(400, 590, 30, 30, 50) && Shows(70, 520, red, green, blue);
        }

        [Fact]
        public void TheTitleMenuMovesItsMarkerWithWrappingAndStartsTheStory()
        {
            // Stays -1 until StartMenu writes the chosen index through out; the last wait needs it
            // to be 0.
            int started = -1;
            run = new ProgramRun("003_Fenlalor", () =>
            {
                game = new GameMain();
                game.StartMenu(out started);
                game.MainStory(started);
            });
            window = run.DxWindow();
            // Items stand 30 pixels apart from y 460 at x 337; with two items, 1 - item names the
            // other one, which must not show the marker.
            System.Func<int, bool> markerAt = item => Shows(337, 460 + item * 30, 250, 220, 60) && !Shows(337, 460 + (1 - item) * 30, 250, 220, 60);
            run.WaitFor(() => markerAt(0), "the marker on ゲームスタート");
            ProgramRun.Press(window, Keys.Down);
            run.WaitFor(() => markerAt(1), "the marker on 終了");
            // A second Down from the last item wraps to the first, and the two Up presses below
            // wrap the other way and end where the menu began.
            ProgramRun.Press(window, Keys.Down);
            run.WaitFor(() => markerAt(0), "Down wrapping to ゲームスタート");
            ProgramRun.Press(window, Keys.Up);
            run.WaitFor(() => markerAt(1), "Up wrapping to 終了");
            ProgramRun.Press(window, Keys.Up);
            run.WaitFor(() => markerAt(0), "the marker back on ゲームスタート");
            ProgramRun.Press(window, Keys.Return);
            // The first story text is known by 大樹's face colour, the same check the scene 1 test
            // uses.
            run.WaitFor(() => started == 0 && Face(70, 110, 200), "the story's first text");
        }

        [Fact]
        public void EnterOnTheQuitItemEndsTheProgram()
        {
            // Runs the built exe in its own process under xdotool: after focusing the window, Down
            // moves to the second item and Return chooses it.
            int exitCode = ProgramRun.RunWithXdotool("003_Fenlalor", "Fenlalor.exe",
                "windowfocus --sync {window}",
                "sleep 1 keydown Down sleep 0.2 keyup Down sleep 0.5 keydown Return sleep 0.2 keyup Return");
            // Exit code 0 is the quit the test expects.
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void AdvTextShowsTheSceneTheSpeakersFaceAndUpToThreeLinesThenAKeyGoesOn()
        {
            Play(row => row.nSceneNo == 1);
            run.WaitFor(() => Face(70, 110, 200), "大樹's face");
            Assert.True(Shows(700, 100, 200, 120, 70), "the background");
            Assert.True(Shows(150, 200, 70, 110, 200), "the portrait on the left");
            Assert.True(MessageLine(0) && MessageLine(1) && !MessageLine(2));
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => Face(80, 170, 90), "満's face");
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => Face(190, 90, 150), "佐々木's face");
            Assert.True(MessageLine(0) && MessageLine(1) && MessageLine(2));
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => Face(200, 160, 90), "the face for text with no speaker");
            // The last Space passes the final row, after which the scene and the run end.
            ProgramRun.Key(window, Keys.Space, true);
            Assert.True(run.Ended());
        }

        [Fact]
        public void RpgTextShowsOverTheMap()
        {
            // MainStory starts at scene 2 with only the RPG文章 rows left.
            Play(row => row.strSelectMode == "RPG文章", 2);
            run.WaitFor(() => Face(70, 110, 200), "大樹's face");
            // The grass colour above the board shows the map is still drawn behind the text.
            Assert.True(Shows(300, 200, 60, 140, 60), "the village's grass above the board");
            Assert.True(MessageLine(0));
        }

        [Fact]
        public void ARouteOfDigitsMovesItsCharacterByItselfAndZeroWaitsASecond()
        {
            Stopwatch watch = null;
            Play(row => row.strSelectMode == "マップ" && row.nSelectNo == 1);
            // lstPlayer[1] is the elder; the third argument allows 10 for the walk, and four
            // squares right from column 5 end at column 9.
            run.WaitFor(() => Map.lstPlayer[1].nX == 9, "the elder walking four squares right", 10);
            // Started only after the walk, so the time spent in Ended covers the route's trailing
            // 0, which must last over 800 ms.
            watch = Stopwatch.StartNew();
            Assert.True(run.Ended());
            Assert.True(watch.ElapsedMilliseconds > 800, "the wait at the route's 0");
            Assert.Equal(new[] { 21, 9, 5 }, new[] { Map.lstPlayer[1].nNo, Map.lstPlayer[1].nX, Map.lstPlayer[1].nY });
            // The route moves only the elder; the player keeps the place (12, 7) the row gives.
            Assert.Equal(new[] { 12, 7 }, new[] { Map.lstPlayer[0].nX, Map.lstPlayer[0].nY });
        }

        [Fact]
        public void TheArrowKeysWalkTheMapWallsStopThePlayerAndTheViewFollows()
        {
            Play(WalkRow);
            // From column 12, twelve steps reach column 1; the thirteenth press meets the wall at
            // column 0 and only turns, so nX stays 1.
            Steps(Keys.Left, 13);
            Assert.Equal(1, Map.lstPlayer[0].nX);
            // The stone wall at column 0 is drawn left of the player, who stays mid-screen.
            Assert.True(Shows(400, 250, 120, 120, 120), "the wall beside the player");
            // From row 7 six steps reach row 1; the last two presses only turn against the wall,
            // leaving the player facing up.
            Steps(Keys.Up, 8);
            Assert.Equal(new[] { 1, 1 }, new[] { Map.lstPlayer[0].nX, Map.lstPlayer[0].nY });
            Assert.Equal(MyDefine.DIRECTION_UP, Map.lstPlayer[0].nMuki);
        }

        [Fact]
        public void AMapChangeSquareMovesThePlayerAndTheTargetSquaresEndTheMapRow()
        {
            Play(WalkRow);
            // Six steps down from (12, 7) reach the change square, which puts the player on map 22
            // at (12, 2).
            Steps(Keys.Down, 6);
            Assert.Equal(new[] { 22, 12, 2 }, new[] { Map.lstPlayer[0].nNo, Map.lstPlayer[0].nX, Map.lstPlayer[0].nY });
            Assert.True(Shows(300, 300, 150, 110, 70), "the inn's floor");
            // The elder stands at (5, 5) of the village, not of the inn: facing that square here
            // says nothing.
            Steps(Keys.Left, 7);
            Steps(Keys.Down, 2);
            ProgramRun.Press(window, Keys.Return);
            // No message is expected, so there is nothing to wait for; the half second gives one
            // time to appear before the check.
            System.Threading.Thread.Sleep(500);
            Assert.False(Shows(400, 590, 30, 30, 50), "no message from another map's person");
            // Back to (12, 2) and then three steps down to (12, 5), one short of the target
            // squares, so the run must still be going.
            Steps(Keys.Up, 2);
            Steps(Keys.Right, 7);
            Steps(Keys.Down, 3);
            Assert.False(run.Ended(300));
            // Holding Down steps onto row 6, a target square, which ends the map row and with it
            // the run.
            ProgramRun.Key(window, Keys.Down, true);
            Assert.True(run.Ended());
            Assert.Equal(6, Map.lstPlayer[0].nY);
        }

        [Fact]
        public void EnterFacingAPersonOrAnItemSpotShowsItsMessageAndGivesEachItemOnce()
        {
            Play(WalkRow);
            // From (12, 7), seven steps left and two presses up bring the player next to the elder
            // at (5, 5), facing him.
            Steps(Keys.Left, 7);
            Steps(Keys.Up, 2);
            ProgramRun.Press(window, Keys.Return);
            run.WaitFor(() => Face(200, 160, 90) && MessageLine(1), "the elder's message");
            ProgramRun.Press(window, Keys.Space);

            Steps(Keys.Right, 5);
            Steps(Keys.Up, 3);
            ProgramRun.Press(window, Keys.Return);
            run.WaitFor(() => Face(200, 160, 90) && MessageLine(0) && !MessageLine(1), "the pamphlet's message");
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => !Shows(400, 590, 30, 30, 50), "the message gone");
            // The item list shows its first row once the message is closed.
            Assert.True(ItemLine(0) && !ItemLine(1), "one item listed");
            // A second Enter at the same spot, with the pamphlet already held, brings no message.
            ProgramRun.Press(window, Keys.Return);
            System.Threading.Thread.Sleep(500);
            Assert.False(Shows(400, 590, 30, 30, 50), "no message for an item already held");

            // Four steps right and one up face the spot of the village map; taking it adds the
            // second row of the item list.
            Steps(Keys.Right, 4);
            Step(Keys.Up);
            ProgramRun.Press(window, Keys.Return);
            run.WaitFor(() => Shows(400, 590, 30, 30, 50), "the village map's message");
            ProgramRun.Press(window, Keys.Space);
            run.WaitFor(() => ItemLine(1), "two items listed");
        }

        [Fact]
        public void AMoveRowPlacesACharacter()
        {
            // Only 移動 rows remain and they finish at once, so no window is waited for and the run
            // has already ended when checked.
            Play(row => row.strSelectMode == "移動", 0, true);
            Assert.True(run.Ended());
            // lstPlayer[2], a third character, is placed on map 22 at (16, 4).
            Assert.Equal(new[] { 22, 16, 4 }, new[] { Map.lstPlayer[2].nNo, Map.lstPlayer[2].nX, Map.lstPlayer[2].nY });
        }
    }
}
