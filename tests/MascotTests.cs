/*
 * Runs the 001_MascotPlactice program through its assembly's entry point inside a ProgramRun and
 * checks it from outside: commands go into form2's textBox1 and are sent by button1, and results
 * come back from listView1 on commentForm, from MessageToast windows, from the settings file and
 * from the colour at the mascot's middle. Start shares state with the program through the static
 * Program.gv, cleared before each start so the wait sees only the new instance's windows. Work on
 * the forms goes through ProgramRun.On, while real mouse and keyboard input is sent with xdotool.
 * Each start deletes the settings file unless told to keep it, so saved settings and shortcuts
 * carry over only within one test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MascotPlactice;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 001_MascotPlactice, started through Program.Main: commands are typed into the command box
    /// and sent with the 疎通 button or Enter, and the remark list, the windows and the drawn
    /// mascot are read between the frames of Main's loop.
    /// </summary>
    public class MascotTests : IDisposable
    {
        /// <summary>
        /// The program's entry point, found from Form1's assembly and invoked by reflection in
        /// Start.
        /// </summary>
        private static readonly MethodInfo main = typeof(Form1).Assembly.EntryPoint;
        private static readonly string folder = ProgramRun.PartFolder("001_MascotPlactice");
        /// <summary>
        /// setting.ini under mascot_data in the program's folder, deleted by Start and read with
        /// Shift_JIS in the timesignal test.
        /// </summary>
        private static readonly string settings = Path.Combine(folder, "mascot_data", "setting.ini");
        private ProgramRun run;
        private GlobalVariable gv;

        // Starts the program as its start command does; with no settings file unless kept.
        private void Start(bool keepSettings = false)
        {
            // Ends any earlier run first, so a test can start the program twice and see what the
            // second start restores.
            Dispose();
            if (!keepSettings)
            {
                File.Delete(settings);
            }
            // Cleared so the wait below can only succeed on the gv made by this start, not one
            // left from an earlier run.
            Program.gv = null;
            run = new ProgramRun("001_MascotPlactice", () => main.Invoke(null, null));
            // All three windows exist once commentForm is visible; gv is copied only then.
            run.WaitFor(() => Program.gv != null && Program.gv.commentForm != null && Program.gv.commentForm.Visible, "the three windows");
            gv = Program.gv;
        }

        public void Dispose()
        {
            if (run != null)
            {
                run.Dispose();
            }
        }

        private Control Find(Form form, string name)
        {
            // Searches nested controls as well and takes the first match; a missing name throws.
            return form.Controls.Find(name, true)[0];
        }

        // Types the text into the command box and sends it with the 疎通 button.
        private void Command(string text)
        {
            // The text is set and the button clicked on form2's thread, as WinForms controls
            // require.
            ProgramRun.On(gv.form2, () =>
            {
                Find(gv.form2, "textBox1").Text = text;
                ((Button)Find(gv.form2, "button1")).PerformClick();
            });
        }

        // The remark list's rows: importance, time, text and duration.
        private string[][] Rows()
        {
            // Column 2 of each row is the remark text and column 3 its duration, used by Remarks
            // and the memo test.
            ListView list = (ListView)Find(gv.commentForm, "listView1");
            return ProgramRun.On(gv.commentForm, () => list.Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray());
        }

        private string[] Remarks()
        {
            return Rows().Select(row => row[2]).ToArray();
        }

        private string Said(Func<string, bool> which, string what, int seconds = 20)
        {
            string remark = null;
            // The assignment inside the condition keeps the first match of the last poll, so the
            // caller gets the remark that ended the wait.
            run.WaitFor(() => (remark = Remarks().FirstOrDefault(which)) != null, what, seconds);
            return remark;
        }

        private void Said(string remark, int seconds = 20)
        {
            // Exact match; the default 20 seconds covers remarks that come after a delay.
            Said(r => r == remark, "the remark " + remark, seconds);
        }

        private string[] Toasts()
        {
            // Only toasts not yet disposed count; a toast's text is that of its first control.
            return Application.OpenForms.OfType<MessageToast>().Where(t => !t.IsDisposed).Select(t => t.Controls[0].Text).ToArray();
        }

        // The colour of the drawn mascot's middle.
        private bool Pose(int red, int green, int blue)
        {
            Character ch = gv.form.GetCh();
            // The point is taken from the Character's own place and size, so the check follows the
            // mascot wherever it has been moved.
            return ProgramRun.Near(ProgramRun.Pixel(gv.form, ch.getX() + ch.getWidth() / 2, ch.getY() + ch.getHeight() / 2), red, green, blue);
        }

        // Presses the left button at the screen point, holds it, moves it by the offset in steps
        // and lets go.
        private void Drag(Point from, int dx, int dy)
        {
            // Holds the button 0.6 s before moving, then makes ten moves each a tenth further: for
            // dx -200 the pointer passes x - 20, x - 40 and so on to x - 200.
            ProgramRun.Xdotool("mousemove " + from.X + " " + from.Y + " mousedown 1 sleep 0.6");
            for (int i = 1; i <= 10; i++)
            {
                ProgramRun.Xdotool("mousemove " + (from.X + dx * i / 10) + " " + (from.Y + dy * i / 10) + " sleep 0.05");
            }
            // The pauses around the release let the program handle the last move before the button
            // goes up.
            ProgramRun.Xdotool("sleep 0.3 mouseup 1 sleep 0.3");
        }

        [Fact]
        public void TheStartOpensTheMascotTheCommandBoxAndTheRemarkListAndGreets()
        {
            Start();
            Assert.True(gv.form.Visible && gv.form2.Visible && gv.commentForm.Visible);
            // Any of the five greetings passes.
            Said(r => new[] { "こんにちは。", "ニイ ハオ。", "グッド アフタヌーン。", "グーテン モルゲン。", "ボンジュール。" }.Contains(r), "a greeting");
            run.WaitFor(() => Pose(90, 110, 160), "the standing mascot");
            Character ch = gv.form.GetCh();
            // form2 sits 30 pixels below the mascot's bottom edge, and commentForm's bottom meets
            // the mascot's top.
            Assert.Equal(ch.getY() + ch.getHeight() + 30, gv.form2.DesktopLocation.Y);
            Assert.Equal(ch.getY(), gv.commentForm.DesktopBounds.Bottom);
        }

        // Starts a program named mascotwatch that runs for the seconds given.
        private static Process StartWatched(int seconds)
        {
            // A copy of /bin/sleep named mascotwatch gives a process with a known name that lives
            // for the given seconds; true lets it overwrite an earlier copy.
            string program = Path.Combine(Path.GetTempPath(), "mascotwatch");
            File.Copy("/bin/sleep", program, true);
            Process.Start("chmod", "+x " + program).WaitForExit();
            return Process.Start(program, seconds.ToString());
        }

        [Fact]
        public void CheckWatchesARunningProcessAndTellsItsEndAndTellsAtOnceOfOneNotRunning()
        {
            // The watched process is started before the program, so /check finds it running.
            using (Process watched = StartWatched(60))
            {
                Start();
                Command("/check mascotwatch");
                Said("CheckProcess!! mascotwatchを見張るよ!!");
                run.WaitFor(() => Pose(230, 140, 40), "the watching pose");
                // Killing it and waiting for its exit is what the watcher then reports.
                watched.Kill();
                watched.WaitForExit();
                Said("mascotwatchは終了したよ!!");
                run.WaitFor(() => Toasts().Contains("[プロセス監視] mascotwatchは終了したよ!!"), "the toast");
                Command("/check nosuchprogram");
                // A name with no running process is told of at once, within 2 seconds.
                Said("CheckProcess… nosuchprogramは見つからなかったよ", 2);
                Command("/check");
                // /check with no name falls through to the general error remark.
                Said("疎通内容が正しく無いかもしれないでゴザル。", 2);
            }
        }

        [Fact]
        public void HideAndShowOrHeyTakeTheMascotAndTheListAwayAndBack()
        {
            Start();
            // After each /hide, /show, hey and Hey must each bring both windows back.
            foreach (string show in new[] { "/show", "hey", "Hey" })
            {
                Command("/hide");
                Assert.False(gv.form.Visible || gv.commentForm.Visible);
                // Either of two hiding remarks may be chosen.
                Assert.Contains(Remarks(), r => r == "隠れるね。" || r == "隠れ身の術！！");
                Command(show);
                Assert.True(gv.form.Visible && gv.commentForm.Visible);
            }
            Said("よっこいしょ！");
        }

        [Fact]
        public void DiceThrowsTheFacesAndCountGivenWithOneD6ByDefault()
        {
            Start();
            Command("/dice");
            Command("/dice 20 3");
            Command("/dice x");
            string[] throws = Remarks().Where(r => r.StartsWith("DICE: ")).ToArray();
            // /dice alone and /dice x both give one six-faced die, 1d6; /dice 20 3 throws three
            // twenty-faced dice, written 3d20.
            Assert.Equal(new[] { "1d6", "3d20", "1d6" }, throws.Select(r => r.Split(' ')[1].TrimEnd(':')));
            // The third word is the total: one d6 gives 1 to 6 and three d20 give 3 to 60.
            int[] results = throws.Select(r => int.Parse(r.Split(' ')[2])).ToArray();
            Assert.InRange(results[0], 1, 6);
            Assert.InRange(results[1], 3, 60);
            Assert.InRange(results[2], 1, 6);
        }

        [Fact]
        public void TimesignalIsSavedAndRestoredAtTheNextStart()
        {
            Start();
            Command("/timesignal off");
            Said("時報は止めるでゴザル。");
            // The setting is saved as a tab-separated line whose last field is False.
            Assert.Contains("時報\t時報\tFalse", File.ReadAllLines(settings, Encoding.GetEncoding("Shift_JIS")));
            Start(true);
            // Without on or off the setting turns over, so the restored off becomes on.
            Command("/timesignal");
            Said("時報の件、任されたでゴザルよ！");
            // The turned-over value is written back as True.
            Assert.Contains("時報\t時報\tTrue", File.ReadAllLines(settings, Encoding.GetEncoding("Shift_JIS")));
        }

        [Fact]
        public void TimerCountsMinutesTellsItsStateAndTellsWhenTheTimeIsUp()
        {
            // 120 seconds outlive the one-minute timer, so the process is still running when the
            // time is up.
            using (Process watched = StartWatched(120))
            {
                Start();
                // A process watched before the timer is set is still watched once the time is up.
                Command("/check mascotwatch");
                Command("/timer");
                Said("今何も受け付けていないでゴザル。");
                // A number without m is refused with the format remark.
                Command("/timer 5");
                Said("/timer は「/timer Nm」(N=数字)の形式で疎通して欲しいでゴザル。");
                Command("/timer 1m");
                Said("1分間、計るでゴザルよ。");
                run.WaitFor(() => Pose(230, 210, 60), "the time keeping pose");
                Command("/timer");
                Said("1分で受け付けているでゴザル。");
                // A remark ending in 、経過したでゴザルよ。 comes before the minute is up.
                Said(r => r.EndsWith("、経過したでゴザルよ。"), "the time passed");
                // Up to 75 seconds are allowed for the one-minute timer.
                Said("[タイマー] 1分経ったでゴザルよ！", 75);
                Assert.Contains("[タイマー] 1分経ったでゴザルよ！", Toasts());
                // Killed only after the timer has rung, so the watch set before the timer must
                // still be active.
                watched.Kill();
                watched.WaitForExit();
                Said("mascotwatchは終了したよ!!");
            }
        }

        [Fact]
        public void AlarmTakesAFullTimeTellsItsStateAndRingsAtTheTime()
        {
            Start();
            Command("/alarm");
            Said("アラームは「/alarm HH:MM:DD」(HH:時,MM:分,SS:秒) の形式で受付けているでゴザル。");
            // 1:2:3 is refused, while the time formatted HH:mm:ss below is taken.
            Command("/alarm 1:2:3");
            Said("/alarm アラームは「/alarm HH:MM:DD」(HH:時,MM:分,SS:秒) の形式で疎通して欲しいでゴザル。");
            // Four seconds ahead, so the state check below runs before the alarm rings.
            string time = DateTime.Now.AddSeconds(4).ToString("HH:mm:ss");
            Command("/alarm " + time);
            Said("/alarm " + time + " でアラームを受け付けたでゴザル！");
            Command("/alarm");
            Said("/alarm アラームは「" + time + "」で受け付けているでゴザル。");
            Said("[アラーム] " + time + " になったでゴザルよ！");
            run.WaitFor(() => Toasts().Contains("[アラーム] " + time + " になったでゴザルよ！"), "the toast");
        }

        [Fact]
        public void MemoLeavesARemarkThatDoesNotExpire()
        {
            Start();
            Command("/memo 牛乳を買う");
            // A duration of -1 marks a remark that does not expire; the row keeps the whole
            // command, spaces included.
            Assert.Contains(Rows(), row => row[2] == "/memo 牛乳を買う" && row[3] == "-1");
            Command("/memo 牛乳を 二本 買う");
            Assert.Contains(Rows(), row => row[2] == "/memo 牛乳を 二本 買う" && row[3] == "-1");
        }

        [Fact]
        public void ShortcutsAreRegisteredListedDeletedAndKeptForTheNextStart()
        {
            Start();
            Command("/shortcut list");
            // With no settings file the list starts empty.
            Said("/shortcut list 一覧に表示するものは無かったよ！");
            // The target keeps its space: everything after the key is taken as the path.
            Command("/shortcut regist ed /opt/my editor");
            Said("/shortcut regist ed /opt/my editorを登録したよ！");
            // The second start keeps the file, so the shortcut listed next must have been saved.
            Start(true);
            Command("/shortcut list");
            // Listed rows are numbered from 1.
            Said("1 ed /opt/my editor");
            Command("/shortcut delete ed");
            Said("/shortcut delete edを削除したよ！");
            // Deleting it again tells that it is missing.
            Command("/shortcut delete ed");
            Said("/shortcut delete edは無かったよ！");
        }

        [Fact]
        public void StartLaunchesTheRegisteredProgramAndTellsOfAnUnknownOrMissingKey()
        {
            string script = Path.Combine(Path.GetTempPath(), "mascot_start.sh");
            string marker = script + ".done";
            // Removed first so that File.Exists below shows a run by this test only.
            File.Delete(marker);
            // The script only creates the marker file, which proves /start ran the registered
            // target.
            File.WriteAllText(script, "#!/bin/sh\ntouch " + marker + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Start();
            Command("/shortcut regist mark " + script);
            Command("/start mark");
            Said("/start mark 起動したでゴザル！");
            run.WaitFor(() => File.Exists(marker), "the program's run");
            Command("/start nokey");
            Said("/start nokey は無かったでゴザル。");
            Command("/start");
            Said("/start 何を起動すれば良いのか分からないでゴザル……。");
        }

        [Fact]
        public void HelpListsTheCommandsAndAnUnknownCommandGetsTheErrorRemark()
        {
            Start();
            Command("/help");
            // Sixteen help rows begin with 「/.
            Assert.Equal(16, Remarks().Count(r => r.StartsWith("「/")));
            Said("「/help」この一覧を表示する");
            Command("/nosuch");
            Said("疎通内容が正しく無いかもしれないでゴザル。");
        }

        [Fact]
        public void DaisyBellIsAnsweredDifferentlyEachTimeThenSung()
        {
            Start();
            // The first daisy bell gets the question; each of the next three adds one answer from
            // the three, counted so every press must add exactly one.
            Command("daisy bell");
            Said("Daisy Bell？　何のことでゴザルか…？");
            string[] answers = { "それは……。", "……。", "彼は天才でゴザル。" };
            for (int i = 1; i <= 3; i++)
            {
                Command("daisy bell");
                run.WaitFor(() => Remarks().Count(r => answers.Contains(r)) == i, "answer " + i);
            }
            // The fifth daisy bell starts the song; 40 seconds are allowed for its eight lines to
            // reach the last.
            Command("daisy bell");
            Said("Of a bicycle made for two.", 40);
            string[] song = { "Daisy, Daisy,", "Give me your answer do!", "I'm half crazy,", "All for the love of you!",
                "It won't be a stylish marriage,", "I can't afford a carriage", "But you’ll look sweet upon the seat", "Of a bicycle made for two." };
            // Each song line must appear once and in this order.
            Assert.Equal(song, Remarks().Where(r => song.Contains(r)));
        }

        [Fact]
        public void ExitOrClosingTheMascotEndsTheProgram()
        {
            Start();
            // /exit and closing the mascot's form each end a run; the Start in between begins a
            // fresh program.
            Command("/exit");
            Assert.True(run.Ended());
            Start();
            ProgramRun.On(gv.form, () => gv.form.Close());
            Assert.True(run.Ended());
        }

        [Fact]
        public void UpAndDownWalkTheCommandHistoryAndTheCrossClearsTheBox()
        {
            Start();
            TextBox box = (TextBox)Find(gv.form2, "textBox1");
            // Keys go through the display to the box, focused by a click as a user's hand does.
            Point middle = ProgramRun.On(gv.form2, () => box.PointToScreen(new Point(box.Width / 2, box.Height / 2)));
            ProgramRun.Xdotool("mousemove " + middle.X + " " + middle.Y + " click 1 sleep 0.3 type --delay 30 /dice");
            // Return sends /dice; /memo a is then typed but not yet sent.
            ProgramRun.Xdotool("key Return sleep 0.3 type --delay 30 \"/memo a\"");
            Func<string, string> key = k =>
            {
                ProgramRun.Xdotool("key " + k + " sleep 0.3");
                return ProgramRun.On(gv.form2, () => box.Text);
            };
            // The keys run left to right: Return sends /memo a and empties the box, Up walks back
            // to /memo a and /dice and stays on the oldest, and Down walks forward to /memo a and
            // then the empty box.
            Assert.Equal(new[] { "", "/memo a", "/dice", "/dice", "/memo a", "" }, new[] { key("Return"), key("Up"), key("Up"), key("Up"), key("Down"), key("Down") });
            ProgramRun.On(gv.form2, () =>
            {
                // button2 is the cross; clicking it empties the box whatever it held.
                box.Text = "typing";
                ((Button)Find(gv.form2, "button2")).PerformClick();
            });
            Assert.Equal("", ProgramRun.On(gv.form2, () => box.Text));
        }

        [Fact]
        public void RemarksComeByThemselvesChangeThePoseAndLeaveWhenTheirTimeIsUp()
        {
            Start();
            // A remark is picked every 1100 frames; one pick in ten says nothing.
            int greetings = Remarks().Length;
            run.WaitFor(() => Remarks().Length > greetings, "a remark of its own", 90);

            SingleWordBot bot = gv.form.GetSWB();
            foreach (string mode in new[] { SingleWordBot.SINGLE_WORD_MODE_KATON, SingleWordBot.SINGLE_WORD_MODE_HAIKU })
            {
                // SelectSingleWord is called on the form's thread until it lands on the wanted
                // mode; each mode then shows its own pose colour.
                ProgramRun.On(gv.form, () =>
                {
                    while (bot.singleWordMode != mode)
                    {
                        bot.SelectSingleWord();
                    }
                });
                run.WaitFor(() => mode == SingleWordBot.SINGLE_WORD_MODE_KATON ? Pose(220, 50, 40) : Pose(60, 170, 90), mode + " pose");
            }
            ProgramRun.On(gv.form, () =>
            {
                while (bot.singleWordMode != SingleWordBot.SINGLE_WORD_MODE_HAIKU_MISS)
                {
                    bot.SelectSingleWord();
                }
            });
            run.WaitFor(() => Pose(150, 80, 180), "the haiku miss pose");

            ProgramRun.On(gv.commentForm, () =>
            {
                // Dated 200 seconds back with a duration of 150, this remark is already past its
                // time and must leave; the new one with the same duration stays.
                gv.commentForm.SetComment("小", DateTime.Now.AddSeconds(-200).ToString(), "古い発言", "150");
                gv.commentForm.SetComment("小", DateTime.Now.ToString(), "新しい発言", "150");
            });
            run.WaitFor(() => !Remarks().Contains("古い発言"), "the old remark leaving", 15);
            Assert.Contains("新しい発言", Remarks());
        }

        [Fact]
        public void TheMouseDragsTheMascotWithTheBoxAndListFollowingThenTheBoxAndTheList()
        {
            Start();
            // Each start in one process places the full-screen form one step further down the
            // screen; it is put back over the whole screen, near where a start of its own finds it, since
            // the box and the list compare its mouse point with their places on the screen.
            ProgramRun.On(gv.form, () => gv.form.DesktopLocation = Point.Empty);
            // Turns the form's origin into screen coordinates, since xdotool works on screen
            // points.
            Point origin = ProgramRun.On(gv.form, () => gv.form.PointToScreen(Point.Empty));
            Character ch = gv.form.GetCh();
            Point mascot = new Point(ch.getX(), ch.getY());
            // The press lands 60 right and 80 down inside the mascot, which is then dragged by
            // (-200, -100).
            Drag(new Point(origin.X + mascot.X + 60, origin.Y + mascot.Y + 80), -200, -100);
            Assert.Equal(new Point(mascot.X - 200, mascot.Y - 100), new Point(ch.getX(), ch.getY()));
            // form2 and commentForm follow at their usual offsets below and above the moved
            // mascot.
            Assert.Equal(new Point(ch.getX(), ch.getY() + ch.getHeight() + 30), gv.form2.DesktopLocation);
            Assert.Equal(new Point(ch.getX(), ch.getY() - gv.commentForm.Height), gv.commentForm.DesktopLocation);

            // A press just left of a window, on the mascot's full-screen form, takes that window.
            foreach (Form form in new Form[] { gv.form2, gv.commentForm })
            {
                Point before = form.DesktopLocation;
                // The press is 4 pixels left of the window's left edge and 20 down, and the window
                // must move by the whole offset.
                Drag(new Point(before.X - 4, before.Y + 20), 80, 40);
                Assert.Equal(new Point(before.X + 80, before.Y + 40), form.DesktopLocation);
            }
        }
    }
}
