/*
 * Holds one level's data parsed from JSON, where each field may appear under a long key or a short
 * one such as "q" or "ws". FromJson sets the layout and clue type from the mode string, the n by n
 * letter queue, the words with punctuation removed plus each kept letter's index in the original
 * word, and the trace string. ToJson writes back only queue and words. MapSize stores the column
 * and row counts from map_size, LevelTracker counts play statistics, and LevelRecord turns hint
 * and reveal progress into an underscore-joined string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;


[Serializable]
public class LevelInfo {

    // [ipad] game_mode             : string         -> [php] gm
    // [ipad] queue                 : "HPLKNTAAAOG~~-RDMN"  -> [php] q
    // [ipad] trace                 : [...]          -> [php] t
    // [ipad] words                 : ["A","B!"...]  -> [php] ws
    // [php] map_size               : string ex"5|5"
    // [php] words_seq              : string

    // game_mode
    public int id;
    public CharArrayType arrayType;
    public ClueType clueType;

    // "words" -- 這是玩家概念上的單字 (punctuation要去除)
    public string[] wordsOrig;
    public string[] words;
    public int[][] charIndicesInOrig; // 表示 words 的字母對應到 wordsOrig 的字母 index 為何

    // "queue" -- 是隨機組合的字母列
    public string queue = string.Empty;
    public int mapSize; // 這是 queue 是一個 n x n 陣列，我們只記錄 n 而已

    // (<== grid==cell==char)
    public MapSize namedMapSize;

    // "trace" -- 答案
    public string trace;    //6|1&5|0&4|0&3|1&6|2&7|3&8|4&8|5&8|3&9|2&8|1&9|0#7|5&8|6&8|7&9|7&9|6&8|8#   (這串信息包含答案與提示答案的軌跡。井號分開兩種。這串應該沒字母dup)

    public LevelInfo()
    {

    }

    public LevelInfo( SimpleJSON.JSONNode leveljsn, int level = 0 ) 
    {
        // Parsing runs first and id is set afterwards, so id is set even when parsing returned
        // false.
        FromJson( leveljsn );
        id = level;
    }

    public LevelInfo( string leveljsn, int id = 0 )
    {
        FromJson( leveljsn );
        this.id = id;
    }

    public bool FromJson( string leveljsn )
    {
        return FromJson(SimpleJSON.JSONNode.Parse(leveljsn));
    }

    public bool FromJson( SimpleJSON.JSONNode leveljsn )
    {
        // ==== game_mode : string

        SimpleJSON.JSONNode nameGM = (leveljsn["game_mode"] != null) ? leveljsn["game_mode"] : leveljsn["gm"];
        if (nameGM != null) {
            // The mode string's second character picks the layout and its third the clue type, so
            // it needs at least three characters.
            string gm = nameGM.Value.ToLower();
            if (gm[1].ToString() == "h") {
                arrayType = CharArrayType.Honeycomb; // "square" or "honeycomb"
            }
            else {
                arrayType = CharArrayType.Square;    // "square" or "honeycomb"
            }
            if (gm[2].ToString() == "t") {
                clueType = ClueType.Theme ;      // "theme" or "saying"
            }
            else if (gm[2].ToString() == "s") {
                clueType = ClueType.Saying;      // "theme" or "saying"
            }
            else {
                clueType = ClueType.None;      // "theme" or "saying"
            }
        }

        // Whatever the mode string chose, arrayType is Honeycomb from here on.
        arrayType = CharArrayType.Honeycomb;
        // ==== queue

        SimpleJSON.JSONNode queueNode = (leveljsn["queue"] != null) ? leveljsn["queue"] : leveljsn["q"];
        if (queueNode == null) {
            return false;
        }

        queue = queueNode.Value.Trim(new char[]{ '\"' });
        // A 25-letter queue gives 5; a 24-letter queue gives 4, fails the square check, leaves
        // mapSize at 0 and returns false.
        mapSize = (int)Mathf.Sqrt(queue.Length);    // 假設都是 nxn 矩陣
        if (mapSize*mapSize != queue.Length) {
            mapSize = 0;
            return false;
        }

        //column, row

        SimpleJSON.JSONNode nameMapSize = (leveljsn["map_size"] != null) ? leveljsn["map_size"] : leveljsn["ms"];

        int dim0 = 0, dim1 = 0;
        if (nameMapSize != null) {
            // Expects "column|row"; with fewer than two parts, or a part that is not a number, the
            // dimension stays 0.
            string[] dim = nameMapSize.Value.Split( new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries );
            if (dim.Length > 1) {
                int.TryParse(dim[0], out dim0);
                int.TryParse(dim[1], out dim1);
            }
        }
        else {  // 沒有名稱  -> 假設都是 nxn 矩陣
            dim0 = mapSize;
            dim1 = mapSize;
        }
        namedMapSize = new MapSize(dim0, dim1);
        // ==== words with punctuation

        SimpleJSON.JSONNode names = (leveljsn["words_seq"] != null) ? leveljsn["words_seq"] : leveljsn["s"];
        if (names != null) {
            // Words are split on spaces and stripped character by character: "Hi! don't" gives
            // words "Hi" and "dont" with indices [0,1] and [0,1,2,4].
            wordsOrig = names.Value.Split( new char[]{ SPACE_CHAR }, StringSplitOptions.RemoveEmptyEntries );
            int sz = wordsOrig.Length;
            if (sz < 1) {
                return false;
            }

            //==== remove punctuation
            words = new string[sz];
            charIndicesInOrig = new int[sz][];
            for (int i=0; i<sz; ++i) {
                words[i] = string.Empty;
                string wordOrig = wordsOrig[i];
                List<int> charIndexInOrig = new List<int>();
                for ( int j=0; j<wordOrig.Length; ++j ) {
                    string ch = wordOrig[j].ToString();
                    if ( !PUNCTUATION_SET.Contains(ch) ) {
                        words[i] += ch;
                        charIndexInOrig.Add(j);
                    }
                }
                if (words[i].Length > WORD_MAXI_LEN) { // 沒意義長度
                    return false;
                }
                charIndicesInOrig[i] = charIndexInOrig.ToArray();
            }
        }
        else {
            SimpleJSON.JSONNode wordsNode = (leveljsn["words"] != null) ? leveljsn["words"] : leveljsn["ws"];
            if (wordsNode != null) {
                int sz = wordsNode.Count;
                if (sz < 1) {
                    return false;
                }
                //==== no punctuation
                words = new string[sz];
                wordsOrig = new string[sz];
                charIndicesInOrig = new int[sz][];
                // Array entries are used as given, so each letter maps to its own index.
                for ( int i=0; i<sz; ++i ) {
                    wordsOrig[i] = wordsNode[i].Value;
                    words[i] = wordsOrig[i];
                    charIndicesInOrig[i] = new int[wordsOrig[i].Length];
                    for ( int j=0; j<wordsOrig[i].Length; ++j ) {
                        charIndicesInOrig[i][j] = j;
                    }
                    if (words[i].Length > WORD_MAXI_LEN) { // 沒意義長度
                        return false;
                    }
                }
            }
            else {
                return false;
            }
        }

        // ==== trace
        SimpleJSON.JSONNode traceNode = (leveljsn["trace"] != null) ? leveljsn["trace"] : leveljsn["t"];
        if (traceNode != null) {
            // Strips one leading '[' and one trailing ']', then every trailing '#', so
            // "[1|2#3|4##]" becomes "1|2#3|4". Without a trace key, the previous trace value is
            // kept.
            string traceStr = traceNode.Value;

            // 去除開頭結尾的中括號
            if (traceStr.StartsWith("[")) {
                traceStr = traceStr.Substring(1);
            }
            if (traceStr.EndsWith("]")) {
                traceStr = traceStr.Substring(0, traceStr.Length - 1);
            }
            while (traceStr.EndsWith("#")) {
                traceStr = traceStr.Substring(0, traceStr.Length - 1);
            }

            trace = traceStr;
        }

        return true;
    }

    public SimpleJSON.JSONNode ToJson()
    {
        // 資料預設
        SimpleJSON.JSONNode leveljsn = SimpleJSON.JSONNode.Parse("{}");
        // Writes the stripped words rather than wordsOrig, under the long keys FromJson reads;
        // punctuation and trace are not carried over.
        leveljsn["queue"] = queue;
        for ( int i = 0; i < words.Length; ++i ) {
            leveljsn["words"][i] = words[i];
        }

        return leveljsn;
    }

    public override string ToString()
    {
        return ToJson().ToString();
    }

    
    /// <summary>
    /// Longest word, after punctuation is removed, that FromJson accepts.
    /// </summary>
    private const int WORD_MAXI_LEN = 10;

    public static char NULL_CHAR = '-';
    public static char HOLD_CHAR = '#';
    public static char SPACE_CHAR = ' ';
    /// <summary>
    /// Each character of a words_seq entry is tested against this set on its own, so a word keeps
    /// everything except these characters.
    /// </summary>
    public static string PUNCTUATION_SET = ".,!?;:/-'\"";
}



[Serializable]
public class MapSize {
    public int column;
    public int row;

	public MapSize( int column=0, int row=0 ) {
		this.column = column;
		this.row = row;
	}

	public int product {
		get {
			// Total cell count, for example 5 by 4 gives 20.
			return column * row;
		}
	}

	public int min {
		get {
			return Mathf.Min( column, row );
		}
	}

	public int max {
		get {
			return Mathf.Max( column, row );
		}
	}

	public override bool Equals(object obj) {
		if ( obj == null ) {
			return false;
		}
		// Sizes are equal only when both objects have exactly the same runtime type and matching
		// column and row.
		if (GetType() != obj.GetType()) {
			return false;
		}

		MapSize other = (MapSize)obj;

		return ((row == other.row) && (column == other.column));
	}
}

public class LevelTracker
{
    public int trySwipeCount = 0;
    public float playTime = 0;   // time in second
    public int clearedChar = 0;

    public LevelTracker()
    {
    }
    
    public override string ToString()
    {
        return string.Format("trySwipeCount={0}, playTime={1}s, clearCahr={2}", trySwipeCount, playTime, clearedChar);
    }
}

public class LevelRecord
{
    public string valueString = null;

    public int[] hinted;
    public bool[] revealed;
    public bool isHintSolved = false;
    public bool isSolved = false;

    public LevelRecord()
    {
    }
    
    public int GetHintedCount {
        get {
            // Sum of every entry in hinted, which must be assigned before this is read.
            int sum = 0;
            for (int i=0; i<hinted.Length; ++i) {
                sum += hinted[i];
            }
            return sum;
        }
    }

    public override string ToString()
    {
        // Output is "q", then each hinted count, each revealed flag as 1 or 0, then isHintSolved
        // and isSolved, all joined by '_'. For example, hinted [2,0], revealed [true,false],
        // isHintSolved false and isSolved true give "q_2_0_1_0_0_1".
        string recordString = "q";
        for (int i=0; i<hinted.Length; ++i)
            recordString += "_" + (hinted[i]).ToString();
        for (int i=0; i<revealed.Length; ++i)
            recordString += "_" + ( (revealed[i])?("1"):("0") );
        recordString += "_" + ( (isHintSolved)?("1"):("0") );
        recordString += "_" + ( (isSolved)?("1"):("0") );

        return recordString;
    }
}
