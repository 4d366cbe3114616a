namespace Fenlalor
{
    /// <summary>
    /// One character record; position is in tiles, and the scroll fields hold the pixel offset
    /// during a step.
    /// </summary>
    public class Chara
    {        
        public int nNo;             // マップ番号
        public int nX;              // Ｘ座標
        public int nY;              // Ｙ座標
        /// <summary>
        /// Used as the base sprite frame index, with nTeasi choosing frame nMuki - 1 or nMuki + 1.
        /// </summary>
        public int nMuki;           // 向き
        public int nXMove;          // Ｘ方向移動量
        public int nYMove;          // Ｙ方向移動量
        public int nMoveChara;      // 状態処理フラグ(1;移動中 0:非移動中)
        public int nMoveDirection;  // 人が歩く時の移動方向番号
        public int nMoveCounter;    // 人が移動しているフレーム数
        public int nTeasi;          // 足
        /// <summary>
        /// スクロール座標X
        /// </summary>
        public int nScrollX;
        /// <summary>
        /// スクロール座標Y
        /// </summary>
        public int nScrollY;
        // ライフ
        public int nLife;
        // 閲覧文(吐き出すメッセージ)
        public string strMessage;
        // キャラクター画像のパス
        public string strImage;
        // キャラクター画像のハンドル
        public int[] nGraphicHandle = new int[12];
    }
}
