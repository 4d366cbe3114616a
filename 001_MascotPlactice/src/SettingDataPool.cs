/*
 * Holds settings in memory as kind key, then item name, then value, and mirrors them to a
 * Shift_JIS text file with one tab-separated kind, item, value line per entry. ReadSettingData
 * merges the file into memory, while SetSettingData and DeleteSettingData change memory and then
 * rewrite the whole file, so after loading the file follows memory. Read and write failures are
 * not thrown: their messages go to WriteLog, which appends a timestamped line to a log file and
 * ignores its own errors.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MascotPlactice;

namespace MascotPlactice
{
    /// <summary>
    /// 
    /// 汎用設定データ
    /// 
    /// </summary>
    public class SettingDataPool
    {
        //データの区切り文字
        static readonly char SEPARATOR_CHAR = '\t';
        //データ保存先ファイル
        static readonly string SETTING_FILE_NAME = "mascot_data/setting.ini";
        /// <summary>
        /// Both paths are relative to the current directory and sit in mascot_data, which nothing
        /// here creates; without it every write fails and the logging of that failure fails
        /// silently too.
        /// </summary>
        static readonly string LOG_FILE_NAME = "mascot_data/logFile.log";

        //セットされたデータプール
        Dictionary<string, Dictionary<string, string>> settingDataDic = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingDataPool()
        {

        }

        /// <summary>
        /// 
        /// 設定データ書き込み
        /// 
        /// </summary>
        public void WriteSettingData()
        {
            // Lines come out in Dictionary enumeration order, which need not match insertion
            // order, so line order in the file carries no meaning.
            List<string> kindKeyList = settingDataDic.Keys.ToList<string>();
            Encoding enc = Encoding.GetEncoding("Shift_JIS");

            try {
                // Append false truncates the file, so each call rewrites every entry from memory;
                // an exception midway leaves only the lines already written.
                using (StreamWriter sw = new StreamWriter(SETTING_FILE_NAME, false, enc))
                {
                    foreach (string kindKey in kindKeyList)
                    {
                        List<string> itemNameList = settingDataDic[kindKey].Keys.ToList<string>();
                        foreach (string itemName in itemNameList)
                        {
                            string itemValue = settingDataDic[kindKey][itemName];
                            // The reader keeps every tab after the second in the value; a tab
                            // inside a key still shifts the fields of its line.
                            sw.WriteLine(kindKey + SEPARATOR_CHAR + itemName + SEPARATOR_CHAR + itemValue);
                        }
                    }
                }
            } catch (Exception e)
            {
                // The failure is logged and swallowed, so callers such as SetSettingData cannot
                // tell the file was not saved.
                WriteLog(e.Message);
            }
        }


        /// <summary>
        /// 
        /// 設定データ読み込み
        /// 
        /// </summary>
        public void ReadSettingData()
        {
            string stBuf = "";
            // 1-based number of the line being read, used only in the corruption message.
            int listCount = 0;

            try
            {
                //ファイルがなければ終了
                if (!File.Exists(SETTING_FILE_NAME))
                {
                    // With no file the dictionary is left untouched, so entries already set stay
                    // as they are.
                    return;
                }


                //ファイル読み込みストリーム
                using(StreamReader sr = new StreamReader(SETTING_FILE_NAME, Encoding.GetEncoding("Shift_JIS"))) {
                   
                    //読み込んだ行を取得
                    while((stBuf = sr.ReadLine()) != null)
                    {
                        listCount++;

                        //Tab区切りで判別し自分のデータかどうか判断
                        string[] itemDataArray = stBuf.Split(new char[] { SEPARATOR_CHAR }, 3);

                        // Only lines with 3 tab-separated fields are accepted (the third holds
                        // the rest of the line), and an empty line splits into 1 field.
                        if(itemDataArray.Length == 3)
                        {
                            //同じキーならデータを上書き、新規なら追加
                            if (settingDataDic.ContainsKey(itemDataArray[0]))
                            {
                                // Reading merges rather than replaces: a repeated kind and item
                                // overwrites what memory or an earlier line held, so the last line
                                // for a pair wins, and entries absent from the file are kept.
                                if (settingDataDic[itemDataArray[0]].ContainsKey(itemDataArray[1]))
                                {
                                    settingDataDic[itemDataArray[0]][itemDataArray[1]] = itemDataArray[2];
                                }
                                else
                                {
                                    settingDataDic[itemDataArray[0]].Add(itemDataArray[1], itemDataArray[2]);
                                }
                            }
                            else
                            {
                                Dictionary<string, string> itemDictionary = new Dictionary<string, string>();
                                itemDictionary.Add(itemDataArray[1], itemDataArray[2]);
                                settingDataDic.Add(itemDataArray[0], itemDictionary);
                            }
                        }
                        else
                        {
                            WriteLog("ERROR_CODE-0001:設定ファイルの" + listCount.ToString() + "行目が壊れている可能性があります。");
                            break;
                        }
                    }
                }
            }catch(Exception e)
            {
                WriteLog(e.Message);
            }
        }


        /// <summary>
        /// 
        /// ログの出力。
        /// 
        /// </summary>
        /// <param name="logText">ログに出力したい文字列</param>
        public void WriteLog(string logText)
        {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");

            // Every failure is swallowed, so WriteLog never throws and can be called from the
            // other methods' catch blocks.
            try
            {
                //セッティングファイルが存在しなければ作成する。
                if (!File.Exists(SETTING_FILE_NAME))
                {
                    // It is the settings file, not the log file, that is created empty here; the
                    // StreamWriter below creates the log file itself when absent, and a later
                    // ReadSettingData finds the empty file and loads nothing.
                    using (FileStream fs = File.Create(SETTING_FILE_NAME))
                    {
                        fs.Close();
                    }
                }

                //ログファイルに出力する
                using (StreamWriter sw = new StreamWriter(LOG_FILE_NAME, true, enc))
                {
                    // Each log line is the local time in the current culture's default format, a
                    // tab, then the text; append true keeps earlier lines.
                    sw.WriteLine(DateTime.Now.ToString() + SEPARATOR_CHAR + logText);
                }

            }catch(Exception)
            {
                
            }
        }


        /// <summary>
        /// 
        /// 設定データ追加
        /// 
        /// </summary>
        /// <param name="kindKey">区分キー</param>
        /// <param name="itemName">項目名</param>
        /// <param name="itemValue">項目値</param>
        public void SetSettingData(string kindKey,string itemName,string itemValue)
        {

            //設定データが存在する場合
            if (settingDataDic.ContainsKey(kindKey))
            {

                //設定データ項目が存在する場合は値を上書きする
                if (settingDataDic[kindKey].ContainsKey(itemName))
                {
                    settingDataDic[kindKey][itemName] = itemValue;
                }
                else
                {
                    settingDataDic[kindKey].Add(itemName, itemValue);
                }

            }
            else
            {
                // A kind's inner dictionary is created with its first item, so this path never
                // leaves a kind with zero items.
                Dictionary<string, string> itemDictionary = new Dictionary<string, string>();

                itemDictionary.Add(itemName, itemValue);

                settingDataDic.Add(kindKey, itemDictionary);
            }
            
            // Every call rewrites the whole file, so setting n items costs n full rewrites; a null
            // kind or item name throws from the dictionary before this point.
            WriteSettingData();
        }

        /// <summary>
        /// 
        /// 設定データ削除
        /// 
        /// </summary>
        /// <param name="kindKey">区分キー</param>
        /// <param name="itemName">項目名</param>
        public void DeleteSettingData(string kindKey, string itemName)
        {

            //設定データ区分が存在し、その中に項目名があれば削除する
            if (settingDataDic.ContainsKey(kindKey))
            {
                if (settingDataDic[kindKey].ContainsKey(itemName))
                {
                    settingDataDic[kindKey].Remove(itemName);

                    // Removing the last item also removes its kind, so ExistsSettingData(kind)
                    // turns false and GetSettingData(kind) returns null rather than an empty
                    // dictionary.
                    if (settingDataDic[kindKey].Count == 0)
                    {
                        settingDataDic.Remove(kindKey);
                    }
                }

            }

            // The file is rewritten even when nothing matched.
            WriteSettingData();
        }

        /// <summary>
        /// 
        /// 設定データ存在確認(区分と項目)
        /// 
        /// </summary>
        /// <param name="kindKey">区分キー</param>
        /// <param name="itemName">項目名</param>
        public bool ExistsSettingData(string kindKey, string itemName)
        {

            //設定データが存在する場合はtrueを返す
            if (settingDataDic.ContainsKey(kindKey) && settingDataDic[kindKey].ContainsKey(itemName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// 設定データ存在確認(区分のみ)
        /// 
        /// </summary>
        /// <param name="kindKey">区分キー</param>
        public bool ExistsSettingData(string kindKey)
        {

            //設定データが存在する場合はtrueを返す
            if (settingDataDic.ContainsKey(kindKey))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// 設定データ取得
        /// 
        /// </summary>
        /// <param name="kindKey">区分キー</param>
        public Dictionary<string, string> GetSettingData(string kindKey)
        {
            if (settingDataDic.ContainsKey(kindKey))
            {
                // This is the live inner dictionary, not a copy: edits through it change memory at
                // once but reach the file only at the next SetSettingData or DeleteSettingData.
                return settingDataDic[kindKey];
            }

            // Null stands for an unknown kind, so callers must check for it.
            return null;
        }
        
        /// <summary>
        /// 
        /// 設定データ一覧取得
        /// 
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetSettingData()
        {
            // Also the live store; changes made through it skip the file write in the same way.
            return settingDataDic;
        }

    }
}
