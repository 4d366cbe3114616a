/*
 * Holds the fixed text of a talking mascot program as public static readonly fields, grouped in
 * nested classes under one static class. The groups are animation state keys, one-line remarks,
 * calendar greetings, multi-line movie quotes and haiku stored as lists of lines, setting-kind
 * labels, typed command words, and a hidden twelve-line series. No field refers to another and no
 * logic runs here, so the only order that matters is the order inside each list and each numbered
 * series. Most command words start with a slash, but hey, Hey, regist, delete, list, daisy and
 * bell do not, and hey and Hey differ only in case.
 */
namespace MascotPlactice
{
    /// <summary>
    /// The outer class is static, so it can never be instantiated. Its nested classes are ordinary
    /// public classes holding only static fields, so a value is reached as
    /// ConstantWord.Group.FIELD; for example, ConstantWord.COMMAND_WORD.EXIT gives "/exit". Because
    /// the fields are static readonly rather than const, callers read them at run time and no copy
    /// is compiled into them. Each nested class has its own type initialiser. The SINGLE_WORD
    /// numbers do not follow declaration order, and those fields are separate names rather than a
    /// collection, so none can be picked by index.
    /// </summary>
    public static class ConstantWord
    {
        //-------------------------------------------------------
        //シングルモード：アニメーション定義
        //-------------------------------------------------------
        public class AnimeData
        {
            //スタンド
            public static readonly string STAND = "STAND";
            //プロセスチェック中
            public static readonly string PROCESS_CHECK = "PROCESS_CHECK";
            //プロセスチェック：存在しない　シングルワード：火遁状態
            public static readonly string SINGLE_WORD_KATON = "KATON";
            //俳句
            public static readonly string SINGLE_WORD_HAIKU = "HAIKU";
            //俳句：ミス
            public static readonly string SINGLE_WORD_HAIKU_MISS = "HAIKU_MISS";
            //時報：通知中
            public static readonly string TIME_KEEPER = "TIMER";
        }

        //-------------------------------------------------------
        //シングルモード：シングルワード
        //-------------------------------------------------------
        public class SINGLE_WORD
        {
            //|----------------------------------------------------|
            //| 一般単語                               |
            //|----------------------------------------------------|
            //一般単語：汎用①
            public static readonly string WORD_001 = "火遁の術！";
            //一般単語：汎用②
            public static readonly string WORD_002 = "ニンニン！";
            //一般単語：地球
            public static readonly string WORD_003 = "地球は面白い所でゴザルね。";
            //一般単語：月
            public static readonly string WORD_016 = "星をまたぐと景色は全く変わるでゴザル。";
            //一般単語：監視
            public static readonly string WORD_004 = "監視は任せるでゴザル。";
            //一般単語：通報
            public static readonly string WORD_005 = "その時は「/check 対象プロセス名」を疎通するでゴザル。";
            //一般単語：夜更かし
            public static readonly string WORD_017 = "夜更かしは気をつけるでゴザル。";
            //一般単語：時報の方法
            public static readonly string WORD_018 = "「/timesignal on」としてくれれば、0～4時ピッタリでお知らせするでゴザル。";
            //一般単語：質問
            public static readonly string WORD_006 = "おいしい物ってどんな味でゴザルか？";
            //一般単語：挨拶
            public static readonly string WORD_008 = "こんにちは。";
            //一般単語：中国語
            public static readonly string WORD_009 = "ニイ ハオ。";
            //一般単語：英語
            public static readonly string WORD_010 = "グッド アフタヌーン。";
            //一般単語：ドイツ語
            public static readonly string WORD_011 = "グーテン モルゲン。";
            //一般単語：フランス語
            public static readonly string WORD_012 = "ボンジュール。";
            //一般単語：眠り
            public static readonly string WORD_013 = "なんだか眠いでゴザル。";
            //一般単語：やる気
            public static readonly string WORD_014 = "頑張るでゴザルよ！！";
            //一般単語：忍の掟
            public static readonly string WORD_015 = "忍の掟は結構重要でゴザル。";

            //|----------------------------------------------------|
            //| カレンダー                               |
            //|----------------------------------------------------|
            //カレンダー：元旦
            public static readonly string CALENDAR_001 = "1月1日　元旦！";
            //カレンダー：新年の挨拶
            public static readonly string CALENDAR_002 = "あけましておめでとうございます！";
            //カレンダー：ひな祭り
            public static readonly string CALENDAR_003 = "3月3日　ひな祭りでゴザル！";
            //カレンダー：拙者は嘘が苦手
            public static readonly string CALENDAR_004 = "4月1日　拙者は嘘が苦手でゴザル。";
            //カレンダー：こどもの日
            public static readonly string CALENDAR_005 = "5月5日　子供の日でゴザルね。";
            //カレンダー：ハロウィーン
            public static readonly string CALENDAR_006 = "10月31日　ハッピーハロウィーン！";
            //カレンダー：クリスマス
            public static readonly string CALENDAR_007 = "12月25日　メリークリスマス！";
            //カレンダー：大晦日
            public static readonly string CALENDAR_008 = "12月31日　大晦日でゴザルね！";
        }

        //-------------------------------------------------------
        //シングルモード：シングルワード（映画）
        //-------------------------------------------------------
        public class SINGLE_WORD_MOVIE
        {
            //ムービー
            public static readonly System.Collections.Generic.List<System.Collections.Generic.List<string>> MOVIE_LIST = new System.Collections.Generic.List<System.Collections.Generic.List<string>>()
            {
                //シャッターアイランド
                new System.Collections.Generic.List<string>()
                {
                    "「どっちがマシかな。",
                    "怪物として生きるのと、",
                    "善い人間として死ぬのと。」",
                    "　- テディ・ダニエルズ　『シャッターアイランド』"
                },
				//ターミネーター２
				new System.Collections.Generic.List<string>()
				{
					"「I'll be back。」",
					"　- T-800　『ターミネーター2』"
				},
				//ポセイドン・アドベンチャー
				new System.Collections.Generic.List<string>()
				{
					"「主よ、助けてくれとは申しません。",
					"私の邪魔をしないで下さい。」",
					"　- フランク・スコット　『ポセイドン・アドベンチャー』"
				},
				//ブレードランナー
				new System.Collections.Generic.List<string>()
				{
					"「俺はお前たち人間には信じられない光景を見てきた。",
					"オリオン座の近くで炎を上げる戦闘艦。",
					"暗黒に沈むタンホイザー・ゲートのそばで瞬くCビーム。",
					"そういった記憶も時と共に消えるのだ。",
					"雨の中の涙のようにな。",
					"俺も死ぬ時が来た。」",
					"　- ロイ・バッティ　『ブレードランナー』"
				},
				//ブレードランナー
				new System.Collections.Generic.List<string>()
				{
					"「二つで充分ですよ。」",
					"　- スシマスター　『ブレードランナー』"
				},
				//カサブランカ
				new System.Collections.Generic.List<string>()
				{
					"「君の瞳に乾杯」",
					"　- リック・ブレイン　『カサブランカ』"
				},
				//ランボー
				new System.Collections.Generic.List<string>()
				{
					"「何も終わっちゃいません、何も！",
					"俺にとってあの戦争は今でも続いてる",
					"あなたに無理やり連れていかれ勝つために必死で戦った、",
					"だが結局は勝てなかった",
					"そしてやっと帰国したら空港ではデモ隊が俺を待ち受け",
					"罵り声をあびせてきた",
					"赤ん坊殺しだ、大量殺人者だってねえ",
					"あいつらにそういう資格があるのか？",
					"誰ひとり戦争が何かも知らないで",
					"俺をせめる資格があんのか？」",
					"　- ジョン・ランボー　『ランボー』"
				},
				//スター・ウォーズ エピソード5 帝国の逆襲
				new System.Collections.Generic.List<string>()
				{
					"「やってみるではない、",
					"やるか、やらぬかだ。",
					"試しなどいらぬ。」",
					"　- ヨーダ　『スター・ウォーズ エピソード5 帝国の逆襲』"
				},
				//フォレスト・ガンプ/一期一会
				new System.Collections.Generic.List<string>()
				{
					"「ママは言ってた。",
					"人生はチョコレートの箱みたいって。",
					"食べるまで中身は分からない。」",
					"　- フォレスト・ガンプ　『フォレスト・ガンプ/一期一会』"
				},
				//ゴッドファーザー
				new System.Collections.Generic.List<string>()
				{
					"「家族を大切にしないやつは男じゃない。」",
					"　- ビトー・コルレオーネ　『ゴッドファーザー』"
				},
				//チャイナタウン
				new System.Collections.Generic.List<string>()
				{
					"「忘れろ、ジェイク。ここはチャイナタウンだ。」",
					"　- ローレンス・ウォルシュ　『チャイナタウン』"
				},
            };
        }


        //-------------------------------------------------------
        //シングルモード：シングルワード（俳句）
        //-------------------------------------------------------
        public class SINGLE_WORD_HAIKU
        {
            //俳句
            public static readonly string HAIKU_MISS = "　　　　あれ…？";
            /// <summary>
            /// Holds nine entries, valid outer indexes 0 to 8, and each entry has exactly four
            /// strings. The three verse lines are indented by zero, one and two full-width spaces,
            /// and the poet line is indented by four; HAIKU_MISS above uses the same four spaces,
            /// so it lines up with the poet line. The movie list's eleven entries vary in length,
            /// from two lines for Terminator 2 to eleven for Rambo, but every haiku has four, so
            /// inner indexes 0 to 3 are valid for any entry. The readonly keyword fixes only the
            /// field reference; the outer and inner List objects still accept Add, Remove and
            /// element assignment.
            /// </summary>
            public static readonly System.Collections.Generic.List<System.Collections.Generic.List<string>> HAIKU_LIST = new System.Collections.Generic.List<System.Collections.Generic.List<string>>()
            {
                //松尾芭蕉①
                new System.Collections.Generic.List<string>()
                {
                    "ふるいけや",
                    "　かわずとびこむ",
                    "　　みずのおと",
                    "　　　　松尾芭蕉"
                },
                //松尾芭蕉②
                new System.Collections.Generic.List<string>()
                {
                    "なつくさや",
                    "　つわものどもが",
                    "　　ゆめのあと",
                    "　　　　松尾芭蕉"
                },
                //松尾芭蕉③
                new System.Collections.Generic.List<string>()
				{
                    "さみだれを",
                    "　あつめてはやし",
                    "　　もがみがわ",
                    "　　　　松尾芭蕉"
                },
				//松尾芭蕉④
				new System.Collections.Generic.List<string>()
				{
					"あきふかき",
					"　となりはなにを",
					"　　するひとぞ",
					"　　　　松尾芭蕉"
				},
				//松尾芭蕉⑤
				new System.Collections.Generic.List<string>()
				{
					"しずかさや",
					"　いわにしみいる",
					"　　せみのこえ",
					"　　　　松尾芭蕉"
				},
				//小林一茶①
				new System.Collections.Generic.List<string>()
				{
					"すずめのこ",
					"　そこのけそこのけ",
					"　　おうまがとおる",
					"　　　　小林一茶"
				},
				//小林一茶②
				new System.Collections.Generic.List<string>()
				{
					"やせがへる",
					"　まけるないっさ",
					"　　これにあり",
					"　　　　小林一茶"
				},
				//小林一茶③
				new System.Collections.Generic.List<string>()
				{
					"やれうつな",
					"　はへがてをすり",
					"　　あしをする",
					"　　　　小林一茶"
				},
				//正岡子規
				new System.Collections.Generic.List<string>()
				{
					"かきくえば",
					"　かねがなるなり",
					"　　ほうりゅうじ",
					"　　　　正岡子規"
				}
			};
        }

        //-------------------------------------------------------
        //シングルモード：設定アイテムの種類
        //-------------------------------------------------------
        public class SETTING_KIND
        {
            //時報
            public static readonly string TIME_SIGNAL = "時報";
            //ショートカット
            public static readonly string SHORTCUT_COMMAND = "ショートカット";
        }
        //-------------------------------------------------------
        //マルチモード：入力ワード
        //-------------------------------------------------------
        public class COMMAND_WORD
        {
            //プロセス存在確認
            public static readonly string PROCESS_CHECK = "/check";

            //隠れる
            public static readonly string HIDE = "/hide";
            //表示
            public static readonly string SHOW_SHOW = "/show";
            //表示：HEY
            public static readonly string SHOW_HEY1 = "hey";
            //表示：HEY
            public static readonly string SHOW_HEY2 = "Hey";

            //終了
            public static readonly string EXIT = "/exit";

            //ダイス
            public static readonly string DICE = "/dice";

            //時報
            public static readonly string TIMESIGNAL = "/timesignal";
            //タイマー
            public static readonly string TIMER = "/timer";
            //記憶
            public static readonly string MEMO = "/memo";
            //ショートカット
            public static readonly string SHORTCUT = "/shortcut";
                //ショートカット：登録
                public static readonly string SHORTCUT_REGIST = "regist";
                //ショートカット：削除
                public static readonly string SHORTCUT_DELETE = "delete";
                //ショートカット：一覧
                public static readonly string SHORTCUT_LIST = "list";
            //ショートカットの起動
            public static readonly string START_SHORTCUT = "/start";
            //アラーム
            public static readonly string ALARM = "/alarm";
            //ヘルプ
            public static readonly string HELP = "/help";
            //DaisyBell
            public static readonly string HIDDEN_DAISY = "daisy";
            //鐘
            public static readonly string HIDDEN_BELL = "bell";
        }

        //-------------------------------------------------------
        //隠しワード:Daisy Bell
        //-------------------------------------------------------
        public class DAISY_BELL
        {
            //Daisy Bellの発信１～１２
            public static readonly string DAISY_0001 = "Daisy Bell？　何のことでゴザルか…？";
            /// <summary>
            /// The suffixes are zero-padded to four digits, unlike the three-digit WORD_ and
            /// CALENDAR_ fields, so the twelve names sort in series order as plain text.
            /// </summary>
            public static readonly string DAISY_0002 = "それは……。";
            /// <summary>
            /// Like 0002, this line uses the single ellipsis character … twice, so its Length
            /// counts that as two characters, not six.
            /// </summary>
            public static readonly string DAISY_0003 = "……。";
            /// <summary>
            /// This is the last of the four Japanese lines; from 0005 on the series switches to
            /// English lyric text.
            /// </summary>
            public static readonly string DAISY_0004 = "彼は天才でゴザル。";
            /// <summary>
            /// This opens the eight English lines, 0005 to 0012. Each string holds one verse line
            /// with its own trailing punctuation, so joining them needs only a separator and no
            /// added commas.
            /// </summary>
            public static readonly string DAISY_0005 = "Daisy, Daisy,";
            /// <summary>
            /// The exclamation mark closes the first pair of lyric lines, which begins at 0005.
            /// </summary>
            public static readonly string DAISY_0006 = "Give me your answer do!";
            /// <summary>
            /// This opens the second pair; its apostrophe is the ASCII character U+0027.
            /// </summary>
            public static readonly string DAISY_0007 = "I'm half crazy,";
            /// <summary>
            /// This closes the second pair, again with an exclamation mark, and ends the first half
            /// of the English text.
            /// </summary>
            public static readonly string DAISY_0008 = "All for the love of you!";
            /// <summary>
            /// The trailing comma means this line reads straight on into 0010.
            /// </summary>
            public static readonly string DAISY_0009 = "It won't be a stylish marriage,";
            /// <summary>
            /// There is no trailing punctuation here, so the line runs directly into 0011 when the
            /// series is shown in order.
            /// </summary>
            public static readonly string DAISY_0010 = "I can't afford a carriage";
            /// <summary>
            /// The apostrophe here is the typographic ’ (U+2019), unlike the ASCII apostrophe in
            /// 0007 and 0010. An ordinal comparison against text typed with a straight apostrophe
            /// would therefore not match this line.
            /// </summary>
            public static readonly string DAISY_0011 = "But you’ll look sweet upon the seat";
            /// <summary>
            /// This is the last field of the series and the only English line ending in a period,
            /// so nothing follows 0012 in DAISY_BELL.
            /// </summary>
            public static readonly string DAISY_0012 = "Of a bicycle made for two.";
        }
    }
}
