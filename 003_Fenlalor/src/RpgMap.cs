/*
 * Runs the tile-map part of the game on DxLib. Init loads the characters from chara.csv, every
 * map's tile sheets and the warp table, and MapMain then runs a frame loop that moves one
 * character, by keypad or by a scripted digit string, until player 0 enters a given rectangle. On
 * each frame MyUpdateKey refreshes the key counters, CheckMoveMainChara turns input into a
 * one-tile move or an Enter interaction, MoveMainChara animates that move over MOVE_FRAME_PC
 * frames and commits it, and ChangeMap warps the character when it reaches a listed tile. PrintMap
 * and PrintMapObjectAndChara draw a window centred on lstPlayer[0], and PrintMap reads a map's CSV
 * grids the first time that map is drawn. Init must run before MapMain, because drawing indexes
 * lstPlayer[0].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using DxLibDLL;

namespace Fenlalor
{
    /// <summary>
    /// Holds every map, character and item in one instance. lstPlayer[0] has a special role
    /// throughout: the camera centres on it, lazy loading follows its map, and Enter interactions
    /// and the exit rectangle test use it whichever character is being moved.
    /// </summary>
    public class RpgMap
    {
        /// <summary>
        /// One row of mapevent.csv. A character that finishes a step on map nMatchMapNo at
        /// (nMatchPlayerX, nMatchPlayerY) is placed on map nChangeMapNo at (nChangePlayerX,
        /// nChangePlayerY).
        /// </summary>
        public class MapChange
        {
            public int nMatchMapNo;
            public int nMatchPlayerX;
            public int nMatchPlayerY;
            public int nMatchEventNo;
            public int nChangeMapNo;
            public int nChangePlayerX;
            public int nChangePlayerY;
            public int nChangePlayerMuki;
        }
        /// <summary>
        /// Top-left tile of the visible window. Both PrintMap and PrintMapObjectAndChara recompute
        /// it from lstPlayer[0] at their start, so either can run on its own.
        /// </summary>
        private int _nMapDrawPointX; // 描画座標X(左上)
        private int _nMapDrawPointY; // 描画座標Y(左上)
        /// <summary>
        /// One flag per map. PrintMap loads that map's CSV grids while the flag is false, and
        /// LoadBaseData sets it, so each map's grids are read at most once per Init.
        /// </summary>
        public bool[] g_isLoad = new bool[MyDefine.MAP_NUM]; // マップロードフラグ
        /// <summary>
        /// Filled from chara.csv in file order, so the first data row after the header becomes
        /// lstPlayer[0], the character the view follows.
        /// </summary>
        public List<Chara> lstPlayer = new List<Chara>(); // プレイヤーリスト
        /// <summary>
        /// Three teleporter event flags, cleared in Init.
        /// </summary>
        private bool[] _isEventFlag = new bool[3]; // テレポーターイベントフラグ

        private FPSControl.FPSCtrl _FPSControl = new FPSControl.FPSCtrl(30, 400);
        MyDefine myDefine = new MyDefine();
       
        /// <summary>
        /// Graphic handles of each map's base.bmp and object.bmp tile sheets, indexed by map
        /// number.
        /// </summary>
        private int[] _nMap = new int[MyDefine.MAP_NUM];
        private int[] _nObject = new int[MyDefine.MAP_NUM];
        /// <summary>
        /// Base and object tile grids, indexed [map, row, column]. Each value is a tile index into
        /// a tile sheet that is 25 tiles wide.
        /// </summary>
        public int[,,] _nMapData = new int[MyDefine.MAP_NUM, MyDefine.BIG_MAP_HEIGHT_NUM, MyDefine.BIG_MAP_WIDTH_NUM];
        public int[,,] _nObjectData = new int[MyDefine.MAP_NUM, MyDefine.BIG_MAP_HEIGHT_NUM, MyDefine.BIG_MAP_WIDTH_NUM];
        /// <summary>
        /// Event codes from pass.csv, indexed the same way. Any code above 0 stops a character from
        /// stepping onto that tile, and codes 2 and 3 also give an item when Enter is pressed while
        /// facing the tile.
        /// </summary>
        public int[,,] _nEventData = new int[MyDefine.MAP_NUM, MyDefine.BIG_MAP_HEIGHT_NUM, MyDefine.BIG_MAP_WIDTH_NUM];
        /// <summary>
        /// Warp table, read by LoadMapEvent and searched by ChangeMap after each completed step.
        /// </summary>
        private List<MapChange> lstMapChange=new List<MapChange>();

        /// <summary>
        /// Names of collected items, drawn as a black-backed list at the top left of the screen.
        /// Contains checks keep an item from being added twice.
        /// </summary>
        private List<string> lstItem = new List<string>();

        /// <summary>
        /// Hold counter for each key, updated by MyUpdateKey. It is 0 while the key is released, 1
        /// on the first update that sees it down, and rises by one on each further update while it
        /// stays down.
        /// </summary>
        public int[] _nArrayKeyState = new int[256];

        /// <summary>
        /// Path of the face image drawn beside MapMessage text. Nothing in this class clears it, so
        /// once a conversation sets it, later messages show the same face.
        /// </summary>
        public string _strFaceImage = string.Empty;
 

        /// <summary>
        /// マップ初期化処理
        /// </summary>
        /// <returns></returns>
        public int Init()
        {
            // プレーヤリストの作成
            int fh = -1;

            // Errors while reading chara.csv, such as a row that fails to convert, are only
            // printed. Rows read before the error stay in lstPlayer, and Init carries on.
            try
            {
                fh = DX.FileRead_open(@"data\map\chara.csv");

                StringBuilder buf = new StringBuilder(256);
                // ヘッダの読み捨て
                DX.FileRead_gets(buf, 256, fh);
                // FileRead_gets returns -1 at end of file, which ends the loop. Each row needs at
                // least seven comma-separated fields: map number, x, y, facing, life, message and
                // image path.
                while (true)
                {
                    buf.Length = 0;
                    int nn = DX.FileRead_gets(buf, 256, fh);
                    if (nn == -1)
                        break;
                    
                    string[] arrCsv = buf.ToString().Split(',');
                    Chara chara = new Chara();
                    chara.nNo = Convert.ToInt32(arrCsv[0]);
                    chara.nX = Convert.ToInt32(arrCsv[1]);
                    chara.nY = Convert.ToInt32(arrCsv[2]);
                    chara.nMuki = Convert.ToInt32(arrCsv[3]);
                    chara.nLife = Convert.ToInt32(arrCsv[4]);
                    // The message may hold up to three display lines separated by '/', which
                    // MapMessage splits apart.
                    chara.strMessage = arrCsv[5];
                    chara.strImage = arrCsv[6];

                    // Movement, animation and scroll state start at zero, so the character begins
                    // standing still on its tile.
                    chara.nXMove = 0;
                    chara.nYMove = 0;
                    chara.nMoveChara = 0;
                    chara.nMoveDirection = 0;
                    chara.nMoveCounter = 0;
                    chara.nScrollX = 0;
                    chara.nScrollY = 0;
                    chara.nTeasi = 0;

                    // プレイヤー画像読み込み
                    DX.LoadDivGraph(chara.strImage, 12, 3, 4, 32, 64, out chara.nGraphicHandle[0]);
                    // プレイヤー登録
                    lstPlayer.Add(chara);
                }
            }
            catch (Exception e)
            {
                // ファイルを開くことができなかった
                Console.WriteLine(e.Message);
            }
            finally
            {
                // A handle is closed only when it was assigned a value other than -1.
                if (fh != -1)
                {
                    DX.FileRead_close(fh);
                }
            }
            
            // マップ読み込み処理未処理
            for (int i = 0; i < MyDefine.MAP_NUM; ++i)
            {
                // Clearing these flags makes PrintMap read each map's CSV tiles lazily the first
                // time the player stands on that map.
                g_isLoad[i] = false;
            }

            // マップの読み込み
            for (int i = 0; i < MyDefine.MAP_NUM; ++i)
            {
                // Each map's tile sheets come from data\map\dataN, where N is the map index. These
                // images are loaded for every map up front, while the CSV grids wait until
                // PrintMap needs them.
                string strPathName = @"data\map\data" + i.ToString() + @"\base.bmp";
                _nMap[i] = DX.LoadGraph(strPathName);
                string strPathObj = @"data\map\data" + i.ToString() + @"\object.bmp";
                _nObject[i] = DX.LoadGraph(strPathObj);
            }

            // テレポーターイベントフラグの初期化
            int nLength = _isEventFlag.Length;
            for (int i = 0; i < nLength; ++i)
            {
                _isEventFlag[i] = false;
            }

            // マップチェンジデータの取得
            LoadMapEvent();

            // Always returns 0, even when a file failed to load.
            return 0;
        }

        /// <summary>
        /// ゲームマップの描画文部
        /// </summary>
        /// <param name="nCharaNo">操作可能キャラの番号</param>
        /// <param name="strMoveStatus">移動コマンド</param>
        /// <param name="nNo">テレポーターステージ番号</param>
        /// <param name="nSX">テレポーターイベント座標X</param>
        /// <param name="nSY">テレポーターイベント座標Y</param>
        /// <param name="nEX">テレポーターイベント座標X</param>
        /// <param name="nEY">テレポーターイベント座標Y</param>
        /// <returns></returns>
        public int MapMain(int nCharaNo, string strMoveStatus,
            int nNo,int nSX,int nSY,int nEX,int nEY)
        {
            // One frame is drawn and shown before the loop, so the screen is current before any
            // input is read.
            PrintMap(); // マップの描画
            PrintMapObjectAndChara(); // マップオブジェクトとキャラクターの描画の描画

            // ここでアイテムの描画
            uint black = DX.GetColor(0, 0, 0);
            uint white = DX.GetColor(255, 255, 255);
            // The item box is 20 pixels tall per item, so with no items its height is zero.
            DX.DrawBox(0, 0, 200, lstItem.Count * 20, black, DX.TRUE);
            for (int i = 0; i < lstItem.Count; ++i)
            {
                DX.DrawString(0, i * 20, lstItem[i], white);
            }

            _FPSControl.All();
            DX.ScreenFlip();

            // Each character of strMoveStatus becomes one scripted step; for example "0440"
            // becomes [0, 4, 4, 0]. A non-digit character makes Convert.ToInt32 throw here. An
            // empty string leaves the list empty, which hands control to the keypad.
            List<int> lstMoveState=new List<int>();
            for (int i = 0; i < strMoveStatus.Length; ++i)
            {
                string strMove = strMoveStatus.Substring(i, 1);
                lstMoveState.Add(Convert.ToInt32(strMove));
            }
            // Index of the next scripted step to run.
            var nCount=0;

            // メインフレームループ
            while (MyUpdateKey() == 0)
            {
                // MyUpdateKey always returns 0, so the loop runs until a break or return. When
                // ProcessMessage returns -1, the code shuts DxLib down and exits the process.
                if (DX.ProcessMessage() == -1)
                {
                    DX.DxLib_End();
                    Environment.Exit(0);
                }

                DX.ClearDrawScreen();

                // 人物が移動中でないとき
                if (lstPlayer[nCharaNo].nMoveChara == 0)
                {
                    // 移動マスの処理
                    // 移動リストにデータがなければ
                    if (lstMoveState.Count == 0)
                    {
                        // Keypad mode passes the raw joypad state in as the key. A direction
                        // therefore acts only when its bit is the only one set. Input always
                        // drives lstPlayer[0], whatever nCharaNo is.
                        var nNewState = DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1);
                        // テンキー非押下
                        if (CheckMoveMainChara(nNewState, 0) == 1)
                        {                            
                            return 0;
                        }
                    }
                    else
                    {
                        // 配列の実体サイズと移動距離が同じならこのループから抜ける
                        if (lstMoveState.Count == nCount)
                        {
                            // Scripted mode ends once every step has been taken and the last move
                            // has finished, because this check runs only while the character is
                            // standing still.
                            break;
                        }
                        else
                        {
                            // 移動距離が０のケースは待機させる
                            if (lstMoveState[nCount] == 0)
                            {
                                // A step of 0 blocks the whole loop for one second, with no redraw
                                // during that time.
                                Thread.Sleep(1000);
                            }
                            else
                            {
                                // Any other digit is used as a key code and moves the character
                                // only when it equals a DX.PAD_INPUT_* direction value. The step
                                // is used up whether or not a move started.
                                CheckMoveMainChara(lstMoveState[nCount], nCharaNo);
                            }
                        }
                        nCount++;
                    }
                }
                // Advances a move in progress by one frame on every iteration. When the frame
                // count is reached, it finishes the move and applies any warp.
                MoveMainChara(nCharaNo);

                // 操作プレーヤと指定キャラのステージ、座標の一致を判定する
                if( (lstPlayer[0].nNo == nNo) &&        // ステージの一致
                    (lstPlayer[0].nX>=nSX) &&           // 座標の一致X1
                    (lstPlayer[0].nY>=nSY) &&           // 座標の一致Y1
                    (lstPlayer[0].nX<=nEX) &&           // 座標の一致X2
                    (lstPlayer[0].nY<=nEY) )            // 座標の一致Y2
                {                    
                    // The exit test uses lstPlayer[0] and an inclusive rectangle. For example,
                    // nNo=2, nSX=5, nSY=5, nEX=5, nEY=7 ends the loop once player 0 stands on map
                    // 2 at x 5 with y from 5 to 7. Tile positions change only when a move
                    // completes, so the test fires on arrival.
                    break;
                }

                // The frame is drawn after movement, so the scroll offsets set in this iteration
                // appear at once.
                PrintMap(); // マップの描画
                PrintMapObjectAndChara(); // マップオブジェクトとキャラクターの描画の描画

                // ここでアイテムの描画
                
                DX.DrawBox(0, 0, 200, lstItem.Count * 20, black, DX.TRUE);
                for (int i = 0; i < lstItem.Count; ++i)
                {
                    DX.DrawString(0, i * 20, lstItem[i], white);
                }
                _FPSControl.All();
                DX.ScreenFlip();
            }

            // 処理戻り
            return 0;
        }
        
        /// <summary>
        /// マップオブジェクトとキャラクターの描画
        /// </summary>
        /// <returns></returns>
        private int PrintMapObjectAndChara()
        {
            // Centres the window on player 0. With a window 20 tiles wide, a player at x 30 gives
            // a left edge of 30 - 20/2 = 20.
            _nMapDrawPointX = lstPlayer[0].nX - MyDefine.DRAW_MAPTIP_NUM_X / 2; // マップが描画するX座標を求める
            _nMapDrawPointY = lstPlayer[0].nY - MyDefine.DRAW_MAPTIP_NUM_Y / 2; // マップが描画するY座標を求める

            // Starting at -1 draws one extra row above the window, which fills the gap opened by a
            // scroll offset. Rows outside the map are skipped.
            for (int y = -1; y < MyDefine.DRAW_MAPTIP_NUM_Y; ++y)
            {
                // プレイヤーをマップの中に位置させる
                if (y + _nMapDrawPointY < 0)
                {
                    continue;
                }

                if (y + _nMapDrawPointY >= MyDefine.BIG_MAP_HEIGHT_NUM)
                {
                    break;
                }

                #region キャラクター表示
                // Ｙ座標を調整して最大数－１回ループ
                for (int nc = 0; nc < lstPlayer.Count; ++nc)
                {
                    // キャラクターの描画
                    if ((lstPlayer[0].nNo == lstPlayer[nc].nNo) && (y + _nMapDrawPointY == lstPlayer[nc].nY))
                    {
                        // キャラクターの座標を描画マップ内に取得手順(RPG)
                        int x = lstPlayer[nc].nX - _nMapDrawPointX;
                        // キャラクターの座標を描画マップ内に取得手順(RPG)
                        int y1 = lstPlayer[nc].nY - _nMapDrawPointY;
                        // nMuki picks the standing frame, and nTeasi shifts it one frame to either
                        // side. nMuki must therefore be between 1 and 10 to stay inside the 12
                        // frames loaded by LoadDivGraph.
                        int nDirection;
                        if (lstPlayer[nc].nTeasi == 1)
                        {
                            nDirection = lstPlayer[nc].nMuki - 1;
                        }
                        else
                        {
                            nDirection = lstPlayer[nc].nMuki + 1;
                        }

                        // 通常のキャラクター(主人公姿勢表示含む)
                        {
                            // Characters are drawn row by row, before that row's object tiles.
                            // Objects on the same row cover them, while characters on lower rows
                            // cover objects above. Adding player 0's scroll and subtracting the
                            // character's own makes the two cancel for player 0, so it stays fixed
                            // while the map slides. The -32 lifts the 64-pixel-tall frame by 32
                            // pixels.
                            DX.DrawGraph(x * MyDefine.MAPTIP_SIZE + lstPlayer[0].nScrollX - lstPlayer[nc].nScrollX,
                                        (y1 * MyDefine.MAPTIP_SIZE) - 32 + lstPlayer[0].nScrollY - lstPlayer[nc].nScrollY,
                                        lstPlayer[nc].nGraphicHandle[nDirection],
                                        DX.TRUE);
                        }
                    }
                }
                #endregion

                // Ｘ軸に対して
                for (int x = -1; x < MyDefine.DRAW_MAPTIP_NUM_X; ++x)
                {
                    if (x + _nMapDrawPointX < 0)
                    {
                        continue;
                    }

                    if (x + _nMapDrawPointX >= MyDefine.BIG_MAP_WIDTH_NUM)
                    {
                        break;
                    }
                    // オブジェクトチップを設定してそれを表示
                    int nTip = _nObjectData[lstPlayer[0].nNo, y + _nMapDrawPointY, x + _nMapDrawPointX];

                    // The object sheet holds 25 tiles per row. Tile 53 is in column 53 % 25 = 3
                    // and row 53 / 25 = 2, so its source rectangle starts at (3 * MAPTIP_SIZE, 2 *
                    // MAPTIP_SIZE).
                    int nDrawTipPosX = nTip % 25 * MyDefine.MAPTIP_SIZE;

                    int nDrawTipPosY = (nTip / 25) * MyDefine.MAPTIP_SIZE;
                    // Drawn with transparency on, so the base map already drawn by PrintMap shows
                    // through. This only works if PrintMap runs first.
                    DX.DrawRectGraph(x * MyDefine.MAPTIP_SIZE + lstPlayer[0].nScrollX,
                        y * MyDefine.MAPTIP_SIZE + lstPlayer[0].nScrollY,
                        nDrawTipPosX, nDrawTipPosY,
                                    MyDefine.MAPTIP_SIZE, MyDefine.MAPTIP_SIZE,
                                    _nObject[lstPlayer[0].nNo],
                                    DX.TRUE, DX.FALSE);
                }
            }


            return 0;
        }
       
        /// <summary>
        /// マネジャークラスの人物監視
        /// </summary>
        /// <param name="nCharaNo">キャラ番号</param>
        /// <returns></returns>
        private int MoveMainChara(int nCharaNo)
        {
            // Does nothing for a standing character. A moving character advances one frame per
            // call.
            if (lstPlayer[nCharaNo].nMoveChara == 1)
            {
                // 人物が移動している場合はフレーム取得を行います
                lstPlayer[nCharaNo].nMoveCounter++;

                // The tile position changes only when the counter reaches MOVE_FRAME_PC. At that
                // point the scroll is cleared and ChangeMap may warp the character. Until then, nX
                // and nY still hold the starting tile.
                if (lstPlayer[nCharaNo].nMoveCounter == MyDefine.MOVE_FRAME_PC)
                {
                    // 移動を終了します
                    lstPlayer[nCharaNo].nMoveChara = 0;
                    // 座標の更新を行います
                    lstPlayer[nCharaNo].nX += lstPlayer[nCharaNo].nXMove;
                    lstPlayer[nCharaNo].nY += lstPlayer[nCharaNo].nYMove;
                    // スクロール座標の初期化
                    lstPlayer[nCharaNo].nScrollX = 0;
                    lstPlayer[nCharaNo].nScrollY = 0;

                    ChangeMap(nCharaNo);
                }
                else
                {                    
                    // The scroll grows linearly toward one tile, opposite to the direction of the
                    // move. With 32-pixel tiles and 8 frames, a move right at frame 2 gives
                    // -(1*32*2/8) = -8. Integer division truncates the result.
                    lstPlayer[nCharaNo].nScrollX = -(lstPlayer[nCharaNo].nXMove * MyDefine.MAPTIP_SIZE * lstPlayer[nCharaNo].nMoveCounter / MyDefine.MOVE_FRAME_PC);
                    lstPlayer[nCharaNo].nScrollY = -(lstPlayer[nCharaNo].nYMove * MyDefine.MAPTIP_SIZE * lstPlayer[nCharaNo].nMoveCounter / MyDefine.MOVE_FRAME_PC);
                }
            }

            return 0;

        }

        /// <summary>
        /// マップチェンジ位置に到達したキャラクターを移動先マップへ移す
        /// </summary>
        /// <param name="nChara">キャラクター</param>
        /// <returns></returns>
        private int ChangeMap(int nChara)
        {
            // Every entry is checked in order. After a match, a later entry that matches the new
            // position warps the character again in the same call. With no match nothing changes,
            // and the facing is never altered here.
            for (int i = 0; i < lstMapChange.Count; ++i)
            {
                if( (lstPlayer[nChara].nNo == lstMapChange[i].nMatchMapNo) &&
                    (lstPlayer[nChara].nX == lstMapChange[i].nMatchPlayerX) &&
                    (lstPlayer[nChara].nY == lstMapChange[i].nMatchPlayerY) )
                {
                    lstPlayer[nChara].nNo = lstMapChange[i].nChangeMapNo;
                    lstPlayer[nChara].nX = lstMapChange[i].nChangePlayerX;
                    lstPlayer[nChara].nY = lstMapChange[i].nChangePlayerY;
                }
            }
            return 0;
        }
        /// <summary>
        /// キー入力されたキーから、キャラクターの移動セットをする
        /// </summary>
        /// <param name="nKey">キー定数</param>
        /// <param name="nCharaNo">キャラ番号</param>
        /// <returns></returns>
        private int CheckMoveMainChara(int nKey, int nCharaNo)
        {
            // x and y are set only in the Enter branch.
            int x;
            int y;
            // テンキーの入力状態によって、人物をの移動を行います
            if (nKey == DX.PAD_INPUT_LEFT)
            {
                // Each direction sets the move flag, a one-tile step and the facing, and the
                // checks below may still cancel the move. Keys are compared by equality, so an
                // input with several bits set matches none of these branches.
                lstPlayer[nCharaNo].nMoveChara = 1;
                lstPlayer[nCharaNo].nXMove = -1;
                lstPlayer[nCharaNo].nYMove = 0;
                lstPlayer[nCharaNo].nMuki = MyDefine.DIRECTION_LEFT;
            }
            else if (nKey == DX.PAD_INPUT_RIGHT)
            {
                lstPlayer[nCharaNo].nMoveChara = 1;
                lstPlayer[nCharaNo].nXMove = 1;
                lstPlayer[nCharaNo].nYMove = 0;
                lstPlayer[nCharaNo].nMuki = MyDefine.DIRECTION_RIGHT;

            }
            else if (nKey == DX.PAD_INPUT_UP)
            {
                lstPlayer[nCharaNo].nMoveChara = 1;
                lstPlayer[nCharaNo].nXMove = 0;
                lstPlayer[nCharaNo].nYMove = -1;
                lstPlayer[nCharaNo].nMuki = MyDefine.DIRECTION_UP;
            }
            else if (nKey == DX.PAD_INPUT_DOWN)
            {
                lstPlayer[nCharaNo].nMoveChara = 1;
                lstPlayer[nCharaNo].nXMove = 0;
                lstPlayer[nCharaNo].nYMove = 1;
                lstPlayer[nCharaNo].nMuki = MyDefine.DIRECTION_DOWN;
            }
                // 確定キー(Enter)を押した際に、発生する処理
            else if (_nArrayKeyState[DX.KEY_INPUT_RETURN] == 1)
            {
                {
                    // 人物情報を収集する
                    x = lstPlayer[0].nX;
                    // Enter acts only on the update where its counter is 1, so holding the key
                    // does not repeat the action. The branch is reached only when nKey matched no
                    // direction, and it always works from lstPlayer[0]. The target tile follows
                    // the facing; for example, facing up from (4, 6) gives (4, 5).
                    y = lstPlayer[0].nY;

                    // どの方向を向いているでしょうにおいて
                    if (lstPlayer[0].nMuki == MyDefine.DIRECTION_UP)
                    {
                        y -= 1;
                    }
                    else if (lstPlayer[0].nMuki == MyDefine.DIRECTION_DOWN)
                    {
                        y += 1;
                    }
                    else if (lstPlayer[0].nMuki == MyDefine.DIRECTION_LEFT)
                    {
                        x -= 1;
                    }
                    else if (lstPlayer[0].nMuki == MyDefine.DIRECTION_RIGHT)
                    {
                        x += 1;
                    }


                    // 向いている方向が行く先が判明するので、そこが人物が居る場所と一致しているかを調べる。
                    for (int nc = 1; nc < lstPlayer.Count; ++nc)
                    {
                        // Talking picks the first other character on player 0's map that stands on
                        // that tile. The face image is set before MapMessage so that it is drawn
                        // with the text.
                        if( (lstPlayer[nc].nNo == lstPlayer[0].nNo) &&
                            (lstPlayer[nc].nX == x) &&
                            (lstPlayer[nc].nY == y) )
                        {
                            _strFaceImage = @"data\image\face_sonmin.bmp";
                            MapMessage(lstPlayer[nc].strMessage);
                            break;
                        }
                    }

                    // パンフレットの取得
                    if ((lstItem.Contains("零石村パンフレット") == false) && (_nEventData[lstPlayer[0].nNo, y, x] == 2))
                    {                        
                        // Event code 2 in front of player 0 gives the pamphlet, and code 3 gives
                        // the village map, each only once. Because these codes are above 0, the
                        // same tiles also block walking.
                        lstItem.Add("零石村パンフレット");
                        MapMessage("『零石村パンフレット』を入手");
                    }

                    // 村の地図の取得
                    if ((lstItem.Contains("村の地図") == false) && (_nEventData[lstPlayer[0].nNo, y, x] == 3))
                    {
                        lstItem.Add("村の地図");
                        MapMessage("『村の地図』を入手");
                    }

                }
            }

            // マネジャークラス(キャラクターの場所座標と人物を比較し人物の移動異常を取得、排除)
            for (int nc = 1; nc < lstPlayer.Count; ++nc)
            {
                // Another character on player 0's map, standing on the tile player 0 is heading
                // for, cancels player 0's move. If player 0 was not moving, setting the flag to 0
                // changes nothing.
                if( (lstPlayer[nc].nNo == lstPlayer[0].nNo) &&
                    (lstPlayer[nc].nX == lstPlayer[0].nX + lstPlayer[0].nXMove) &&
                    (lstPlayer[nc].nY == lstPlayer[0].nY + lstPlayer[0].nYMove))
                {
                    lstPlayer[0].nMoveChara = 0;
                }
            }
            // 移動できるキャラクターであれば移動できるキャラクターは動けるようにするよ。
            if (lstPlayer[nCharaNo].nMoveChara == 1)
            {
                // 移動フレームをリセットします
                lstPlayer[nCharaNo].nMoveCounter = 0;

                // 次のマップを取得
                // 今のマップからプレーヤが来る場所にバリアがあるか取得する
                if (_nEventData[lstPlayer[nCharaNo].nNo, lstPlayer[nCharaNo].nY + lstPlayer[nCharaNo].nYMove,
                    lstPlayer[nCharaNo].nX + lstPlayer[nCharaNo].nXMove] > 0)
                {
                    // バリア(壁)の移動を終了させます
                    lstPlayer[nCharaNo].nMoveChara = 0;
                }
                // 移動がおけたら、足を進めます
                else
                {
                    //移動アニメーションの入れ替えを行います
                    if (lstPlayer[nCharaNo].nTeasi == 0)
                    {
                        // A move that survives starts its frame count at 0, and it is cancelled
                        // when the target tile's event code is above 0. Only a move that passes
                        // every check flips the foot flag, which alternates the walking frame
                        // chosen in PrintMapObjectAndChara.
                        lstPlayer[nCharaNo].nTeasi = 1;
                    }
                    else
                    {
                        lstPlayer[nCharaNo].nTeasi = 0;
                    }
                }
            }

            // スクロール座標を初期化します
            lstPlayer[nCharaNo].nScrollX = 0;
            lstPlayer[nCharaNo].nScrollY = 0;

            // Always returns 0, so callers cannot tell whether a move started.
            return 0;
        }

        /// <summary>
        /// イベント用画面表示
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public int MapMessage(string strMessage)
        {
            // 画面を描画を行いマップ上に情報を反映させる
            DX.ClearDrawScreen();
            // マップの描画
            PrintMap();
            // マップオブジェクトとキャラクターの描画の描画
            PrintMapObjectAndChara();

            // ここでアイテムの描画
            uint black = DX.GetColor(0, 0, 0);
            uint white = DX.GetColor(255, 255, 255);
            // The scene and the item list are redrawn first, so the message box lands on top of
            // the current view.
            DX.DrawBox(0, 0, 200, lstItem.Count * 20, black, DX.TRUE);
            for (int i = 0; i < lstItem.Count; ++i)
            {
                DX.DrawString(0, i * 20, lstItem[i], white);
            }

            // メッセージ枠の画像を表示する
            DX.LoadGraphScreen(0, 450, MyDefine.IMG_SYSTEM_BORD, DX.TRUE);

            // 顔グラフィックがあるか検出して、あるのなら画面に表示する
            if (_strFaceImage != string.Empty)
            {
                // ここのグラフィック読み込み
                DX.LoadGraphScreen(5, 456, _strFaceImage, DX.TRUE);
            }

            // メッセージクラスの構造的誕生
            MessageInfo messageInfo = new MessageInfo();
            // The text is split on '/' into at most three lines; for example, "Hello/Bye" gives
            // two. Four or more parts set no line at all, which leaves all three empty, so nothing
            // is typed.
            string[] arrMessage = strMessage.Split('/');
            if (arrMessage.Length == 1)
            {
                messageInfo.str1 = arrMessage[0];
            }
            else if (arrMessage.Length == 2)
            {
                messageInfo.str1 = arrMessage[0];
                messageInfo.str2 = arrMessage[1];
            }
            else if (arrMessage.Length == 3)
            {
                messageInfo.str1 = arrMessage[0];
                messageInfo.str2 = arrMessage[1];
                messageInfo.str3 = arrMessage[2];
            }
            // データ領域が終了するまでこの方法で文字を書いていく
            for (int i = 1; i <= messageInfo.str1.Length; ++i)
            {
                // Lines are typed one character per flip, and earlier lines are redrawn in full
                // each time. MyUpdateKey keeps the key counters current during the animation.
                MyUpdateKey();
                WriteSubstring(messageInfo.str1, i, 0);
                DX.ScreenFlip();
            }
            for (int i = 1; i <= messageInfo.str2.Length; ++i)
            {
                MyUpdateKey();
                WriteSubstring(messageInfo.str1, messageInfo.str1.Length, 0);
                WriteSubstring(messageInfo.str2, i, MyDefine.MESSAGE_HEIGHT);
                DX.ScreenFlip();

            }
            for (int i = 1; i <= messageInfo.str3.Length; ++i)
            {
                MyUpdateKey();
                WriteSubstring(messageInfo.str1, messageInfo.str1.Length, 0);
                WriteSubstring(messageInfo.str2, messageInfo.str2.Length, MyDefine.MESSAGE_HEIGHT);
                WriteSubstring(messageInfo.str3, i, MyDefine.MESSAGE_HEIGHT * 2);
                DX.ScreenFlip();
            }

            // After the text is shown, WaitKey blocks until any key is pressed, and only then does
            // control return.
            DX.ScreenFlip();
            // キー入力待ち
            DX.WaitKey();
            return 0;
        }

        /// <summary>
        /// 文字列描画を行うメソッド。
        /// </summary>
        /// <param name="strValue">文字列を保存したもの。</param>
        /// <param name="nLen">描画文字列長 描画する文字数</param>
        /// <param name="nHeightPos">描画Y座標</param>
        /// <returns></returns>
        private int WriteSubstring(string strValue, int nLen, int nHeightPos)
        {
            // NULL・空文字は表示しない
            if ((string.IsNullOrEmpty(strValue)==true) || (nLen < 0))
            {
                // Null or empty text and negative lengths draw nothing. Callers pass lengths from
                // 1 up to the string's length, which Substring requires.
                return 0;
            }
            var str = strValue.Substring(0, nLen);
            // Each line is drawn at a fixed X, nHeightPos pixels below MESSAGE_Y. Callers pass
            // multiples of MESSAGE_HEIGHT.
            DX.DrawString(MyDefine.MESSAGE_X, MyDefine.MESSAGE_Y + nHeightPos, str, MyDefine.WHITE_COLOR);
            return 0;
        }
        /// <summary>
        /// キー押下状態のカウント更新処理
        /// </summary>
        /// <returns></returns>
        public int MyUpdateKey()
        {
            // キーの入力状態を得る
            byte[] bin = new byte[256];
            // GetHitKeyStateAll fills one byte per key code, nonzero while the key is held.
            DX.GetHitKeyStateAll(out bin[0]);

            for (int i = 0; i < 256; ++i)
            {
                // 押下時間を加算する
                if (bin[i] != 0)
                {
                    // A key held across three updates reads 3, and releasing it resets the value
                    // to 0. A value of 1 therefore marks the update on which the key was pressed.
                    ++_nArrayKeyState[i];
                }
                // 非押下時は０
                else
                {
                    _nArrayKeyState[i] = 0;
                }
            }
            // Always returns 0, which keeps MapMain's loop running.
            return 0;
        }
        /// <summary>
        /// RPG(Map用)画面描画処理
        /// </summary>
        /// <returns></returns>
        private int PrintMap()
        {
            // マップをロードしてません(ロード処理)
            if (g_isLoad[lstPlayer[0].nNo] == false)
            {
                // Loads the grids for player 0's current map the first time it is drawn, so
                // warping to a new map loads that map here.
                LoadBaseData();
            }
         

            _nMapDrawPointX = lstPlayer[0].nX - MyDefine.DRAW_MAPTIP_NUM_X / 2; // マップが描画するX座標を求める
            _nMapDrawPointY = lstPlayer[0].nY - MyDefine.DRAW_MAPTIP_NUM_Y / 2; // マップが描画するY座標を求める

            for (int y = -1; y < MyDefine.DRAW_MAPTIP_NUM_Y; ++y)
            {
                // プレイヤーをマップの中に位置させる
                if (y + _nMapDrawPointY < 0)
                {
                    continue;
                }

                if (y + _nMapDrawPointY >= MyDefine.BIG_MAP_HEIGHT_NUM)
                {
                    break;
                }

                for (int x = -1; x < MyDefine.DRAW_MAPTIP_NUM_X; ++x)
                {
                    if (x + _nMapDrawPointX < 0)
                    {
                        continue;
                    }

                    if (x + _nMapDrawPointX >= MyDefine.BIG_MAP_WIDTH_NUM)
                    {
                        break;
                    }
                    // チップを設定してそれを表示
                    int nTip = _nMapData[lstPlayer[0].nNo, y + _nMapDrawPointY, x + _nMapDrawPointX];
                    // 25はマップチップ画像の横方向のチップ数
                    int nDrawTipPosX = nTip % 25 * MyDefine.MAPTIP_SIZE;
                    int nDrawTipPosY = (nTip / 25) * MyDefine.MAPTIP_SIZE;
                    // Base tiles are shifted by player 0's scroll offset, so during a move the map
                    // slides under a player who stays in place.
                    DX.DrawRectGraph(x * MyDefine.MAPTIP_SIZE + lstPlayer[0].nScrollX,
                        y * MyDefine.MAPTIP_SIZE + lstPlayer[0].nScrollY,
                        nDrawTipPosX, nDrawTipPosY,
                                    MyDefine.MAPTIP_SIZE, MyDefine.MAPTIP_SIZE, _nMap[lstPlayer[0].nNo], DX.TRUE, DX.FALSE);
                }
            }

            return 0;
        }
         /// <summary>
        /// ロードベースとデータ領域 Csvて
        /// </summary>
        /// <returns></returns>
        private int LoadBaseData()
        {
            // The three files fill the base, object and event grids, in that order, matched by the
            // index gi.
            string[] arr = {
                               "base.csv",
                               "object.csv",
                               "pass.csv"                              
                           };

            // The flag is set before reading. A map whose files fail is therefore not read again
            // and keeps whatever rows were read.
            g_isLoad[lstPlayer[0].nNo] = true;
            for (var gi = 0; gi < arr.Length; ++gi)
            {
                var nRow = 0;
                var fh = -1;
                try
                {
                    fh = DX.FileRead_open(@"data\map\data" + lstPlayer[0].nNo + @"\" + arr[gi]);

                    StringBuilder buf = new StringBuilder(1024);
                    while (true)
                    {
                        buf.Length = 0;
                        var n = DX.FileRead_gets(buf, 1024, fh);
                        if (n == -1)
                            break;

                        string[] arrCsv = buf.ToString().Split(',');

                        var nColumns = 25;
                        // 世界マップと洞窟では使用タイプが違う
                        if (lstPlayer[0].nNo == MyDefine.MAP_FIELD || lstPlayer[0].nNo == MyDefine.MAP_TUNNEL)
                        {
                            // Field and tunnel maps read 100 columns per row, and other maps read
                            // 25. A row with fewer fields throws, which stops that file at that
                            // row.
                            nColumns = 100;
                        }
                        for (var ni = 0; ni < nColumns; ++ni)
                        {
                            // ベースマップ描画
                            if (gi == 0)
                            {
                                _nMapData[lstPlayer[0].nNo, nRow, ni] = Convert.ToInt32(arrCsv[ni]);
                            }
                            // オブジェクトチップ読み込み
                            else if (gi == 1)
                            {
                                _nObjectData[lstPlayer[0].nNo, nRow, ni] = Convert.ToInt32(arrCsv[ni]);
                            }
                            // パスコード描画
                            else if (gi == 2)
                            {
                                _nEventData[lstPlayer[0].nNo, nRow, ni] = Convert.ToInt32(arrCsv[ni]);
                            }
                        }
                        // Each line is one grid row. More lines than BIG_MAP_HEIGHT_NUM would
                        // throw and stop reading that file.
                        nRow++;
                    }
                }
                catch (Exception e)
                {
                    // Errors are printed, and the next file is still read.
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    if (fh != -1)
                    {
                        DX.FileRead_close(fh);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// マップのイベント読み込み
        /// </summary>
        /// <returns></returns>
        public int LoadMapEvent()
        {
            int n = 0;

            int fh = -1;
            try
            {
                // Unlike chara.csv, this file has no header line. Every line is a warp given as
                // six integers: from map, x and y, then to map, x and y.
                fh = DX.FileRead_open(@"data\map\mapevent.csv");

                StringBuilder buf = new StringBuilder(256);
                while (true)
                {
                    buf.Length = 0;
                    var n2 = DX.FileRead_gets(buf, 256, fh);
                    if (n2 == -1)
                        break;

                    string[] arrCsv = buf.ToString().Split(',');

                    MapChange mapChange=new MapChange();
                    // int.Parse throws on a bad field, which stops the reading. Rows parsed before
                    // it stay in lstMapChange.
                    mapChange.nMatchMapNo = int.Parse(arrCsv[0]);
                    mapChange.nMatchPlayerX = int.Parse(arrCsv[1]);
                    mapChange.nMatchPlayerY = int.Parse(arrCsv[2]);
                    mapChange.nChangeMapNo = int.Parse(arrCsv[3]);
                    mapChange.nChangePlayerX = int.Parse(arrCsv[4]);
                    mapChange.nChangePlayerY = int.Parse(arrCsv[5]);

                    lstMapChange.Add(mapChange);

                    n++;
                }                
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (fh != -1)
                {
                    DX.FileRead_close(fh);
                }
            }

            // Always returns 0.
            return 0;
        }
    }

    /// <summary>
    /// Up to three message lines. Their string.Empty defaults let MapMessage's typing loops run
    /// zero times for lines that are not used.
    /// </summary>
    public class MessageInfo
    {
        public string str1=string.Empty;
        public string str2=string.Empty;
        public string str3=string.Empty;
    }
}
