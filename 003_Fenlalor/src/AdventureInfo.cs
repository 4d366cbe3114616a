namespace Fenlalor
{
    /// <summary>
    /// One row of the scenario file. Map fields are filled only by nine-column rows, move fields
    /// only by eight-column rows; otherwise they stay 0.
    /// </summary>
    public class AdventureInfo //シナリオ情報クラス
    {
        public int nSceneNo; //シーン番号
        public int nSelectNo; //選択肢分岐番号
        public string strSelectMode; //選択情報（ＧＡＭＥ＿　ＭＯＤＥ等）
        public string strValue; //（がイベント番号なら番号）
        public int nMapNO; //マップ番号
        public int nSX; //開始Ｘマス位置(マップチップ個数・マス単位）
        public int nSY; //開始Ｙマス位置
        public int nEX; //終了Ｘマス位置
        public int nEY; //終了Ｙマス位置
        public int nCharaNO; //キャラクター配列添え字
        public int nX; //Ｘピクセル位置
        public int nY; //Ｙピクセル位置
    }
}
