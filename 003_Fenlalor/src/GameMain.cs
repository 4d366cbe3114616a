/*
 * Sets up a DxLib window, loads scenario rows from a CSV file, shows a title menu and then plays
 * the rows in order. The constructor must run first, because it initialises DxLib before LoadData
 * and rpgMap.Init use it. MyUpdateKey keeps a per-key count of how many consecutive polls a key
 * has been held, and the menu loop reads those counts. MainStory sends each row to a handler by
 * its mode text: image rows store paths that SceneChange draws later, text rows reveal one
 * character per frame, map rows pass control to RpgMap.MapMain, and move rows set player fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DxLibDLL;

namespace Fenlalor
{
    public class GameMain
    {
        /// <summary>
        /// Indexed by DxLib key code; 0 while the key is up, otherwise the number of MyUpdateKey
        /// calls it has been held, so a test for 1 reacts once per press and not on repeat.
        /// </summary>
        public int[] _nArrayKeyState = new int[256]; //キーの入力状態
        /// <summary>
        /// Filled in file order by LoadData; MainStory reads it and may rewrite strValue of map
        /// rows in place.
        /// </summary>
        public List<AdventureInfo> _lstAdventureInfo = new List<AdventureInfo>();
        private RpgMap rpgMap = new RpgMap(); //マップ関連
        /// <summary>
        /// An empty string means SceneChange draws no background; a 背景 row in MainStory sets it,
        /// and it stays set for all later rows.
        /// </summary>
        public string _strBackImage = string.Empty; //デフォルト背景画像
        /// <summary>
        /// Stays empty until a 立絵左 row sets it; from then on every SceneChange draws it at (0,0).
        /// </summary>
        public string _strLeftImage = string.Empty; //立ち絵

        /// <summary>
        /// Log, screen size and window mode are set before DxLib_Init, and the back buffer is
        /// chosen after it, so drawing goes to the back buffer until ScreenFlip.
        /// </summary>
        public GameMain()
        {
            DX.SetOutApplicationLogValidFlag(DX.FALSE);
            DX.SetGraphMode(800, 600, 32);
            DX.ChangeWindowMode(DX.TRUE);
            DX.DxLib_Init();
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
            // Images loaded with the transparency flag TRUE treat this colour (0,128,128) as
            // see-through, which lets the cursor, portrait and face images sit over the
            // background.
            DX.SetTransColor(0, 128, 128);
            DX.SetMainWindowText("ルナティック ビレッジ");

            LoadData();
            rpgMap.Init();
        }


        /// <summary>
        /// Skips the header line. Columns 0 to 3 are always read. Nine columns add map and
        /// start/end squares; eight add character index, map and pixel position. An exception ends
        /// loading with its message on the console and keeps the rows already added. This method
        /// always returns 0.
        /// </summary>
        public int LoadData()
        {
            // -1 stands for no open handle, so the finally block closes the file only if it was
            // opened.
            int nFileHandle1 = -1;
            try
            {
                nFileHandle1 = DX.FileRead_open(@"data\scenario\main.csv");

                StringBuilder strWord = new StringBuilder(256);
                //1行目を読み込む。
                DX.FileRead_gets(strWord, 256, nFileHandle1);
                while (true)
                {
                    int nGetNo = 0;
                    // The builder is reset before each read so that no text from the previous row
                    // is left in it.
                    strWord.Length = 0;
                    nGetNo = DX.FileRead_gets(strWord, 256, nFileHandle1);
                    if (nGetNo == -1)//ファイルの文字列全体を押し出して終了。
                    {
                        break;
                    }
                    // Commas split the line with no quoting, so the field count picks the layout.
                    // For example, "3,0,移動,-,1,2,64,96" has 8 fields and gives nCharaNO 1, nMapNO
                    // 2, nX 64, nY 96. Other counts leave every optional field at 0.
                    string[] strArrayLine = strWord.ToString().Split(',');
                    AdventureInfo adventureInfo = new AdventureInfo();
                    adventureInfo.nSceneNo = Convert.ToInt32(strArrayLine[0]);
                    adventureInfo.nSelectNo = Convert.ToInt32(strArrayLine[1]);
                    adventureInfo.strSelectMode = strArrayLine[2];
                    adventureInfo.strValue = strArrayLine[3];
                    if (strArrayLine.Length == 9)
                    {
                        adventureInfo.nMapNO = Convert.ToInt32(strArrayLine[4]);
                        adventureInfo.nSX = Convert.ToInt32(strArrayLine[5]);
                        adventureInfo.nSY = Convert.ToInt32(strArrayLine[6]);
                        adventureInfo.nEX = Convert.ToInt32(strArrayLine[7]);
                        adventureInfo.nEY = Convert.ToInt32(strArrayLine[8]);
                    }
                    if (strArrayLine.Length == 8)
                    {
                        adventureInfo.nCharaNO = Convert.ToInt32(strArrayLine[4]);
                        adventureInfo.nMapNO = Convert.ToInt32(strArrayLine[5]);
                        adventureInfo.nX = Convert.ToInt32(strArrayLine[6]);
                        adventureInfo.nY = Convert.ToInt32(strArrayLine[7]);
                    }
                    _lstAdventureInfo.Add(adventureInfo);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (nFileHandle1 != -1)DX.FileRead_close(nFileHandle1);
            }
            return 0;
        }

        /// <summary>
        /// Entry 0 is drawn at nY and entry 1 at nY + nMargin, matching the cursor index used by
        /// StartMenu.
        /// </summary>
        public int ShowMenu(int nX1,int nY,int nMargin)
        {
            DX.DrawString(nX1, nY, "ゲームスタート", MyDefine.WHITE_COLOR);
            DX.DrawString(nX1, nY + nMargin, "終了", MyDefine.WHITE_COLOR);
            return 0;
        }

        /// <summary>
        /// nSceneNo doubles as the cursor index. The method gives its choice only through it and
        /// always returns 0.
        /// </summary>
        public int StartMenu(out int nSceneNo)
        {
            int nX = 350;
            int nY = 450;
            int nMargin = 30;

            nSceneNo = 0; //0：ゲームスタート 1：終了

            DX.PlayMusic(@"data\sound\start.mid", DX.DX_PLAYTYPE_BACK);

            DX.LoadGraphScreen(0, 0, @"data\image\title.png", DX.TRUE);
            ShowMenu(nX, nY, nMargin);
            // The cursor goes 20 pixels left of the text, 3 pixels lower. For index 1 that is
            // (330, 450 + 30 + 3 = 483).
            DX.LoadGraphScreen(nX - 20, nY + (nSceneNo * nMargin) + 3, @"data\image\system\mark.bmp", DX.TRUE);
            // MyUpdateKey always returns 0, so the loop ends only through break or process exit.
            while (MyUpdateKey() == 0)
            {
                // -1 from ProcessMessage means the window is closing or an error occurred, so
                // DxLib is shut down and the process ends.
                if (DX.ProcessMessage() == -1)
                {
                    DX.DxLib_End();// 終了処理
                    System.Environment.Exit(0);
                }
                // A count of exactly 1 is the first frame of the press, so holding Enter selects
                // only once.
                if (_nArrayKeyState[DX.KEY_INPUT_RETURN] == 1)
                {
                    if (nSceneNo == 1)
                    {
                        DX.DxLib_End();// 終了処理
                        System.Environment.Exit(0);
                    }
                    else
                    {
                        break;
                    }
                }
                if (_nArrayKeyState[DX.KEY_INPUT_UP] == 1)
                {
                    // Going up from 0 wraps to 1; the DOWN branch below wraps 1 back to 0.
                    nSceneNo--;
                    if (nSceneNo < 0)
                    {
                        nSceneNo = 1;
                    }
                    // The screen is redrawn only when the cursor moves; the rest of the time only
                    // the flip runs.
                    DX.ClearDrawScreen();
                    DX.LoadGraphScreen(0, 0, @"data\image\title.png", DX.TRUE);
                    ShowMenu(nX, nY, nMargin);
                    DX.LoadGraphScreen(nX - 20, nY + (nSceneNo * nMargin) + 3, @"data\image\system\mark.bmp", DX.TRUE);
                }
                if (_nArrayKeyState[DX.KEY_INPUT_DOWN] == 1)
                {
                    nSceneNo++;
                    if (nSceneNo >= 2)
                    {
                        nSceneNo = 0;
                    }
                    DX.ClearDrawScreen();
                    DX.LoadGraphScreen(0, 0, @"data\image\title.png", DX.TRUE);
                    ShowMenu(nX, nY, nMargin);
                    DX.LoadGraphScreen(nX - 20, nY + (nSceneNo * nMargin) + 3, @"data\image\system\mark.bmp", DX.TRUE);
                }

                DX.ScreenFlip();
            }
            // The title music is stopped only on the Game Start path, because 終了 exits the
            // process.
            DX.StopMusic();
            return 0;
        }

        public int MyUpdateKey()
        {
            byte[] Buf = new byte[256];
            // GetHitKeyStateAll fills all 256 bytes from the first element, one per key code,
            // nonzero when down. A key held for three calls ends with a count of 3.
            DX.GetHitKeyStateAll(out Buf[0]);
            for (int i = 0; i < 256; ++i)
            {
                if (Buf[i] != 0)
                {
                    _nArrayKeyState[i]++;     // 加算
                }
                else
                {
                    _nArrayKeyState[i] = 0;  // 初期化
                }
            }
            return 0;
        }

        /// <summary>
        /// Plays every row whose scene number is at least nSceneNo, in file order. Unknown modes
        /// are ignored. Returns early when MapMain returns nonzero.
        /// </summary>
        public int MainStory(int nSceneNo)
        {
            for (int i = 0; i < _lstAdventureInfo.Count; i++)
            {
                // For example, with nSceneNo 5 the rows of scenes 0 to 4 are skipped, even if they
                // come after scene 5 rows in the file.
                if (nSceneNo > _lstAdventureInfo[i].nSceneNo) continue;

                DX.ClearDrawScreen();
                // Modes are matched by exact text. 立絵左 and 背景 only store a path, which takes
                // effect at the next SceneChange.
                if (_lstAdventureInfo[i].strSelectMode == "立絵左")
                {
                    _strLeftImage = _lstAdventureInfo[i].strValue;
                }
                else if (_lstAdventureInfo[i].strSelectMode == "背景")
                {
                    _strBackImage = _lstAdventureInfo[i].strValue;
                }
                else if (_lstAdventureInfo[i].strSelectMode == "効果音")
                {
                    // DX_PLAYTYPE_NORMAL returns only after the sound has finished, so the next
                    // row waits for it.
                    DX.PlaySoundFile(_lstAdventureInfo[i].strValue, DX.DX_PLAYTYPE_NORMAL);
                }
                else if (_lstAdventureInfo[i].strSelectMode == "ADV文章")
                {
                    // The face image is chosen by the start of the message text. Any text matching
                    // none of the three prefixes gets the last face image.
                    if (_lstAdventureInfo[i].strValue.StartsWith("大樹"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_daiki.bmp";
                    }
                    else if (_lstAdventureInfo[i].strValue.StartsWith("満"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_mituru.bmp";
                    }
                    else if (_lstAdventureInfo[i].strValue.StartsWith("佐々木"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_sasaki.bmp";
                    }
                    else
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_sonmin.bmp";
                    }
                    SceneChange(_lstAdventureInfo[i].strValue);
                }
                else if (_lstAdventureInfo[i].strSelectMode == "RPG文章")
                {
                    if (_lstAdventureInfo[i].strValue.StartsWith("大樹"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_daiki.bmp";
                    }
                    else if (_lstAdventureInfo[i].strValue.StartsWith("満"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_mituru.bmp";
                    }
                    else if (_lstAdventureInfo[i].strValue.StartsWith("佐々木"))
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_sasaki.bmp";
                    }
                    else
                    {
                        rpgMap._strFaceImage = @"data\image\face\face_sonmin.bmp";
                    }
                    rpgMap.MapMessage(_lstAdventureInfo[i].strValue);
                }
                else if (_lstAdventureInfo[i].strSelectMode == "マップ")
                {
                    // "-" and null both become an empty string. The row itself is changed, so the
                    // list keeps the empty value.
                    if (_lstAdventureInfo[i].strValue == null || _lstAdventureInfo[i].strValue == "-")
                    {
                        _lstAdventureInfo[i].strValue = string.Empty;
                    }
                    // The start and end squares come from 9-column rows; for other rows they are
                    // 0.
                    int nResult = rpgMap.MapMain(
                        _lstAdventureInfo[i].nSelectNo,
                        _lstAdventureInfo[i].strValue,
                        _lstAdventureInfo[i].nMapNO,
                        _lstAdventureInfo[i].nSX,
                        _lstAdventureInfo[i].nSY,
                        _lstAdventureInfo[i].nEX,
                        _lstAdventureInfo[i].nEY);
                    // A nonzero result from MapMain ends the story.
                    if (nResult != 0)
                    {
                        return 0;
                    }
                }
                else if (_lstAdventureInfo[i].strSelectMode == "移動")
                {
                    // nCharaNO from an 8-column row must be a valid index into rpgMap.lstPlayer,
                    // and nMapNO is stored into that player's nNo.
                    rpgMap.lstPlayer[_lstAdventureInfo[i].nCharaNO].nNo = _lstAdventureInfo[i].nMapNO;
                    rpgMap.lstPlayer[_lstAdventureInfo[i].nCharaNO].nX = _lstAdventureInfo[i].nX;
                    rpgMap.lstPlayer[_lstAdventureInfo[i].nCharaNO].nY = _lstAdventureInfo[i].nY;
                }
            }
            return 0;
        }


        /// <summary>
        /// Draws the background, portrait, message board at y 450 and face at (5,456), then types
        /// the text. '/' splits the text into up to three lines, and the method waits for a key
        /// before returning.
        /// </summary>
        private int SceneChange(string strValue)
        {
            DX.ClearDrawScreen();
            if (_strBackImage != string.Empty)
            {
                // The background is drawn without transparency, and the portrait drawn over it
                // uses the transparent colour.
                DX.LoadGraphScreen(0, 0, _strBackImage, DX.FALSE);
            }
            if (_strLeftImage != string.Empty)
            {
                DX.LoadGraphScreen(0, 0, _strLeftImage, DX.TRUE);
            }
            DX.LoadGraphScreen(0, 450, MyDefine.IMG_SYSTEM_BORD, DX.TRUE);
            if (rpgMap._strFaceImage != string.Empty)
            {
                DX.LoadGraphScreen(5, 456, rpgMap._strFaceImage, DX.TRUE);
            }

            MessageInfo messageInfo = new MessageInfo();
            // Only one to three parts are copied into messageInfo; text with three or more slashes
            // fills none of its fields.
            string[] strSentenceArray = strValue.Split('/');
            if (strSentenceArray.Length == 1)
            {
                messageInfo.str1 = strSentenceArray[0];
            }
            else if (strSentenceArray.Length == 2)
            {
                messageInfo.str1 = strSentenceArray[0];
                messageInfo.str2 = strSentenceArray[1];
            }
            else if (strSentenceArray.Length == 3)
            {
                messageInfo.str1 = strSentenceArray[0];
                messageInfo.str2 = strSentenceArray[1];
                messageInfo.str3 = strSentenceArray[2];
            }
            // Each pass draws the first i characters and flips, so "abc" shows "a", "ab", "abc" on
            // three frames.
            for (int i = 1; i <= messageInfo.str1.Length; i++)
            {
                MyUpdateKey();
                WriteSubstring(messageInfo.str1, i, 0);
                DX.ScreenFlip();
            }
            for (int i = 1; i <= messageInfo.str2.Length; i++)
            {
                MyUpdateKey();
                // The finished first line is written again in full beside the growing second line,
                // which sits MESSAGE_HEIGHT lower (y 520).
                WriteSubstring(messageInfo.str1, messageInfo.str1.Length, 0);
                WriteSubstring(messageInfo.str2, i, MyDefine.MESSAGE_HEIGHT);
                DX.ScreenFlip();
            }
            for (int i = 1; i <= messageInfo.str3.Length; i++)
            {
                MyUpdateKey();
                WriteSubstring(messageInfo.str1, messageInfo.str1.Length, 0);
                WriteSubstring(messageInfo.str2, messageInfo.str2.Length, MyDefine.MESSAGE_HEIGHT);
                WriteSubstring(messageInfo.str3, i, MyDefine.MESSAGE_HEIGHT * 2);
                DX.ScreenFlip();
            }
            DX.ScreenFlip();
            // Blocks until any key is pressed, so each text row stays on screen until the player
            // responds.
            DX.WaitKey();
            return 0;
        }

        /// <summary>
        /// Draws the first nLen characters at MESSAGE_X, MESSAGE_Y + nHeightPos. Null or empty
        /// text, or a negative nLen, draws nothing. nLen must not exceed the length, because
        /// Substring throws on that; the callers here pass at most the length.
        /// </summary>
        private int WriteSubstring(string strValue, int nLen, int nHeightPos)
        {
            if (string.IsNullOrEmpty(strValue) || nLen < 0)
            {
                return 0;
            }
            string strTemp = strValue.Substring(0, nLen);
            DX.DrawString(MyDefine.MESSAGE_X, MyDefine.MESSAGE_Y + nHeightPos, strTemp, MyDefine.WHITE_COLOR);
            return 0;
        }
    }
}
