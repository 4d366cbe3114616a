/*
 * Static values shared across the game: the message board image and text colour, message text
 * layout, map tile geometry, player direction codes and the numbers of the 50 maps. They are
 * public static fields, not constants, so any code can reassign them at run time.
 */
using DxLibDLL;

namespace Fenlalor
{
    public class MyDefine
    {
        public static string IMG_SYSTEM_BORD = @"data\image\system\bord2.png";
        public static uint WHITE_COLOR = DX.GetColor(255, 255, 255);

        public static int MESSAGE_X = 160;  //センテンス位置
        public static int MESSAGE_Y = 500;
        public static int MESSAGE_HEIGHT = 20;

        public static int MAPTIP_SIZE = 32; //マップチップのピクセルサイズ（マップ作成より決定）
        /// <summary>
        /// 800 / 32 = 25, plus 2 gives 27 tiles across. The Y count below is 576 / 32 = 18, plus 2
        /// gives 20.
        /// </summary>
        public static int DRAW_MAPTIP_NUM_X = (800 / MAPTIP_SIZE) + 2; //全体マップで表示できるＸ個数
        public static int DRAW_MAPTIP_NUM_Y = (576 / MAPTIP_SIZE) + 2; //全体マップで表示できるＹ個数
        /// <summary>
        /// At 32 pixels per tile the full map is 3200 by 2304 pixels.
        /// </summary>
        public static int BIG_MAP_WIDTH_NUM = 100;  //全体マップのＸ個数
        public static int BIG_MAP_HEIGHT_NUM = 72; //全体マップのＹ個数
        /// <summary>
        /// Matches the map numbers 0 to 49 defined below.
        /// </summary>
        public static int MAP_NUM = 50;  //マップの数
        /// <summary>
        /// The four direction values are 1, 4, 7 and 10; code should compare against these names,
        /// not assume consecutive numbers.
        /// </summary>
        public static int DIRECTION_LEFT = 4;  //向き プレイヤー左
        public static int DIRECTION_RIGHT = 7;  //向き プレイヤー右
        public static int DIRECTION_UP = 10;  //向き プレイヤー上
        public static int DIRECTION_DOWN = 1;  //向き プレイヤー下
        public static int MAP_CHANGE_NUM = 160;  //マップ移動テーブルの最大数
        public static int MOVE_FRAME_PC = 6;    //１マス移動するのに何フレームかかるか（主人公）

        /// <summary>
        /// Map numbers run from 0 to 49 with no gaps; the hotel 1F, hotel 2F and home groups each
        /// count up with their suffix.
        /// </summary>
        public static int MAP_FIELD = 0;  //フィールド
        public static int MAP_HOTEL_1F = 1;  //ダンジョン（ホテル）１Ｆ
        public static int MAP_HOTEL_1F_2 = 2;
        public static int MAP_HOTEL_1F_3 = 3;
        public static int MAP_HOTEL_1F_4 = 4;
        public static int MAP_HOTEL_1F_5 = 5;
        public static int MAP_HOTEL_1F_6 = 6;
        public static int MAP_HOTEL_1F_7 = 7;
        public static int MAP_HOTEL_1F_8 = 8;
        public static int MAP_HOTEL_1F_9 = 9;
        public static int MAP_HOTEL_2F = 10;  //ダンジョン（ホテル）２Ｆ
        public static int MAP_HOTEL_2F_2 = 11;
        public static int MAP_HOTEL_2F_3 = 12;
        public static int MAP_HOTEL_2F_4 = 13;
        public static int MAP_HOTEL_2F_5 = 14;
        public static int MAP_HOTEL_2F_6 = 15;
        public static int MAP_HOTEL_2F_7 = 16;
        public static int MAP_HOTEL_2F_8 = 17;
        public static int MAP_HOTEL_2F_9 = 18;
        public static int MAP_HOTEL_2F_10 = 19;
        public static int MAP_HOTEL_2F_11 = 20;
        public static int MAP_HOME_1 = 21;  //自宅
        public static int MAP_HOME_2 = 22;
        public static int MAP_HOME_3 = 23;
        public static int MAP_HOME_4 = 24;
        public static int MAP_HOME_5 = 25;
        public static int MAP_HOME_6 = 26;
        public static int MAP_HOME_7 = 27;
        public static int MAP_HOME_8 = 28;
        public static int MAP_HOME_9 = 29;
        public static int MAP_HOME_10 = 30;
        public static int MAP_HOME_11 = 31;
        public static int MAP_HOME_12 = 32;
        public static int MAP_HOME_13 = 33;
        public static int MAP_HOME_14 = 34;
        /// <summary>
        /// The YAKATA numbers do not follow their suffixes (MAP_YAKATA_1 is 45, MAP_YAKATA_6 is
        /// 35), so arithmetic on the suffix gives the wrong map.
        /// </summary>
        public static int MAP_YAKATA_6 = 35;  //ダンジョン（館）１Ｆ
        public static int MAP_YAKATA_5 = 36;
        public static int MAP_YAKATA_10 = 37;
        public static int MAP_YAKATA_7 = 38;
        public static int MAP_YAKATA_2 = 39;
        public static int MAP_YAKATA_3 = 40;
        public static int MAP_YAKATA_8 = 41;
        public static int MAP_YAKATA_13 = 42;
        public static int MAP_YAKATA_11 = 43;
        public static int MAP_YAKATA_9 = 44;
        public static int MAP_YAKATA_1 = 45;
        public static int MAP_YAKATA_4 = 46;
        public static int MAP_YAKATA_12 = 47;
        public static int MAP_YAKATA_14 = 48;
        public static int MAP_TUNNEL = 49; //ダンジョン（トンネル）
    }
}
