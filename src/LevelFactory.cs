/*
 * Builds word-search boards and solves them on a square grid of chars in which '-' marks an empty
 * cell. GenerateMap resets the static state and repeatedly clears MapForGen, then places each word
 * along a chain of adjacent cells, pushing letters already in a line toward higher first indices,
 * until all words fit. The board and the reversed word list go out as JSON. The solvers copy a
 * board, trace a word through neighbouring cells, clear it with RemoveWord so the remaining
 * letters slide back toward index 0, and recurse on the smaller board. Most state is static, so
 * generation and CheckBadAnswerEntrance read and overwrite the same fields.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class LevelFactory : MonoBehaviour {

	/// <summary>
	/// Default word set; GenerateMap replaces it, and MapInfoToJson and CheckBadAnswerEntrance read
	/// whichever set was stored last.
	/// </summary>
	static string[] words = new string[] { "Hi", "Studio", "Games" };
	/// <summary>
	/// Working copy of words built by CheckBadAnswerEntrance; CheckStage compares list sizes
	/// against it to tell whether any word has already been cleared.
	/// </summary>
	static List<string> wordList = new List<string>();
	static int mapSize = 4;
	/// <summary>
	/// One shared generator for every random choice of root, neighbour and letter direction.
	/// </summary>
	static System.Random random = new System.Random();

	/// <summary>
	/// Cells chosen so far for the word being placed, in path order; FillWordRecursion scans it to
	/// rebuild highestPosInLines when it backtracks.
	/// </summary>
	static List<CharVector2> curWordPos = new List<CharVector2>();

	/// <summary>
	/// MapForGen is built by the generator; MapForCheck is the scratch board that the bad-answer
	/// check changes and restores from per-stage snapshots.
	/// </summary>
	static char[,] MapForGen;
	static char[,] MapForCheck;
	static char nullChar = '-';

	/// <summary>
	/// fillCountInLines[k] counts the filled cells in the line with second index k, including cells
	/// reserved for the word being placed; highestPosInLines[k] holds the largest first index the
	/// current word uses in that line, or -1.
	/// </summary>
	static int[] fillCountInLines;
	static int[] highestPosInLines;

	/// <summary>
	/// First cell of the placed word; its Child links lead through the rest of the path.
	/// </summary>
	static CharVector2 curWordStartPos;

	//複製版
	public static SimpleJSON.JSONNode GenerateMap(int mapSize, string[] words) {
		// Resets the counter that CheckStage prints as a stage label.
		CheckStageID = 0;

		LevelFactory.mapSize = mapSize;
		LevelFactory.words = words;

		// Each attempt starts from an empty board; if any word cannot be placed, the whole board
		// is discarded and all words are tried again in the same order.
		while (true) {
			InitiateMap();

			bool done = true;
			for (int i = 0; i < LevelFactory.words.Length; i++) {
				if (!FillNewWord(LevelFactory.words[i])) {
					done = false;
					break;
				}
			}

			if (!done) continue;

			break;
		}

		return MapInfoToJson();
	}

	public static void InitiateMap() {

		// Allocates a fresh board and fresh line counters at the current mapSize;
		// highestPosInLines is reset per word in FillNewWord instead.
		MapForGen = new char[mapSize, mapSize];

		fillCountInLines = new int[mapSize];

		//初始化
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				MapForGen[i, j] = nullChar;
			}
		}
	}

	public static bool FillNewWord(string word) {

		// Tries random roots until FillWordRecursion finds a path of word.Length cells, undoing
		// each failed root's bookkeeping, and returns false when no root works. On success the
		// letters are written along the Child chain from curWordStartPos.
		curWordStartPos = null;

		List<CharVector2> rootList = GetRootList();
		highestPosInLines = new int[mapSize];

		for (int i = 0; i < mapSize; i++) {
			highestPosInLines[i] = -1;
		}

		int wordLenth = word.Length;

		while (rootList.Count != 0) {
			// The root's reservation counts toward fillCountInLines before the search, so later
			// cells of the word in the same line must sit above it.
			CharVector2 root = rootList[GetRandomInt(rootList.Count)];

			curWordPos.Add(root);
			highestPosInLines[root.y] = root.x;
			fillCountInLines[root.y]++;

			curWordStartPos = root;

			if (FillWordRecursion(0, root, wordLenth)) break;

			curWordPos.Remove(root);

			//玩不同單字後必須初始化
			curWordStartPos = null;
			highestPosInLines[root.y] = -1;
			fillCountInLines[root.y]--;

			rootList.Remove(root);
		}

		// rootList only empties when every root failed, because a success breaks out while its
		// root is still in the list.
		if (rootList.Count == 0) {
			return false;
		}

		// When true the word is laid from its last letter, so "Hi" puts 'i' on the root and 'H' on
		// its child.
		bool loadLeftToRight = (GetRandomInt(2) == 0);

		for (int i = 0; i < wordLenth; i++) {
			// Inserting into an occupied cell shifts that line's letters one step toward higher
			// first indices, starting from the top so nothing is overwritten. For example, a line
			// A,B,-,- with the word entering at index 0 has a count of 3, and becomes ?,A,B,-.
			if (MapForGen[curWordStartPos.x, curWordStartPos.y] != nullChar) {

				for (int j = fillCountInLines[curWordStartPos.y]; j > curWordStartPos.x; j--) {
					if (MapForGen[j - 1, curWordStartPos.y] != nullChar) {

						MapForGen[j, curWordStartPos.y] = MapForGen[j - 1, curWordStartPos.y];

					}
				}
			}

			if (loadLeftToRight) {
				MapForGen[curWordStartPos.x, curWordStartPos.y] = word[wordLenth - 1 - i];
			}
			else {
				MapForGen[curWordStartPos.x, curWordStartPos.y] = word[i];
			}


			curWordStartPos = curWordStartPos.Child;
		}

		// Clears the path so the next word starts with no reserved cells.
		curWordPos.Clear();

		return true;
	}
	//成功->true 失敗->false
	static bool FillWordRecursion(int ParentCharIndex, CharVector2 ParentPos, int wordLength) {

		//找到單字終點
		if (ParentCharIndex == wordLength - 1) {
			return true;
		}

		// Collects candidate next cells among the up to eight neighbours. A cell qualifies only if
		// its line is neither full nor excluded by WillCutMap, it sits no higher than one past the
		// line's filled count, and it lies above every cell this word already uses in that line;
		// that last check also rules out the parent itself.
		List<CharVector2> ExtendList = new List<CharVector2>();

		for (int x = -1; x <= 1; x++) {
			for (int y = -1; y <= 1; y++) {

				if (ParentPos.x + x < 0 || ParentPos.x + x >= mapSize) continue;
				if (ParentPos.y + y < 0 || ParentPos.y + y >= mapSize) continue;
				if (LineIsFull(ParentPos.y + y)) continue;
				if (WillCutMap(ParentPos.y + y)) continue;
				if (ParentPos.x + x > fillCountInLines[ParentPos.y + y]) continue;
				if (ParentPos.x + x <= highestPosInLines[ParentPos.y + y]) continue;

				ExtendList.Add(new CharVector2(ParentPos.x + x, ParentPos.y + y));
			}
		}

		if (ExtendList.Count == 0) return false;

		// Candidates are tried in random order; on success ParentPos.Child keeps the link that
		// FillNewWord later follows.
		while (ExtendList.Count != 0) {

			CharVector2 extendPos = ExtendList[GetRandomInt(ExtendList.Count)];

			curWordPos.Add(extendPos);
			highestPosInLines[extendPos.y] = extendPos.x;
			fillCountInLines[extendPos.y]++;

			ParentPos.Child = extendPos;

			if (FillWordRecursion(ParentCharIndex + 1, extendPos, wordLength)) break;

			//失敗初始化
			curWordPos.Remove(extendPos);
			ParentPos.Child = null;

			//重設
			int largestXinExtend = -1;
			for (int j = 0; j < curWordPos.Count; j++) {
				if (curWordPos[j].y == extendPos.y && curWordPos[j].x > largestXinExtend) {
					largestXinExtend = curWordPos[j].x;
				}
			}
			highestPosInLines[extendPos.y] = largestXinExtend;
			fillCountInLines[extendPos.y]--;


			ExtendList.Remove(extendPos);
		}

		// Candidates remain only after the loop broke on a success.
		if (ExtendList.Count == 0) return false;

		return true;
	}

	public static void PrintMap() {

		// Prints the highest first index as the top row.
		for (int i = mapSize - 1; i >= 0; i--) {
			for (int j = 0; j < mapSize; j++) {
				Console.Write(MapForGen[i, j] + "  ");
			}
			Console.WriteLine();
		}
		Console.WriteLine();
		Console.WriteLine();
	}

	public static List<CharVector2> GetRootList() {
		// A word may start at first index 0, or directly above a filled cell, in any line that is
		// neither full nor excluded by WillCutMap. Filled cells qualify too, which lets
		// FillNewWord insert at an occupied cell.
		List<CharVector2> result = new List<CharVector2>();

		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				if (LineIsFull(j)) continue;
				if (WillCutMap(j)) continue;

				if (i == 0) result.Add(new CharVector2(i, j));
				else if (MapForGen[i - 1, j] != nullChar) result.Add(new CharVector2(i, j));			
			}
		}
		return result;
	}

	public static bool LineIsFull(int VerticalIndex) {
		return fillCountInLines[VerticalIndex] == mapSize;
	}

	public static bool WillCutMap(int VerticalIndex) {

		// An inner line one cell short of full is excluded when neither adjacent line is full. For
		// example, with mapSize 4, a line holding 3 cells between lines holding 2 and 3 is
		// excluded; the first and last lines never are.
		if (fillCountInLines[VerticalIndex] == mapSize - 1) {

			//頭尾不用
			if (VerticalIndex == 0 || VerticalIndex == mapSize - 1) return false;

			//看是否會截斷
			if (fillCountInLines[VerticalIndex - 1] != mapSize && fillCountInLines[VerticalIndex + 1] != mapSize) return true;
		}

		return false;
	}

	public static int GetRandomInt(int max) {
		// Returns a value from 0 to max - 1.
		return random.Next(max);
	}






	public static bool GetSolution(char[,] map, int mapSize, List<string> words, out List<CharVector2>[] solutionLists) {

		// Solves the words in list order on map, giving one cell list per word.
		// GetSimpleLevelSolution either consumes all of wordsRest and returns true, or restores it
		// and returns false, so the loop ends after one call on success and the next pass returns
		// false on failure. An empty words list returns true with no lists.
		solutionLists = new List<CharVector2>[words.Count];
		List<string> wordsRest = new List<string>();

		int needFindCount = 0;
		while (needFindCount < words.Count) {
			solutionLists[needFindCount] = new List<CharVector2>();

			wordsRest.Add(words[needFindCount]);
			needFindCount++;
		}

		bool stuck = false;
		while (wordsRest.Count > 0) {
			if (stuck) {
				return false;
			}
			List<List<CharVector2>> result = new List<List<CharVector2>>();
			stuck = !GetSimpleLevelSolution(ref result, ref wordsRest, map, mapSize);
			for (int i = 0; i < result.Count; i++) solutionLists[i].AddRange(result[i]);
		}

		return true;
	}

	public static void GetSolutionRecursion(char[,] map, int size, string word, List<CharVector2> wordPosList, int BeforeCharIndex, CharVector2 ParentPos) {
	}
	
	public static void FindWordInMap(char[,] map, int mapSize, string word) {
	}


	//檢查壞入口
	public static bool CheckBadAnswerEntrance() {
		Console.WriteLine("CheckBadAnswerEntrance");

		// Rebuilds wordList from the current words and checks a copy of MapForGen, leaving the
		// generated board as it was.
		wordList.Clear();
		for (int i = 0; i < words.Length; i++) {
			wordList.Add(words[i]);
		}

		bool useFirstWord = false;
		bool BadMap = false;

		MapForCheck = new char[mapSize, mapSize];
		ReplaceMap(MapForGen, ref MapForCheck);

		return CheckStage(ref useFirstWord, wordList, ref BadMap);
	}
	/// <summary>
	/// Increments once per CheckStage call and is only used to label log lines.
	/// </summary>
	static int CheckStageID = 0;



	//判斷是否有壞解
	static bool CheckStage(ref bool useFirstWord, List<string> LastWordList, ref bool BadMap) {

		// Explores every order of clearing the words in LastWordList on MapForCheck. Each word is
		// traced from each cell holding its first letter, with the board restored from this
		// stage's snapshot before every root; FindWordRecursion clears a completed word and
		// recurses with the other words. Returns false only to unwind once BadMap is set.
		int NowStateID = CheckStageID++;

		Console.WriteLine("\nNewCheckStage ID: " + (NowStateID));

		Console.WriteLine("WordListCount: " + (LastWordList.Count));

		// Every word has been cleared along this branch.
		if (LastWordList.Count == 0) return true;

		bool useWordInThisStep = false;


		char[,] thisStepMap = new char[mapSize, mapSize];
		ReplaceMap(MapForCheck, ref thisStepMap);


		// Handed to deeper stages. The word under test is taken out while it is searched and
		// appended again afterwards, so only the other words reach the next stage.
		List<string> wordListThisStep = new List<string>();
		for (int i = 0; i < LastWordList.Count; i++) {
			wordListThisStep.Add(LastWordList[i]);
		}

		List<CharVector2> wordPosList = new List<CharVector2>();

		for (int i = 0; i < LastWordList.Count; i++) {

			ReplaceMap(thisStepMap, ref MapForCheck);

			List<CharVector2> rootToFindList = new List<CharVector2>();

			string wordToCheck = LastWordList[i];

			//刪除當前欲尋找單字於列表再找->避免重複結果
			wordListThisStep.Remove(wordToCheck);

			//尋找根
			FindCharFromMap(rootToFindList, wordToCheck[0]);

			while (rootToFindList.Count != 0) {

				ReplaceMap(thisStepMap, ref MapForCheck);

				wordPosList.Clear();
				// useFirstWord is true once at least one word has been cleared on the current
				// branch, that is, below the top stage.
				if (LastWordList.Count < wordList.Count) {
					useFirstWord = true;
				}
				else {
					useFirstWord = false;
				}


				CharVector2 rootPos = rootToFindList[0];

				wordPosList.Add(rootPos);


				Console.WriteLine("\nCheckStage ID:  " + (NowStateID));
				Console.WriteLine("Find:  " + wordToCheck);

				//尋找單字
				if (!FindWordRecursion(thisStepMap, wordPosList, wordToCheck, 0, rootPos, wordToCheck.Length, ref useFirstWord, ref useWordInThisStep, ref BadMap, wordListThisStep)) {
					if (useFirstWord) {
						if (BadMap) {
							return false;
						}
					}
				}

				rootToFindList.Remove(rootPos);
			}

			wordListThisStep.Add(wordToCheck);
		}

		// A stage that completes no word after some word was already cleared marks the board as
		// bad.
		if (!useWordInThisStep) {
			if (useFirstWord) BadMap = true;
		}


		return true;
	}



	public static bool FindWordRecursion(char[,] thisStepMap, List<CharVector2> WordPosList, string Word, int BeforeCharIndex, CharVector2 ParentPos, int wordLength, ref bool useFirstWord, ref bool useWordInThisStep, ref bool badAnswer, List<string> LastWordList) {

		// Extends WordPosList from ParentPos to the next letter through each matching neighbour on
		// MapForCheck, so Word needs at least two letters. On the last letter it clears the word,
		// runs CheckStage on the other words, then restores MapForCheck from thisStepMap so
		// sibling paths see the same board. A dead end returns true; false comes only when
		// badAnswer is set, which makes every caller unwind.
		List<CharVector2> CharAroundFind = new List<CharVector2>();
		FindCharAround(WordPosList, CharAroundFind, ParentPos, Word[BeforeCharIndex + 1]);

		Console.WriteLine(CharAroundFind.Count + "  " + Word[BeforeCharIndex + 1] + "  Around  " + Word[BeforeCharIndex]);

		if (CharAroundFind.Count == 0) return true;
		while (CharAroundFind.Count != 0) {

			CharVector2 target = CharAroundFind[0];


			WordPosList.Add(target);

			if (BeforeCharIndex == wordLength - 2) {
				useWordInThisStep = true;
				RemoveWord(WordPosList, ref MapForCheck, mapSize);

				Console.WriteLine("Delete:  " + Word);
				PrintCheckAnswerMap();

				CheckStage(ref useFirstWord, LastWordList, ref badAnswer);

				ReplaceMap(thisStepMap, ref MapForCheck);
				if (badAnswer) return false;
			}
			else {
				if (!FindWordRecursion(thisStepMap, WordPosList, Word, BeforeCharIndex + 1, target, wordLength, ref useFirstWord, ref useWordInThisStep, ref badAnswer, LastWordList)) return false;
			}

			WordPosList.Remove(target);
			CharAroundFind.Remove(target);
		}

		return true;
	}

	public static bool FindCharAround(List<CharVector2> WordPosList, List<CharVector2> saveList, CharVector2 centerPos, char findChar) {
		// Appends to saveList each of the eight neighbours of centerPos on MapForCheck that holds
		// findChar and is not already in WordPosList; the return value also counts anything
		// saveList held before.
		for (int i = -1; i <= 1; i++) {
			for (int j = -1; j <= 1; j++) {
				if (centerPos.x + i >= 0 && centerPos.x + i < mapSize && centerPos.y + j >= 0 && centerPos.y + j < mapSize) {
					if (i != 0 || j != 0) {
						if (MapForCheck[centerPos.x + i, centerPos.y + j] == findChar) {

							//檢查已選字段
							bool isValid = true;
							for (int k = 0; k < WordPosList.Count; k++) {
								if (WordPosList[k].x == centerPos.x + i && WordPosList[k].y == centerPos.y + j) {
									isValid = false;
									break;
								}
							}

							//不重複寫入
							if (isValid) {
								saveList.Add(new CharVector2(centerPos.x + i, centerPos.y + j));
							}
						}
					}
				}
			}
		}
		return saveList.Count > 0;
	}



	public static bool FindCharFromMap(List<CharVector2> saveList, char findChar) {
		// Scans MapForCheck, first index outer, appending every cell equal to findChar.
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				if (MapForCheck[i, j] == findChar) {
					saveList.Add(new CharVector2(i, j));
				}
			}
		}
		return saveList.Count > 0;
	}

	public static void PrintCheckAnswerMap() {


		for (int i = mapSize - 1; i >= 0; i--) {
			for (int j = 0; j < mapSize; j++) {
				Console.Write(MapForCheck[i, j] + "  ");
			}
			Console.WriteLine();
		}
		Console.WriteLine();
		Console.WriteLine();
	}
	
	
	public void SetMap() {
		// Loads a fixed 5 by 5 board: character i * mapSize + j of the string goes to MapForGen[i,
		// j], the same order in which MapInfo and MapInfoToJson read it back.
		words = new string[] { "KINDOM", "TIGER", "DRAGON", "PHALANX" };
		string map1Command = "HPLKNTAAAOGINDGEXROI-RDMN";
		mapSize = 5;
		InitiateMap();
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				MapForGen[i, j] = map1Command[i * mapSize + j];
			}
		}
	}

	public void MapInfo() {
		string msg = string.Empty;
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				msg += MapForGen[i, j];
			}
		}
		print("MapInfo : " + msg);
	}
	public static SimpleJSON.JSONNode MapInfoToJson() {
		// 資料預設
		SimpleJSON.JSONNode leveljsn = SimpleJSON.JSONNode.Parse("{}");

		string mapCommand = string.Empty;
		// queue lists the board with the first index outer, under the key names LevelInfo.FromJson
		// reads.
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				mapCommand += MapForGen[i, j];
			}
		}
		leveljsn["queue"] = mapCommand;

		// Words are written in reverse placement order, so {"Hi","Studio","Games"} becomes
		// ["Games","Studio","Hi"].
		for (int i = words.Length - 1; i >= 0; i--) {
			leveljsn["words"][words.Length - 1 - i] = words[i];
		}


		return leveljsn;
	}
	//client

	public static bool ifMapStuck(char[,] map, int size, List<string> words, CharArrayType type = CharArrayType.Square) {

		// Returns false as soon as any word has a full path, under the rules of type, from any
		// cell holding its first letter; returns true when none does.
		List<CharVector2> shiningChars = new List<CharVector2>();
		List<CharVector2> wordPosList = new List<CharVector2>();

		CharVector2 rootChar = null;

		for (int i = 0; i < words.Count; i++) {

			GetCharFromMap(ref shiningChars, words[i][0], map, size);
			
			while (shiningChars.Count > 0) {
				wordPosList.Clear();
				rootChar = shiningChars[0];
				wordPosList.Add(rootChar);

				//get one sloution
				if (FindSingleWord(map, size, words[i], wordPosList, 0, rootChar, type)) return false;
				

				// After a failed search only the root remains in wordPosList.
				wordPosList.Remove(rootChar);
				shiningChars.Remove(rootChar);
			}
			

		}
		return true;
	}

	//傳回一個解法
	public static bool FindSingleWord(char[,] map, int size, string word, List<CharVector2> wordPosList, 
		int BeforeCharIndex, CharVector2 ParentPos, CharArrayType type = CharArrayType.Square) {

		// Depth-first search for one path. On success wordPosList keeps the whole path for the
		// caller, and on failure every added cell is removed again.
		List<CharVector2> CharAroundFind = new List<CharVector2>();
		GetCharAround(ref CharAroundFind, ref wordPosList, ParentPos, word[BeforeCharIndex + 1], map, size, type);

		if (CharAroundFind.Count == 0) return false;
		while (CharAroundFind.Count > 0) {

			CharVector2 target = CharAroundFind[0];
			wordPosList.Add(target);

			if (BeforeCharIndex == word.Length - 2) return true;
			if (FindSingleWord(map, size, word, wordPosList, BeforeCharIndex + 1, target, type)) return true;

			wordPosList.Remove(target);
			CharAroundFind.Remove(target);
		}
		return false;
	}

	public static bool GetSimpleLevelSolutionEntrance(ref List<List<CharVector2>> result, string[] words, char[,] map, int size, CharArrayType type = CharArrayType.Square) {
		result = new List<List<CharVector2>>();

		// Copies words so the caller's array is untouched; on success result holds one cell list
		// per word, in array order.
		List<string> RestWords = new List<string>();
		for (int i = 0; i < words.Length; i++) {
			RestWords.Add(words[i]);
		}

		if (GetSimpleLevelSolution(ref result, ref RestWords, map, size, type)) {
			return true;
		}
		
		Debug.Log("Can't Find Solution.");
		return false;
	}

	//遞歸的核心函數
	public static bool GetSimpleLevelSolution(ref List<List<CharVector2>> result, 
		ref List<string> restWords, char[,] map, int size, CharArrayType type = CharArrayType.Square) {
		
		//獲取當前最先單字的解法
		List<List<CharVector2>> resultsFromRoot = new List<List<CharVector2>>();
		// Words are cleared strictly in order; only the choice among every path for restWords[0]
		// is backtracked, so restWords must be non-empty. Each path is removed from a copy of map,
		// leaving the caller's board unchanged, and the remaining words are solved on that copy.
		GetWordSolutionEntrance(ref resultsFromRoot, restWords[0], map, size, type);

		//如果當前單字無解則回傳
		if (resultsFromRoot.Count == 0) {
			
			return false;
		}

		while(resultsFromRoot.Count > 0) {

			//獲取此次解
			List<CharVector2> result1 = resultsFromRoot[0];
			
			//增加此次解
			result.Add(result1);
			string thisWord1 = restWords[0];
			restWords.RemoveAt(0);

			//成功找完了則回傳
			if (restWords.Count == 0) return true;

			//獲取當前盤面
			char[,] map1 = CopyMap(map, size);
			RemoveWord(result1, ref map1, size);

			
			//往下搜尋
			if (GetSimpleLevelSolution(ref result, ref restWords, map1, size, type)) return true;
			

			//往下失敗->向上跳	
			restWords.Insert(0, thisWord1);
			// Putting the word back at the front and popping the path leaves restWords and result
			// as they were on entry, which GetSolution relies on after a false return.
			result.Remove(result1);
			resultsFromRoot.Remove(result1);

		}

		return false;
	}

	public static void GetWordSolutionEntrance(ref List<List<CharVector2>> results, string target, char[,] map, int size, CharArrayType type = CharArrayType.Square) {
		// results is replaced by a fresh list holding every path for target from every cell with
		// its first letter; it stays empty when no cell matches.
		results = new List<List<CharVector2>>();
		
		//獲取可能的root位置
		List<CharVector2> RootsPos = new List<CharVector2>();
		if (!GetCharFromMap(ref RootsPos, target[0], map, size)) return;
		
		//對於每種root都嘗試尋找解法並增加
		while (RootsPos.Count > 0) {
			List<List<CharVector2>> resultsFromRoot = new List<List<CharVector2>>();
			List<CharVector2> thisList = new List<CharVector2>();
			CharVector2 Root = RootsPos[0];
			GetWordSolutionFromRoot(Root, target, 0, map, size, ref thisList, ref resultsFromRoot, type);

			for (int i = 0; i < resultsFromRoot.Count; i++) results.Add(resultsFromRoot[i]);

			RootsPos.Remove(Root);
		} 
	}

	public static void GetWordSolutionFromRoot(CharVector2 root, string target, 
		int index, char[,] map, int size, ref List<CharVector2> solutionResult, ref List<List<CharVector2>> solutionResults, CharArrayType type = CharArrayType.Square) {

		//如果為起始的index則開啟新單子
		if (index == 0) {
			solutionResult = new List<CharVector2>();
			solutionResult.Add(root);
		}
		

		List<CharVector2> CharAroundFind = new List<CharVector2>();
		GetCharAround(ref CharAroundFind, ref solutionResult, root, target[index + 1], map, size, type);

		//如果沒有可能位置則回傳
		if (CharAroundFind.Count == 0) return;

		while (CharAroundFind.Count > 0) {
			
			//為中斷此次尋找取最近點
			CharVector2 target1 = CharAroundFind[0];

			//增加此次選取之字母
			solutionResult.Add(target1);

			//如果此次字母在尾端則寫入新解法
			if (index == target.Length - 2) {
				solutionResults.Add(new List<CharVector2>(solutionResult));
			}
			else {
				GetWordSolutionFromRoot(target1, target, index + 1, map, size, ref solutionResult, ref solutionResults, type);
			}

			//跳回
			solutionResult.Remove(target1);
			CharAroundFind.Remove(target1);
		}
	}
	

	public static void RemoveWord(List<CharVector2> removeList, ref char[,] map, int size) {
		

		// Empties the word's cells, then compacts each line (fixed second index) toward first
		// index 0 while keeping letter order, so A,-,B,- becomes A,B,-,-. When no letter remains
		// above an empty cell, j is pushed past the end to stop scanning that line.
		for (int i = 0; i < removeList.Count; i++) {
			map[removeList[i].x, removeList[i].y] = nullChar;
		}

		//往左
		for (int i = 0; i < size; i++) {
			for (int j = 0; j < size - 1; j++) {
				if (map[j, i] == nullChar) {
					
					for (int k = j + 1; k < size; k++) {
						if (map[k, i] != nullChar) {
							char tmp = map[k, i];
							map[k, i] = map[j, i];
							map[j, i] = tmp;
							break;
						}

						if (k == size - 1) j = size;

					}
					
				}
			}
		}


	}

	//D=P
	public static void ReplaceMap(char[,] template, ref char[,] duplicate) {

		// Copies cell by cell using the static mapSize, so both arrays must be at least mapSize by
		// mapSize and duplicate must already exist.
		for (int i = 0; i < mapSize; i++) {
			for (int j = 0; j < mapSize; j++) {
				duplicate[i, j] = template[i, j];
			}
		}
	}

	//傳回複製的二維陣列
	public static char[,] CopyMap(char[,] template, int size) {
		char[,] duplicate = new char[size, size];
		for (int i = 0; i < size; i++) {
			for (int j = 0; j < size; j++) {
				duplicate[i, j] = template[i, j];
			}
		}
		return duplicate;
	}

	//傳回是否搜尋到
	public static bool GetCharAround(ref List<CharVector2> result, ref List<CharVector2> ignoreList,
		CharVector2 center, char target, char[,] map, int size, CharArrayType type = CharArrayType.Square) {

		// Appends neighbours of center that hold target, are not in ignoreList and pass
		// AccordingMapRule for center.y. result keeps its earlier entries, and the return value
		// counts them.
		for (int i = -1; i <= 1; i++) {
			for (int j = -1; j <= 1; j++) {
				if (center.x + i >= 0 && center.x + i < size && center.y + j >= 0 && center.y + j < size) {
					if (i != 0 || j != 0) {
						if (map[center.x + i, center.y + j] == target) {

							//檢查列表
							bool isValid = true;
							for (int k = 0; k < ignoreList.Count; k++) {
								if (ignoreList[k].x == center.x + i && ignoreList[k].y == center.y + j) {
									isValid = false;
									break;
								}
							}

							//確定規則
							if (!AccordingMapRule(center.y, i, j, type)) {
								continue;
							}

							
							//不重複寫入
							if (isValid) {
								result.Add(new CharVector2(center.x + i, center.y + j));
							}
						}
					}
				}
			}
		}
		return result.Count > 0;
	}



	public static bool AccordingMapRule(int column, int x, int y, CharArrayType type = CharArrayType.Square) {
		// Square allows all eight offsets. Honeycomb keeps both offsets with y == 0 and, for y of
		// -1 or 1, drops x == 1 when column is even and x == -1 when it is odd, leaving six
		// neighbours; at column 2, offset (1, 1) is rejected and (-1, 1) is kept.
		switch (type) {
			case CharArrayType.Honeycomb:
				if (y == 0) break;
				if (column % 2 == 0) {
					if (x == 1) return false;
				} else {
					if (x == -1) return false;
				}
				break;
			default:
				break;
		}
		return true;
	}

	//傳回是否搜尋到
	public static bool GetCharAround(ref List<CharVector2> result, CharVector2 center, char target, char[,] map, int size) {
		// Same neighbour search, with no path filter and no layout rule.
		for (int i = -1; i <= 1; i++) {
			for (int j = -1; j <= 1; j++) {
				if (center.x + i >= 0 && center.x + i < size && center.y + j >= 0 && center.y + j < size) {
					if (i != 0 || j != 0) {
						if (map[center.x + i, center.y + j] == target) {
							result.Add(new CharVector2(center.x + i, center.y + j));
						}
					}
				}
			}
		}
		return result.Count > 0;
	}

	//傳回是否搜尋到
	public static bool GetCharFromMap(ref List<CharVector2> result, char target, char[,] map, int size) {
		// Replaces whatever list the caller passed, so earlier contents are dropped.
		result = new List<CharVector2>();
		for (int i = 0; i < size; i++) {
			for (int j = 0; j < size; j++) {
				if (map[i, j] == target) {
					result.Add(new CharVector2(i, j));
				}
			}
		}
		return result.Count > 0;
	}




}
