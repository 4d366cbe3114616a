/*
 * Holds the game's shared state as static members: the player and effect objects, fixed-size
 * object pools, image and sound handles, tuning constants, config values and score counters, plus
 * small math helpers. Pools are plain arrays in which a null slot is free. Managers such as
 * ItemManager scan a pool, fill its first null slot and null an entry to remove it. ObjectClear
 * empties every pool at once. The aiming helpers read oPlayer and fall back to the origin when no
 * player exists. GainScore keeps vHiScore at least as large as vScore.
 */
using System;
using System.Windows.Forms;

using DxLibDLL;
using FPSControl;

namespace Zalrevia
{
    class Gl
    {
        public static MainDX oMainDX;
        public static Player oPlayer;
        public static Vanish oPlayerVanish;
        public static Blaster oBlaster;
        public static Bomb oBomb;
        public static BossExplode oBossExplode;
        public static FPSCtrl oFPS;

        /// <summary>
        /// Pools are sized by the *_MAX constants declared further down, which C# allows because
        /// they are constants. Every entry stays null until a manager fills it.
        /// </summary>
        public static Shot[] oShot = new Shot[SHOTS_MAX];
        public static Enemy[] oEnemy = new Enemy[ENEMIES_MAX];
        public static Ballet[] oBallet = new Ballet[BALLETS_MAX];
        public static Item[] oItem = new Item[ITEMS_MAX];
        public static Vanish[] oVanish = new Vanish[VANISHES_MAX];

        //画像関連
        public static int[] hPlayer = new int[2];   //自機
        public static int[] hSelHeli = new int[2];   //ヘリ選択
        public static int[] hSelFighter = new int[2];   //飛行機選択
        public static int[] hShot = new int[2];     //ショット
        public static int[] hEnemy = new int[16];   //敵機
        public static int[] hBallet = new int[2];   //弾
        /// <summary>
        /// hItem is indexed by item kind (ITEM_SCORE_S through ITEM_BOMB, 0 to 4), because Item's
        /// constructor picks its image with that value.
        /// </summary>
        public static int[] hItem = new int[5];     //アイテム
        public static int[] hMap = new int[5];      //マップ

        public static int hTitle;                 //タイトル
        public static int hClear;                 //クリア
        public static int hGameOver;              //ゲームオーバー
        public static int[] hVanish = new int[3];   //爆発        
        public static int[] hBossExplode = new int[3]; //ボス破壊

        //サウンド関連
        public static int[] hSndBGM = new int[3];       //BGM
        public static int hSndTitle;
        public static int hSndSelect;
        public static int hSndBoss;
        public static int hSndClear;
        public static int hSndGameOver;
        public static int[] hSndShot = new int[2];  //ショット
        public static int hSndHit;                 //ヒット
        public static int hSndBossHit;             //ボスヒット
        public static int hSndDamage;              //ダメージ
        public static int hSndPowerUp;             //パワーアップ
        public static int hSndScore;               //スコアアップ
        public static int hSndBomb;                //ボム
        public static int hSndBlaster;             //ブラスター


        public const int PLAYER_HELI = 0;
        public const int PLAYER_FIGHTER = 1;

        public const int SPEED_PLAYER = 4;
        public const int SPEED_SHOT = 5;
        public const int SPEED_LASER = 7;
        public const int SPEED_AIRZAKO = 3;
        public const int SPEED_BIGZAKO = 2;

        public const int SPEED_BALLET_N = 3;
        public const int SPEED_BALLET_H = 5;

        public const int SHOT_NORM = 0;
        public const int SHOT_LASER = 1;

        public const int ATTR_AIR = 0;
        public const int ATTR_GROUND = 1;

        public const int CLASS_ZAKO = 0;
        public const int CLASS_BIGZAKO = 1;
        public const int CLASS_MIDDLEBOSS = 2;
        public const int CLASS_BOSS = 3;
        //いろいろなタイミングをここに設定する
        public static int[] aEntryTime = new int[200];  //エントリータイミング
        public static int[] aEntryKind = new int[200];  //敵Kind
        public static int[] aEntryX = new int[200];     //エントリー位置X
        public static int[] aEntryFlag = new int[200];  //エントリー状態

        public const int ITEM_SCORE_S = 0;
        public const int ITEM_SCORE_L = 1;
        public const int ITEM_POW = 2;
        public const int ITEM_HP = 3;
        public const int ITEM_BOMB = 4;

        public const int SHOTS_MAX = 50;
        public const int ENEMIES_MAX = 50;
        public const int BALLETS_MAX = 500;
        public const int ITEMS_MAX = 50;

        public const int AIM_SNIPE = 0;
        public const int AIM_RADIAN = 1;
        public const int BALLET_NORM = 0;
        public const int BALLET_FAST = 1;

        public const int SCROLL_START = 4000;

        //コンフィグ
        public static int conf_ShowFPS;
        public static int conf_AutoBomb;
        public static int conf_ShowHit;
        public static int conf_Shot;
        public static int conf_Special;
        public static int conf_Bomb;

        public const int VANISHES_MAX = 50;

        //グローバル変数の予約
        public static int func;                      //関数ポインタ    
        public static int trig;                      //スイッチ
        public static int vScore;                    //スコア
        public static int vHiScore;                  //ハイスコア
        public static int vStage;                    //ステージ
        public static int vLoop;                     //ループ
        public static int vRank;                     //ランク
        public static int vBossFlag;                 //ボス出現フラグ
        public static int vEnemyCnt;                 //敵カウンタ
        public static int vItemCnt;                  //アイテムカウンタ
        public static int vGameTime;                 //ゲーム内タイム
        public static int vScrollY;                  //スクロール量
        public static int vFade;                     //フェード
        public static int TableMax;                  //テーブル最大
        public static int SceneWaitCnt;              //シーンウェイトカウント
        public static int vNoBombFlag;               //ボム発動フラグ
        public const double PI = 3.14;
        public const double PI2 = 6.28;


        //角X
        public static double AngleToRadian(double pAngle)
        {
            // Example: 90 degrees gives 90 * 3.14 / 180 = 1.57.
            return pAngle * PI / 180;
        }

        //ラジアンX
        public static double RadianToAngle(double pRad)
        {
            // This reverses AngleToRadian using the same PI, so 1.57 converts back to 90 degrees.
            return pRad * 180 / PI;
        }
        //Atan2
        public static
        double BalletAtan2(Sprite pObj)
        {
            // Returns the angle in radians from pObj's center to the player's center, computed as
            // Math.Atan2(dy, dx) with y growing downward on screen. Example: an object center of
            // (100, 100) and a player center of (100, 200) give Atan2(100, 0), a quarter turn
            // pointing straight down. With no player, the target is (0, 0).
            double x2, y2;
            if (Gl.oPlayer == null)
            {
                x2 = 0;
                y2 = 0;
            }
            else
            {
                x2 = Gl.oPlayer.X + Gl.oPlayer.Width / 2; //自機x2
                y2 = Gl.oPlayer.Y + Gl.oPlayer.Height / 2; //自機y2
            }
            double x1 = pObj.X + pObj.Width / 2;
            double y1 = pObj.Y + pObj.Height / 2;

            return Math.Atan2((y2 - y1), (x2 - x1));
        }

        /// <summary>
        /// Performs the same angle calculation but aims at an arbitrary point (pX, pY) instead of
        /// the player, so it does not depend on oPlayer at all.
        /// </summary>
        public static
        double BalletAtan2(Sprite pObj, double pX, double pY)
        {
            double x2 = pX;
            double y2 = pY;
            double x1 = pObj.X + pObj.Width / 2;
            double y1 = pObj.Y + pObj.Height / 2;

            return Math.Atan2((y2 - y1), (x2 - x1));

        }

        /// <summary>
        /// Starts from a raw point (pX1, pY1) rather than from a sprite's center. It still aims at
        /// the player's center, or at (0, 0) when there is no player.
        /// </summary>
        public static
        double BalletAtan2(double pX1, double pY1)
        {
            double x2, y2;
            if (Gl.oPlayer == null)
            {
                x2 = 0;
                y2 = 0;
            }
            else
            {
                x2 = Gl.oPlayer.X + Gl.oPlayer.Width / 2; //自機x2
                y2 = Gl.oPlayer.Y + Gl.oPlayer.Height / 2; //自機y2
            }
            double x1 = pX1;
            double y1 = pY1;

            return Math.Atan2((y2 - y1), (x2 - x1));
        }

        public static double rang(double ang)
        {
            // Produces a random spread in [-ang, ang]: GetRand(10000) yields 0 to 10000, which is
            // scaled to 0..2*ang and then shifted down by ang. Example: ang 0.5 and a draw of 2500
            // give -0.5 + 1.0 * 2500 / 10000 = -0.25.
            return -ang + ang * 2 * DX.GetRand(10000) / 10000;
        }

        public static void GainScore(int pSc)
        {
            // Example: with vScore 900, vHiScore 950 and pSc 100, vScore becomes 1000. That
            // exceeds 950, so vHiScore also becomes 1000. A negative pSc lowers only vScore.
            vScore = vScore + pSc;
            if (vScore > vHiScore)
            {
                vHiScore = vScore;
            }
        }

        /// <summary>
        /// Nulls every slot of the shot, enemy, bullet, item and vanish pools, plus oPlayerVanish
        /// and oBlaster. It leaves oPlayer, oBomb, oBossExplode, the scores and the other counters
        /// as they are.
        /// </summary>
        public static void ObjectClear()
        {
            int i;

            for (i = 0; i < Gl.SHOTS_MAX; i++)
            {
                Gl.oShot[i] = null;
            }
            for (i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                Gl.oEnemy[i] = null;
            }
            for (i = 0; i < Gl.BALLETS_MAX; i++)
            {
                Gl.oBallet[i] = null;
            }
            for (i = 0; i < Gl.ITEMS_MAX; i++)
            {
                oItem[i] = null;
            }

            for (i = 0; i < Gl.VANISHES_MAX; i++)
            {
                oVanish[i] = null;
            }
            oPlayerVanish = null;


            oBlaster = null;

        }



        public Gl()
        {
        }
    }
}
