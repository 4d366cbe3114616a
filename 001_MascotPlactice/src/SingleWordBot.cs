/*
 * Queues short texts and passes them one at a time to Program.gv.commentForm.SetComment.
 * DeliverySingleWord counts its own calls: every 1100 calls with an empty queue SelectSingleWord
 * rolls new content, and every 100 calls with a non-empty queue it shows and removes the head. A
 * roll may queue one word, a pair, a movie entry's lines or a four-line haiku that can switch to
 * another haiku partway, tracked in the public singleWordMode and missHaikuNum. StartSingleWord
 * bypasses the queue and shows its texts at once.
 */
using DxLibDLL;
using System;
using System.Collections.Generic;

namespace MascotPlactice
{
    public class SingleWordBot
    {
        // コメント同士を表示させる間隔
        public static readonly int SINGLE_WORD_INTERVAL_TIME = 1100;
        /// <summary>
        /// This shorter interval paces any non-empty queue, not only haiku lines.
        /// </summary>
        public static readonly int SINGLE_WORD_HAIKU_INTERVAL_TIME = 100;

        // 時間
        int time = 0;

        /// <summary>
        /// 単語モード。
        /// </summary>
        public static readonly string SINGLE_WORD_MODE_HAIKU = "HAIKU";
        public static readonly string SINGLE_WORD_MODE_HAIKU_MISS = "HAIKU_MISS";
        public static readonly string SINGLE_WORD_MODE_KATON = "KATON";
        /// <summary>
        /// Empty after each new roll, KATON or HAIKU when those are rolled, and HAIKU_MISS from the
        /// point where a switched haiku reaches its first substituted line.
        /// </summary>
        public string singleWordMode = "";


        // 俳句単語のパターン数。
        public int haikuNum = -1;
        /// <summary>
        /// -1 means no switch; 1 or 2 is the index of the first line taken from the second haiku.
        /// </summary>
        public int missHaikuNum = -1;
        public string[] haikuWord;

        // 表示待ちの単語リスト
        public List<string> singleWordList = new List<string>();

        /// <summary>
        /// 
        /// コンストラクタ
        /// 
        /// </summary>
        public SingleWordBot()
        {
        }


        /// <summary>
        /// 単語を届けるよ
        /// </summary>
        public void DeliverySingleWord()
        {
            // The counter wraps at 10,000,000, far below int.MaxValue; after the wrap time is 0, a
            // multiple of both intervals, so a check fires then.
            time++;
            if(10000000 <= time)
            {
                time = 0;
            }
       
            // && binds tighter than ||: (multiple of 1100 and queue empty) or (multiple of 100 and
            // queue non-empty). Trace: a roll at 1100 queues two words, shown at 1200 and 1300;
            // the next roll comes at 2200.
            if(time % SINGLE_WORD_INTERVAL_TIME == 0 && singleWordList.Count == 0
                || time % SINGLE_WORD_HAIKU_INTERVAL_TIME == 0 && singleWordList.Count > 0)
            {
                SelectSingleWord();
            }
        }

        /// <summary>
        /// Each call either shows the queue head or, on an empty queue, rolls new content; a roll
        /// shows nothing until a later call.
        /// </summary>
        public void SelectSingleWord()
        {
            Random r = new Random();

            if(singleWordList.Count > 0)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), singleWordList[0], "150");
                singleWordList.Remove(singleWordList[0]);

                // 最後の
                if(missHaikuNum > 0 && singleWordList.Count == 0)
                {
                    // Showing the last line of a switched haiku resets missHaikuNum to -1, which
                    // the next haiku roll relies on.
                    missHaikuNum = -1;
                }
                // 俳句が間違ってる場合はモードを切り替える
                else if(missHaikuNum > 0 && 4 - missHaikuNum == singleWordList.Count)
                {
                    // With 4 lines queued and missHaikuNum 1, 3 remain after the first is shown
                    // and 4 - 1 = 3, so the mode turns HAIKU_MISS just before the first
                    // substituted line; with 2 it turns after two lines.
                    singleWordMode = SINGLE_WORD_MODE_HAIKU_MISS;
                }

                return;
            }

            // The mode is cleared on every roll, even one that queues nothing.
            singleWordMode = string.Empty;
            

            // r.Next(100) gives 0 to 99, so each branch's range width is its percentage; 25 to 34
            // has no branch, so 10% of rolls queue nothing and the queue stays empty until the
            // next multiple of 1100.
            int collect = r.Next(100);
            if (0 <= collect && collect < 5)
            {
                singleWordMode = SINGLE_WORD_MODE_HAIKU;
                haikuWord = new string[4];
                int randMissHaiku = r.Next(100);
                int haikuNum = r.Next(ConstantWord.SINGLE_WORD_HAIKU.HAIKU_LIST.Count);
                int haikuMissNum = r.Next(ConstantWord.SINGLE_WORD_HAIKU.HAIKU_LIST.Count);
                // たまに俳句の途中から別の俳句に入れ替える。
                if(0 <= randMissHaiku && randMissHaiku < 5 && haikuNum != haikuMissNum)
                {
                    missHaikuNum = 1;
                }
                else if(5 <= randMissHaiku && randMissHaiku < 10 && haikuNum != haikuMissNum)
                {
                    missHaikuNum = 2;
                }

                for(int i=0; i<haikuWord.Length; i++)
                {
                    if(missHaikuNum <= i && 0 < missHaikuNum)
                    {
                        haikuWord[i] = ConstantWord.SINGLE_WORD_HAIKU.HAIKU_LIST[haikuMissNum][i];
                    }
                    else
                    {
                        haikuWord[i] = ConstantWord.SINGLE_WORD_HAIKU.HAIKU_LIST[haikuNum][i];
                    }
                }

                // 間違った俳句だった場合。
                if(0 < missHaikuNum)
                {
                    // The fourth line of a switched haiku is replaced, so only one (switch at 2)
                    // or two (switch at 1) lines come from the second haiku.
                    haikuWord[3] = ConstantWord.SINGLE_WORD_HAIKU.HAIKU_MISS;
                }

                singleWordList.Add(haikuWord[0]);
                singleWordList.Add(haikuWord[1]);
                singleWordList.Add(haikuWord[2]);
                singleWordList.Add(haikuWord[3]);
            }
            else if (5 <= collect && collect < 15)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_001);
                singleWordMode = SINGLE_WORD_MODE_KATON;
            }
            else if (15 <= collect && collect < 25)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_002);
            }
            else if (35 <= collect && collect < 40)
            {
                string[] work = new string[]
                {
                    ConstantWord.SINGLE_WORD.WORD_003,
                    ConstantWord.SINGLE_WORD.WORD_016
                };

                // r.Next(length) returns 0 to length - 1, so the index is always in range.
                int index = r.Next(work.Length);
                singleWordList.Add(work[index]);
            }
            else if (40 <= collect && collect < 45)
            {
                // The whole chosen entry is queued, so its lines appear 100 calls apart.
                int index = r.Next(ConstantWord.SINGLE_WORD_MOVIE.MOVIE_LIST.Count);
                for (int i = 0; i < ConstantWord.SINGLE_WORD_MOVIE.MOVIE_LIST[index].Count; i++)
                {
                    singleWordList.Add(ConstantWord.SINGLE_WORD_MOVIE.MOVIE_LIST[index][i]);
                }
            }
            else if (45 <= collect && collect < 55)
            {
                if(r.Next(2) == 0)
                {
                    singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_004);
                    singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_005);
                }
                else
                {
                    singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_017);
                    singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_018);
                }
      
            }
            else if (55 <= collect && collect < 65)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_006);
            }
            else if (65 <= collect && collect < 75)
            {

                string[] work = new string[] {
                                                    
                    ConstantWord.SINGLE_WORD.WORD_008,
                    ConstantWord.SINGLE_WORD.WORD_009,
                    ConstantWord.SINGLE_WORD.WORD_010,
                    ConstantWord.SINGLE_WORD.WORD_011,
                    ConstantWord.SINGLE_WORD.WORD_012,
                                                    
                };

                int index = r.Next(work.Length);
                singleWordList.Add(work[index]);
            }
            else if (75 <= collect && collect < 85)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_013);
            }
            else if (85 <= collect && collect < 95)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_014);
            }
            else if (95 <= collect && collect < 100)
            {
                singleWordList.Add(ConstantWord.SINGLE_WORD.WORD_015);
            }

        }

        /// <summary>
        /// 
        /// 起動時の単語表示
        /// 
        /// </summary>
        public void StartSingleWord()
        {
            DateTime now = DateTime.Now;

            int month = now.Month;
            int day = now.Day;


            // On seven month/day pairs a CALENDAR text is shown first, two for the first pair; on
            // other days only the random word below appears.
            if (month == 1 && day == 1)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_001, "150");
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_002, "150");
            }
            else if (month == 3 && day == 3)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_003, "150");
            }
            else if (month == 4 && day == 1)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_004, "150");
            }
            else if (month == 5 && day == 5)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_005, "150");
            }
            else if (month == 10 && day == 31)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_006, "150");
            }
            else if (month == 12 && day == 25)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_007, "150");
            }
            else if (month == 12 && day == 31)
            {
                Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), ConstantWord.SINGLE_WORD.CALENDAR_008, "150");
            }

            Random r = new Random();

            string[] work = new string[] {
                                                    
                    ConstantWord.SINGLE_WORD.WORD_008,
                    ConstantWord.SINGLE_WORD.WORD_009,
                    ConstantWord.SINGLE_WORD.WORD_010,
                    ConstantWord.SINGLE_WORD.WORD_011,
                    ConstantWord.SINGLE_WORD.WORD_012,
                                                    
            };

            int index = r.Next(work.Length);
            // These SetComment calls go straight to commentForm, outside the queue and intervals,
            // so they all appear at once.
            Program.gv.commentForm.SetComment("小", DateTime.Now.ToString(), work[index], "150");
        }

    }
}
