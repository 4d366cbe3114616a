/*
 * Manages the item pool Gl.oItem. ItemDrop places a new item in the first free slot. ItemMain
 * moves and then draws every live item, and frees each one that leaves the screen. ItemGet applies
 * a collected item's effect. A null slot means free, and when the pool is full a drop is skipped
 * without error.
 */
using DxLibDLL;

namespace Zalrevia
{
    class ItemManager
    {
        public static void ItemDrop(int pKind, double pX, double pY)
        //第一指定　pKind:ItemKind（０：ｽｺｱ小、１：ｽｺｱ大、２：PowerUp、３：ＨＰ回復、４：ボム増）、X、Y
        //各アイテムは大と小があるものの、個別にItemIDを持っている
        {
            int ID;
            // These widths are used for horizontal clamping: 32 for the small image and 64 for the
            // large score item.
            double[] Wd = { 16 * 2, 16 * 4 };
            int kindID;
            ID = ItemID(); //NULLになっている隙のある配列数をID

            //ItemKindが大か小か判定し、KindIDに格納する
            if (pKind == Gl.ITEM_SCORE_L)
            {
                // Only ITEM_SCORE_L uses the wide size; every other kind is clamped as 32 wide.
                kindID = 1;
            }
            else
            {
                kindID = 0;
            }

            //アイテムのX位置調整（出る所がウィンドウ外にならないように）
            if (pX < 10 * 16)
            {
                // X is kept so the item, including its width, stays within 160..480. Example: a
                // large score item at 470 would end at 534, past 480, so it moves to 480 - 64 =
                // 416. An item at 100 moves to 160.
                pX = 10 * 16;
            }
            if (pX + Wd[kindID] > 30 * 16)
            {
                pX = 30 * 16 - Wd[kindID];
            }

            //配列にオブジェクトを突っ込む
            if (ID != -1)
            {
                // ID is -1 when all ITEMS_MAX slots are taken, and in that case the drop is lost.
                Gl.oItem[ID] = new Item(pKind, pX, pY);
            }
        }

        //移動・描画処理
        public static void ItemMain()
        {
            // Moving first means an item removed for leaving the screen is not drawn in the same
            // call.
            ItemMove();
            ItemDraw();
        }

        //-------------------------------------------------------------
        //移動処理
        //-------------------------------------------------------------
        private static void ItemMove()
        //移動処理　
        {
            int i;
            for (i = 0; i < Gl.ITEMS_MAX; i++)
            {
                if (Gl.oItem[i] != null)
                {
                    Gl.oItem[i].MoveEx();

                    //画面外判定、消去
                    if (Gl.oItem[i].Out == DX.TRUE)
                    {
                        // Freeing the slot lets ItemID reuse it for the next drop.
                        Gl.oItem[i] = null;
                    }

                }
            }
        }

        //-------------------------------------------------------------
        //描画処理
        //-------------------------------------------------------------
        private static void ItemDraw()
        {
            int i;

            for (i = 0; i < Gl.ITEMS_MAX; i++)
            {
                if (Gl.oItem[i] != null)
                {
                    Gl.oItem[i].Draw();
                }
            }
        }

        //-------------------------------------------------------------
        //未使用IDの取得（NULLになっている隙のある配列数をID）
        //-------------------------------------------------------------
        private static int ItemID()
        {
            int i;
            int ret;

            // The lowest-index null slot wins, and -1 signals a full pool.
            ret = -1;
            for (i = 0; i < Gl.ITEMS_MAX; i++)
            {
                if (Gl.oItem[i] == null)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        //-------------------------------------------------------------
        //アイテム取得処理
        //-------------------------------------------------------------
        public static void ItemGet(int pKind)
        {
            // The HP, power and bomb cases call into Gl.oPlayer, so they need a live player, and
            // unknown kinds do nothing. Score items add 100 or 1000 through GainScore, which also
            // raises the hi-score.
            switch (pKind)
            {
                case Gl.ITEM_SCORE_S:
                    DX.PlaySoundMem(Gl.hSndScore, DX.DX_PLAYTYPE_BACK);
                    Gl.GainScore(100);
                    break;

                case Gl.ITEM_SCORE_L:
                    DX.PlaySoundMem(Gl.hSndScore, DX.DX_PLAYTYPE_BACK);
                    Gl.GainScore(1000);
                    break;

                case Gl.ITEM_HP:
                    DX.PlaySoundMem(Gl.hSndPowerUp, DX.DX_PLAYTYPE_BACK);
                    Gl.oPlayer.GainHP(1);
                    break;

                case Gl.ITEM_POW:
                    DX.PlaySoundMem(Gl.hSndPowerUp, DX.DX_PLAYTYPE_BACK);
                    Gl.oPlayer.PowerUp();
                    break;

                case Gl.ITEM_BOMB:
                    DX.PlaySoundMem(Gl.hSndPowerUp, DX.DX_PLAYTYPE_BACK);
                    Gl.oPlayer.AddBomb(1);
                    break;
            }
        }

    }
}
