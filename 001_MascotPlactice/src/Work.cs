/*
 * Turns typed command lines into mascot actions and runs periodic checks for them. SetCommand
 * splits a line on spaces and dispatches on the first word, replying through
 * Program.gv.commentForm.SetComment. It keeps per-command state in fields: the watched process
 * name, the timer limit and count, the alarm time, the time-signal flag and a hidden-command
 * counter. DoWorking is the tick: each call advances a counter and checks the watched process on
 * every hundredth call. It then runs the time-signal, timer and alarm checks, each acting only
 * when the clock second differs from the one saved at the end of the previous tick. InitWork loads
 * the time-signal flag from settings, and shortcut and time-signal changes are written back
 * through Program.gv.sdp.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace MascotPlactice
{
    /// <summary>
    /// One instance holds all command state, and SetCommand and the tick methods read and write the
    /// same fields, so a timer, alarm or watch set by a command is picked up by the following
    /// DoWorking calls.
    /// </summary>
    public class Work
    {
        /// <summary>
        /// Values reported by GetWorkName: the process name while a watch is active, and the timer
        /// name while a timer runs, since setting a timer replaces the watch name until the timer
        /// ends.
        /// </summary>
        public static readonly string WORKNAME_PROCESS_CHECK = "CheckProcess";
        public static readonly string WORKNAME_TIME_KEEPER = "TimeKeeper";
        /// <summary>
        /// Number of DoWorking calls between two process lookups; the test time % 100 == 0 picks
        /// every hundredth call.
        /// </summary>
        private static readonly int CHECK_PROCESS_INTERVAL_TIME = 100;

        /// <summary>
        /// Empty when idle; DoWorking calls CheckProcess only when this and processCheckTarget are
        /// both non-empty.
        /// </summary>
        private String workName = String.Empty;
        /// <summary>
        /// Words of the latest command line, rebuilt on every SetCommand call, so a branch never
        /// sees words from an earlier line.
        /// </summary>
        private List<String> command;
        /// <summary>
        /// Name passed to Process.GetProcessesByName; an empty value means no process is being
        /// watched.
        /// </summary>
        private String processCheckTarget = String.Empty;
        /// <summary>
        /// Tick counter, wrapped back to 0 in DoWorking so the modulo test keeps working without
        /// overflow.
        /// </summary>
        private int time;
        /// <summary>
        /// True while HideMode has hidden both forms; HideMode and ShowMode test it so repeating
        /// either command changes nothing.
        /// </summary>
        private bool hideMode;
        /// <summary>
        /// Starts as true; InitWork replaces it only when the stored setting parses as a bool.
        /// </summary>
        private bool isTimeSignal = true;
        /// <summary>
        /// Timer length in seconds; 0 means no timer, which both DoTimer and the timer status query
        /// test.
        /// </summary>
        private int secondTimerLimit;
        /// <summary>
        /// Seconds counted so far, one for each tick in which the clock second changed.
        /// </summary>
        private int secondTimer;
        /// <summary>
        /// Validated "HH:MM:SS" text, or empty when no alarm is pending; DoAlerm parses it again
        /// without further checks.
        /// </summary>
        private String alarmTime = String.Empty;
        /// <summary>
        /// Clock value saved at the end of each DoWorking; it starts as default(DateTime), so the
        /// very first tick always sees a changed second.
        /// </summary>
        private DateTime beforeDt;
        /// <summary>
        /// Counts uses of the hidden command; it stops growing at 11 and selects the reply stage in
        /// HiddenCommandDaisyBell.
        /// </summary>
        private int daisy_bell_question_num = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Work()
        {
        }
        /// <summary>
        /// コマンドを元に処理を実行するための準備を行う関数
        /// </summary>
        /// <param name="passCommand">入力されたコマンド全体</param>
        public void SetCommand(String passCommand)
        {
            // コマンドを空白で分割して格納
            command = new List<string>();
            // Splitting on a single space keeps empty words for repeated spaces, and Split always
            // returns at least one element, so command[0] exists even for empty input.
            String[] bufCommand = passCommand.Split(' ');
            for (int i = 0; i < bufCommand.Length; i++)
            {
                command.Add(bufCommand[i]);
            }

            // With no target word this branch is skipped, and the first word is tested against the
            // later branches instead.
            if (command[0].Equals(ConstantWord.COMMAND_WORD.PROCESS_CHECK) && 2 <= command.Count)
            {
                // プロセスの監視を起動する
                workName = WORKNAME_PROCESS_CHECK;
                processCheckTarget = command[1];

                // プロセスを検索して起動中の場合は監視する
                Process[] ary =  Process.GetProcessesByName(processCheckTarget);
                // Only a process that is already running gets watched; otherwise the watch state
                // is cleared at once and DoWorking never calls CheckProcess for it.
                if (ary.Length != 0)
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "CheckProcess!! " + command[1] + "を見張るよ!!", "120");
                }else
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "CheckProcess… " + command[1] + "は見つからなかったよ", "120");
                    command = null;
                    workName = String.Empty;
                    processCheckTarget = String.Empty;
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.HIDE))
            {
                // 顔を隠す
                HideMode();
                
                Random rnd = new Random();
                // Next(10) gives 0 to 9, so the values 0 and 1 (two in ten) pick the first reply
                // and the other eight pick the second.
                int hide = rnd.Next(10);
                if (0 <= hide && hide < 2)
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "隠れるね。", "120");
                }else
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "隠れ身の術！！", "120");
                }
                command = null;
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.SHOW_SHOW)
                || command[0].Equals(ConstantWord.COMMAND_WORD.SHOW_HEY1)
                || command[0].Equals(ConstantWord.COMMAND_WORD.SHOW_HEY2))
            {
                // 顔を晒す
                ShowMode();
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "よっこいしょ！", "120");
                command = null;
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.EXIT))
            {
                // 終了する
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "Bye!", "120");
                command = null;
                // The farewell comment is set first; Application.Exit then asks the message loops
                // to end and close the windows.
                Application.Exit();
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.DICE))
            {
                // ダイスを振る
                int faceNum = 6;
                int diceNum = 1;
                // A missing, non-numeric or below 1 face count falls back to 6, and the dice count
                // falls back to 1, giving the 1d6 default named in the help.
                if (2 <= command.Count)
                {
                    if (int.TryParse(command[1].ToString(), out faceNum) == false || faceNum < 1)
                    {
                        faceNum = 6;
                    }
                }
                if (3 <= command.Count)
                {
                    // A failed parse leaves diceNum at 0, hence the reset; a parsed 0 or negative
                    // count is kept, so DiceThrow loops no times and reports 0.
                    if (int.TryParse(command[2].ToString(), out diceNum) == false)
                    {
                        diceNum = 1;
                    }
                }
                // For example "10 3" as arguments rolls three dice of 1 to 10 and shows "DICE:
                // 3d10: " followed by their sum.
                int result = DiceThrow(faceNum, diceNum);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "DICE: " + diceNum + "d" + faceNum + ": " + result.ToString(), "180");
                command = null;

            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.TIMESIGNAL))
            {
                // 時報を担当するなら
                if (1 < command.Count)
                {
                    // Only these exact spellings change the flag; any other argument leaves it as
                    // it was, but the state is still saved and announced.
                    if ((command[1].ToString() == "on") || (command[1].ToString() == "ON"))
                    {
                        isTimeSignal = true;
                    }
                    else if ((command[1].ToString() == "off") || (command[1].ToString() == "OFF"))
                    {
                        isTimeSignal = false;
                    }
                }
                else
                {
                    // With no argument the flag is toggled.
                    if (isTimeSignal == true)
                    {
                        isTimeSignal = false;
                    }
                    else
                    {
                        isTimeSignal = true;
                    }
                }
                // Kind and key are the same constant; the value is stored as "True" or "False",
                // which InitWork reads back with bool.TryParse.
                Program.gv.sdp.SetSettingData(ConstantWord.SETTING_KIND.TIME_SIGNAL,
                    ConstantWord.SETTING_KIND.TIME_SIGNAL, isTimeSignal.ToString());

                if (isTimeSignal == true)
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "時報の件、任されたでゴザルよ！", "120");
                }
                else
                {
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "時報は止めるでゴザル。", "120");
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.TIMER))
            {
                // タイマーを設定する
                if (1 < command.Count)
                {
                    // The number must come before an "m" found at index 1 or later; "m5" (index 0)
                    // and "5" (no m, index -1) both get the format hint.
                    if (1 <= command[1].IndexOf("m"))
                    {
                        int value;
                        // Only the text before the first "m" is parsed: "5m" gives 5 and a limit
                        // of 300 seconds, and anything after the m is ignored; a non-number such
                        // as "xm" produces no reply at all.
                        if (int.TryParse(command[1].Substring(0, command[1].IndexOf("m")), out value))
                        {
                            secondTimerLimit = value * 60;
                            secondTimer = 0;
                            Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), value.ToString() + "分間、計るでゴザルよ。", "180");
                            // This replaces a process-check name, but DoWorking still checks the
                            // process because it also tests processCheckTarget; DoTimer restores
                            // the name when the timer ends.
                            workName = WORKNAME_TIME_KEEPER;
                        }
                    }
                    else
                    {
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), ConstantWord.COMMAND_WORD.TIMER + " は「" + ConstantWord.COMMAND_WORD.TIMER + " Nm」(N=数字)の形式で疎通して欲しいでゴザル。", "180");
                    }
                }
                else if (command.Count == 1)
                {
                    // A running timer has a positive limit; the reply shows the limit in whole
                    // minutes, then the elapsed time.
                    if (0 < secondTimerLimit)
                    {
                        // Elapsed seconds are split for display: 125 gives 2 and 5, shown as
                        // "2分5秒"; zero parts are left out, so at 0 seconds the time text is empty.
                        int min = secondTimer / 60;
                        int sec = secondTimer % 60;
                        int limitMin = secondTimerLimit / 60;
                        String passTime = "";
                        if (0 < min)
                        {
                            passTime = passTime + min.ToString() +"分";
                        }
                        if (0 < sec)
                        {
                            passTime = passTime + sec.ToString() + "秒";
                        }
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), limitMin.ToString() + "分で受け付けているでゴザル。", "180");
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), passTime + "、経過したでゴザルよ。", "180");
                    }
                    else
                    {
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "今何も受け付けていないでゴザル。", "180");
                    }
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.MEMO))
            {
                // メモを残す
                if (1 < command.Count)
                {
                    // The words after the command are rejoined with single spaces. The last
                    // argument is "-1" where other replies pass a positive number, and the help
                    // line describes memos as not vanishing with time.
                    Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                        "/memo " + String.Join(" ", command.Skip(1)),
                                    "-1");
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.SHORTCUT))
            {
                // The path is every word from index 3 on, rejoined with spaces, so a path
                // containing spaces survives the split: the words "C:\My" and "Tools\e.exe" become
                // "C:\My Tools\e.exe", stored under the key in index 2.
                if ((4 <= command.Count)
                    && (command[1].Equals(ConstantWord.COMMAND_WORD.SHORTCUT_REGIST)))
                {
                    // ショートカットを登録する
                    String path = "";
                    for (int i = 3; i < command.Count; i++)
                    {
                        path = path + command[i];
                        if (i != (command.Count - 1))
                        {
                            path = path + " ";
                        }
                    }
                    Program.gv.sdp.SetSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND, command[2], path);
                    Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                        ConstantWord.COMMAND_WORD.SHORTCUT + " "
                        + ConstantWord.COMMAND_WORD.SHORTCUT_REGIST + " "
                        + command[2] + " "
                        + path + "を登録したよ！",
                    "240");
                }
                // This is a separate if, not an else: after a registration with four or more words
                // it is entered too, but it acts only when the second word is the delete word.
                if (3 <= command.Count)
                {
                    if (command[1].Equals(ConstantWord.COMMAND_WORD.SHORTCUT_DELETE))
                    {
                        // ショートカットを削除する
                        if (Program.gv.sdp.ExistsSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND, command[2]))
                        {
                            Program.gv.sdp.DeleteSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND, command[2]);
                            Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                ConstantWord.COMMAND_WORD.SHORTCUT + " "
                                + ConstantWord.COMMAND_WORD.SHORTCUT_DELETE + " "
                                + command[2] + "を削除したよ！",
                            "180");
                        }else
                        {
                            Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                ConstantWord.COMMAND_WORD.SHORTCUT + " "
                                + ConstantWord.COMMAND_WORD.SHORTCUT_DELETE + " "
                                + command[2] + "は無かったよ！",
                            "180");
                        }
                    }
                }
                else if ((2 <= command.Count)
                    && (command[1].Equals(ConstantWord.COMMAND_WORD.SHORTCUT_LIST)))
                {
                    // The list branch is reached only with fewer than three words, so a list
                    // command followed by extra words does nothing.
                    if (Program.gv.sdp.ExistsSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND))
                    {
                        // ショートカットの一覧を取得する
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                            "" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_LIST + " 一覧を表示するよ！",
                            "120");
                        Dictionary<String, String> work = Program.gv.sdp.GetSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND);
                        // Entries are numbered from 1 in the dictionary's enumeration order, one
                        // comment per entry between the header and the closing line.
                        List<String> workKeyList = work.Keys.ToList();
                        int num = 0;
                        foreach (var key in workKeyList)
                        {
                            num++;
                            Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                                num.ToString() + " " + key + " " + work[key], 
                                "120");
                        }
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                            "" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_LIST + " おしまい！",
                            "120");
                    }
                    else
                    {
                        Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                            "" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_LIST + " 一覧に表示するものは無かったよ！" , 
                            "120");
                    }
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.START_SHORTCUT))
            {
                // ショートカットのアプリを起動する
                if (2 <= command.Count)
                {
                    // The key must already be registered; its stored path is then used as the file
                    // to start.
                    if (Program.gv.sdp.ExistsSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND, command[1]))
                    {
                        try
                        {
                            // アプリを起動する
                            ProcessStartInfo procInfo = new ProcessStartInfo();
                            Dictionary<String, String> settingData = Program.gv.sdp.GetSettingData(ConstantWord.SETTING_KIND.SHORTCUT_COMMAND);
                            procInfo.FileName = settingData[command[1]];
                            // Any exception from starting, for instance a path that does not
                            // exist, is caught below, reported to the user and its message written
                            // to the log.
                            Process.Start(procInfo);
                            Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                ConstantWord.COMMAND_WORD.START_SHORTCUT + " " + command[1] + " 起動したでゴザル！",
                            "180");
                        }
                        catch (Exception ex)
                        {
                            Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                ConstantWord.COMMAND_WORD.START_SHORTCUT + " " + command[1] + " の起動に失敗したでゴザル……",
                            "180");
                            // ログに書き出しておく
                            Program.gv.sdp.WriteLog(ex.Message);
                        }
                    }
                    else
                    {
                        Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                            ConstantWord.COMMAND_WORD.START_SHORTCUT + " " + command[1] + " は無かったでゴザル。",
                        "180");
                    }
                }
                else
                {
                    Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                        ConstantWord.COMMAND_WORD.START_SHORTCUT + " 何を起動すれば良いのか分からないでゴザル……。",
                    "120");
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.ALARM))
            {
                // アラームをセット
                if (2 <= command.Count)
                {
                    // Accepted only as three colon-separated parts of exactly two characters each
                    // that parse into 00-23, 00-59 and 00-59; for example "07:30:00" is stored,
                    // while "7:30:00" fails the length check.
                    String[] time = command[1].Split(':');
                    // Every rejection path sets this flag, so a single format hint is shown
                    // whichever check failed.
                    bool isFailed = false;
                    if (time.Length == 3)
                    {
                        int hh = 0;
                        int mm = 0;
                        int ss = 0;
                        if (int.TryParse(time[0], out hh) && (time[0].Length == 2))
                        {
                            if (int.TryParse(time[1], out mm) && (time[1].Length == 2))
                            {
                                if (int.TryParse(time[2], out ss) && (time[2].Length == 2))
                                {
                                    if ((0<= hh) && (hh < 24) && (0<=mm) && (mm < 60) && (0<=ss) && (ss<60))
                                    {
                                        // The text itself is stored, not the parsed numbers;
                                        // DoAlerm splits and parses it again and depends on this
                                        // validation. A new alarm replaces any pending one.
                                        alarmTime = command[1];
                                        Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                            ConstantWord.COMMAND_WORD.ALARM + " " + command[1] + " でアラームを受け付けたでゴザル！",
                                        "180");
                                    }else
                                    {
                                        isFailed = true;
                                    }
                                }else
                                {
                                    isFailed = true;
                                }
                            }else
                            {
                                isFailed = true;
                            }
                        }else
                        {
                            isFailed = true;
                        }
                    }else
                    {
                        isFailed = true;
                    }
                    if (isFailed == true)
                    {
                        Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                            ConstantWord.COMMAND_WORD.ALARM + " アラームは「/alarm HH:MM:DD」(HH:時,MM:分,SS:秒) の形式で疎通して欲しいでゴザル。",
                                        "120");
                    }
                }else if (command.Count == 1)
                {
                    // With no argument the pending alarm, if any, is reported.
                    if (!String.IsNullOrEmpty(alarmTime))
                    {
                        Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                        ConstantWord.COMMAND_WORD.ALARM + " アラームは「" + alarmTime + "」で受け付けているでゴザル。",
                                    "120");
                    }else
                    {
                        Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(),
                                        "アラームは「/alarm HH:MM:DD」(HH:時,MM:分,SS:秒) の形式で受付けているでゴザル。",
                                    "120");
                    }
                }
            }
            else if (command[0].Equals(ConstantWord.COMMAND_WORD.HELP))
            {
                // 使い方
                String sec = "300";
                // Every help line passes the same display value held in sec.
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), 
                    "「" + ConstantWord.COMMAND_WORD.PROCESS_CHECK + " プロセス名」プロセスが落ちていないかどうか確認する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), 
                    "「" + ConstantWord.COMMAND_WORD.HIDE + "」拙者と発言枠を隠す事が出来る",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), 
                    "「" + ConstantWord.COMMAND_WORD.SHOW_SHOW + "」隠した拙者と発言枠が姿を現す", 
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), 
                    "「" + ConstantWord.COMMAND_WORD.EXIT + "」終了する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), 
                    "「" + ConstantWord.COMMAND_WORD.DICE + " 面数(省略可) 個数(省略可)」サイコロを振る デフォルト1D6",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.TIMESIGNAL + " ONorOFF(省略可)」0時～4時の間、0分のタイミングで通知を出す",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.TIMER + " Nm」N=数字 時間が過ぎた時に通知を出す",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.TIMER + "」設定したタイマーと経過時間を確認する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.MEMO + " メモ文章」メモ文章の入力は時間経過では消えない(終了時に消える)",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_REGIST + " キー パス」キー:パスと紐付ける文字 パス:起動したいアプリのパス",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_DELETE + " キー」キー:パスと紐付けた文字とパスを削除する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.SHORTCUT + " " + ConstantWord.COMMAND_WORD.SHORTCUT_LIST + "」登録したキーとパスの一覧を表示する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.START_SHORTCUT + " キー」登録したキーに応じたパスのアプリを起動する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.ALARM + " HH:MM:SS」HH:時間,MM:分,SS:秒 0埋め 指定した時間に通知を出す",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.ALARM + "」設定したアラームを確認する",
                    sec);
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "「" + ConstantWord.COMMAND_WORD.HELP + "」この一覧を表示する",
                    sec);
            }
            else if (command[0].IndexOf("/") == 0)
            {
                // Any other first word starting with "/" gets this hint; because this test comes
                // before the hidden command, that command is reached only when its first word does
                // not start with "/".
                Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(),
                    "疎通内容が正しく無いかもしれないでゴザル。",
                "120");

            }
            else if ((command[0].Equals(ConstantWord.COMMAND_WORD.HIDDEN_DAISY))
                && (command.Count == 2)
                && (command[1].Equals(ConstantWord.COMMAND_WORD.HIDDEN_BELL)))
            {
                // The reply stage is chosen from the count before it is incremented; the count
                // stops at 11, and from stage 5 on the stage method adds nothing.
                HiddenCommandDaisyBell();
                if (daisy_bell_question_num <= 10)
                {
                    daisy_bell_question_num++;
                }
            }
        }
        /// <summary>
        /// 拙者のふるまいを callされた回数に対して定義(主に考えなく動く)
        /// </summary>
        public void DoWorking()
        {
            // The counter wraps long before int overflow; 10,000,000 is a multiple of 100, so the
            // every-hundredth-call rhythm is unchanged across the wrap.
            time++;
            if (10000000 <= time)
            {
                time = 0;
            }
            // workName alone is not enough because a timer sets it as well; the non-empty target
            // shows that a watch is active.
            if ((!String.IsNullOrEmpty(workName))
                    && (!String.IsNullOrEmpty(processCheckTarget))
                    && ((time % CHECK_PROCESS_INTERVAL_TIME) == 0))
            {
                CheckProcess();
            }
            // The three clock checks all compare against the same beforeDt, which is updated only
            // after them, so each sees a second change in the same tick; updating it earlier would
            // hide every change from them.
            DoTimeSignal();
            DoTimer();
            DoAlerm();

            // 常に最後に記述
            beforeDt = DateTime.Now;
        }
        /// <summary>
        /// プロセスの有無をチェックするための処理を行う
        /// </summary>
        private void CheckProcess()
        {
            // プロセスを検索して起動中ではない場合は知らせる
            Process[] ary = Process.GetProcessesByName(processCheckTarget);
            // An empty result means no process of that name is left; while at least one remains,
            // nothing happens.
            if (ary.Length == 0)
            {
                Program.gv.commentForm.SetComment("重要", DateTime.Now.ToString(), processCheckTarget + "は終了したよ!!", "2700");
                if (hideMode == true)
                {
                    // Only the comment form is made visible; the main form stays hidden and
                    // hideMode stays true, so the show command is still needed to bring the main
                    // form back.
                    Program.gv.commentForm.Visible = true;
                }
                workName = String.Empty;
                // The name is copied before it is cleared so the toast text can still use it.
                String beforeProcessCheckTarget = processCheckTarget;
                processCheckTarget = String.Empty;
                command = null;
                // The toast gets -1 where the timer and alarm toasts get positive values; it is
                // added to the main form's list and then shown as the list's last element.
                MessageToast mt = new MessageToast("[プロセス監視] " + beforeProcessCheckTarget + "は終了したよ!!", -1);
                Program.gv.form.mtList.Add(mt);
                Program.gv.form.mtList[Program.gv.form.mtList.Count - 1].Show();
            }
        }

        /// <summary>
        /// 拙者と発言枠を隠す
        /// </summary>
        private void HideMode()
        {
            if (hideMode == true)
            {
                return;
            }
            hideMode = true;
            Program.gv.form.Visible = false;
            Program.gv.commentForm.Visible = false;
        }

        /// <summary>
        /// 隠した拙者と発言枠を表示する
        /// </summary>
        private void ShowMode()
        {
            if (hideMode == false)
            {
                return;
            }
            hideMode = false;
            Program.gv.form.Visible = true;
            Program.gv.commentForm.Visible = true;
        }

        /// <summary>
        /// 指定した面数のダイスを指定した個数振って合計を返す
        /// </summary>
        private int DiceThrow(int faceNum, int diceNum)
        {
            Random rnd = new Random();
            int result = 0;
            for (int i = 0; i < diceNum; ++i)
            {
                // Next(faceNum) gives 0 to faceNum-1, so adding 1 makes each die 1 to faceNum; for
                // example draws of 2 and 4 on 2d6 add up to 3 + 5 = 8.
                int face = rnd.Next(faceNum);
                result = result + face + 1;
            }
            return result;
        }

        /// <summary>
        /// 時報
        /// </summary>
        public void DoTimeSignal()
        {
            DateTime nowDt = DateTime.Now;
            if (isTimeSignal != true)
            {
                return;
            }
            // Acts at most once per clock second: the comparison with beforeDt blocks repeats when
            // several ticks fall within the same second.
            if ((beforeDt.Date != nowDt.Date)
                || (beforeDt.Hour != nowDt.Hour)
                || (beforeDt.Minute != nowDt.Minute)
                || (beforeDt.Second != nowDt.Second))
            {
                // Announces only at 0:00:00 through 4:00:00 on the hour, as the help line states;
                // a tick must fall inside that exact second, otherwise that hour passes without a
                // signal.
                if (((nowDt.Hour == 0)
                        || (nowDt.Hour == 1)
                        || (nowDt.Hour == 2)
                        || (nowDt.Hour == 3)
                        || (nowDt.Hour == 4))
                    && (nowDt.Minute == 0)
                    && (nowDt.Second == 0))
                {
                    MessageToast mt = new MessageToast("[時報] " + nowDt.Hour.ToString() + ":00:00 になったでゴザルよ！", 120);
                    Program.gv.commentForm.SetComment("高", DateTime.Now.ToString(), "[時報] " + nowDt.Hour.ToString() + ":00:00 になったでゴザルよ！", "1800");
                    Program.gv.form.mtList.Add(mt);
                    Program.gv.form.mtList[Program.gv.form.mtList.Count - 1].Show();
                }
            }
        }

        public void DoTimer()
        {
            // A limit of 0 means no timer is running.
            if (secondTimerLimit == 0)
            {
                return;
            }

            DateTime nowDt = DateTime.Now;
            if ((beforeDt.Date != nowDt.Date)
                || (beforeDt.Hour != nowDt.Hour)
                || (beforeDt.Minute != nowDt.Minute)
                || (beforeDt.Second != nowDt.Second))
            {
                // One is added per tick in which the second changed, so the timer ends after that
                // many such ticks, for example 300 for a 5-minute timer.
                secondTimer = secondTimer + 1;
                if (secondTimer >= secondTimerLimit)
                {
                    // Limits set by SetCommand are whole minutes, so sec is 0 there and a
                    // 300-second limit is shown as "5分".
                    int min = secondTimerLimit / 60;
                    int sec = secondTimerLimit % 60;
                    String passTime = "";
                    passTime = passTime + min.ToString() + "分";
                    if (sec != 0)
                    {
                        passTime = passTime + sec.ToString() + "秒";
                    }
                    Program.gv.commentForm.SetComment("重要", DateTime.Now.ToString(), "[タイマー] " + passTime + "経ったでゴザルよ！", "900");
                    MessageToast mt = new MessageToast("[タイマー] " + passTime + "経ったでゴザルよ！", 600);
                    Program.gv.form.mtList.Add(mt);
                    Program.gv.form.mtList[Program.gv.form.mtList.Count - 1].Show();
                    // Resetting the limit to 0 makes the early return above skip the timer until a
                    // new one is set. It also makes the status query report that nothing is
                    // running. A process still watched gets its work name back.
                    secondTimerLimit = 0;
                    secondTimer = 0;
                    workName = String.IsNullOrEmpty(processCheckTarget) ? String.Empty : WORKNAME_PROCESS_CHECK;
                }
            }
        }

        public void DoAlerm()
        {
            // No alarm is pending.
            if (String.IsNullOrEmpty(alarmTime))
            {
                return;
            }
            DateTime nowDt = DateTime.Now;
            if ((beforeDt.Date != nowDt.Date)
                || (beforeDt.Hour != nowDt.Hour)
                || (beforeDt.Minute != nowDt.Minute)
                || (beforeDt.Second != nowDt.Second))
            {
                // Parsing without checks depends on SetCommand having stored only validated
                // HH:MM:SS text.
                String[] alarmTimes = alarmTime.Split(':');
                int hh = int.Parse(alarmTimes[0].ToString());
                int mm = int.Parse(alarmTimes[1].ToString());
                int ss = int.Parse(alarmTimes[2].ToString());
                // Only the time of day is compared, not the date; the alarm fires in the tick
                // whose clock matches all three parts and is then cleared, so it rings once.
                if ((hh == nowDt.Hour) && (mm == nowDt.Minute) && (ss == nowDt.Second))
                {
                    Program.gv.commentForm.SetComment("重要", DateTime.Now.ToString(), "[アラーム] " + alarmTime + " になったでゴザルよ！", "300");
                    MessageToast mt = new MessageToast("[アラーム] " + alarmTime + " になったでゴザルよ！", 600);
                    Program.gv.form.mtList.Add(mt);
                    Program.gv.form.mtList[Program.gv.form.mtList.Count - 1].Show();
                    alarmTime = String.Empty;
                }
            }
        }

        /// <summary>
        /// Empty when idle, the timer name while a timer runs, otherwise the process-check name.
        /// </summary>
        public String GetWorkName()
        {
            return workName;
        }

        /// <summary>
        /// 設定ファイルを元に初期化を行う
        /// </summary>
        public void InitWork()
        {
            // All settings, as kind, then key, then value.
            Dictionary<String, Dictionary<String, String>> settingData = Program.gv.sdp.GetSettingData();
            // A missing kind means nothing is stored yet, so the default true is written back. A
            // present kind with a missing key or an unparseable value leaves the field's current
            // value.
            if (settingData.ContainsKey(ConstantWord.SETTING_KIND.TIME_SIGNAL))
            {
                if (settingData[ConstantWord.SETTING_KIND.TIME_SIGNAL].ContainsKey(ConstantWord.SETTING_KIND.TIME_SIGNAL))
                {
                    bool value = false;
                    if (bool.TryParse(settingData[ConstantWord.SETTING_KIND.TIME_SIGNAL][ConstantWord.SETTING_KIND.TIME_SIGNAL], out value))
                    {
                        isTimeSignal = value;
                    }
                }
            }else
            {
                isTimeSignal = true;
                Program.gv.sdp.SetSettingData(ConstantWord.SETTING_KIND.TIME_SIGNAL,
                    ConstantWord.SETTING_KIND.TIME_SIGNAL, isTimeSignal.ToString());
            }
        }

        private void HiddenCommandDaisyBell()
        {
            // Stage 0 adds one line; stages 1 to 3 add one of three lines at random, since Next(3)
            // gives 0, 1 or 2; stage 4 adds eight lines in order; any higher stage adds nothing.
            if (daisy_bell_question_num == 0)
            {
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0001);
            }else if ((daisy_bell_question_num == 1)
                || (daisy_bell_question_num == 2)
                || (daisy_bell_question_num == 3))
            {
                int tmp = new Random().Next(3);
                if (tmp == 0)
                {
                    Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0002);
                }else if (tmp == 1)
                {
                    Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0003);
                }else
                {
                    Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0004);
                }
            }else if ((daisy_bell_question_num == 4))
            {
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0005);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0006);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0007);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0008);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0009);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0010);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0011);
                Program.gv.form.GetSWB().singleWordList.Add(ConstantWord.DAISY_BELL.DAISY_0012);
            }
        }
    }
}
