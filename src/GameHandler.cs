/*
 * Picks level paths for a run from four difficulty pools of names such as "Levels/Easy/E_3", and
 * writes them into gameLeveArray_1 or gameLeveArray_2. CallGameHandler refills and shuffles the
 * pools when needed, then calls LoadGameLevelPath, which draws from the pools through the shared
 * counters in Global. A pool is drawn without repeats: once its counter reaches the pool length,
 * the counter goes back to 0 and the pool is reshuffled. Global.isFirstLoadGameLevel chooses which
 * list is built and how. loadGameLeveArrayFlag marks the first build of gameLeveArray_2 for this
 * instance.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour {


	/// <summary>
	/// Each pool needs at least as many slots as its Global length (5, 5, 10, 10), or
	/// FillEmptyArray throws IndexOutOfRangeException.
	/// </summary>
	public string[] veryEasyLevel;
	public string[] easyLevel;
	public string[] mediumLevel;
	public string[] hardLevel;

	/// <summary>
	/// The opening blocks in LoadGameLevelPath fill several slots per pass without a bounds check.
	/// A length that ends inside a block throws IndexOutOfRangeException: 2, 4, 5, 7, 8 or 9 for
	/// gameLeveArray_1, and 1, 2, 4, 5 or 6 for gameLeveArray_2 on its first build.
	/// </summary>
	public string[] gameLeveArray_1;
	public string[] gameLeveArray_2;

	/// <summary>
	/// Per instance and starts true. CallGameHandler reads it before LoadGameLevelPath clears it,
	/// so only the first non-first-load call refills the pools and uses the block layout.
	/// </summary>
	public bool loadGameLeveArrayFlag = true;

	public void CallGameHandler(){

		// Every pool is rebuilt in numbered order but reshuffled only when its counter is 0. With
		// e_LevelCounter = 2, the easy pool stays E_1..E_5 and drawing resumes at E_3.
		if (Global.isFirstLoadGameLevel) {
						for (int i =0; i < 4; i++) {
								switch (i) {
								case 0:
										FillEmptyArray (veryEasyLevel, Global.VERYEASY_LEVEL_LENGTH, "Levels/VeryEasy/VE_");
										if (Global.v_LevelCounter == 0) {
												SuffleLevels (veryEasyLevel, Global.VERYEASY_LEVEL_LENGTH);
										}
										break;
								case 1:
										FillEmptyArray (easyLevel, Global.EASY_LEVEL_LENGTH, "Levels/Easy/E_");
										if (Global.e_LevelCounter == 0) {
												SuffleLevels (easyLevel, Global.EASY_LEVEL_LENGTH);
										}
										break;	
								case 2:
										FillEmptyArray (mediumLevel, Global.MEDIUM_LEVEL_LENGTH, "Levels/Medium/M_");
										if (Global.m_LevelCounter == 0) {
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}
										break;	
								case 3:
										FillEmptyArray (hardLevel, Global.HARD_LEVEL_LENGTH, "Levels/Hard/H_");
										if (Global.h_LevelCounter == 0) {
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
										}
										break;
								}
						}
		LoadGameLevelPath ();
				} else {
						// The counters are not reset here, so drawing continues at each counter's
						// position in the freshly shuffled pools.
						if (loadGameLeveArrayFlag) {
								for (int i =0; i < 4; i++) {
										switch (i) {
										case 0:
												FillEmptyArray (veryEasyLevel, Global.VERYEASY_LEVEL_LENGTH, "Levels/VeryEasy/VE_");
												SuffleLevels (veryEasyLevel, Global.VERYEASY_LEVEL_LENGTH);
												break;
										case 1:
												FillEmptyArray (easyLevel, Global.EASY_LEVEL_LENGTH, "Levels/Easy/E_");
												SuffleLevels (easyLevel, Global.EASY_LEVEL_LENGTH);
												break;	
										case 2:
												FillEmptyArray (mediumLevel, Global.MEDIUM_LEVEL_LENGTH, "Levels/Medium/M_");
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
												break;	
										case 3:
												FillEmptyArray (hardLevel, Global.HARD_LEVEL_LENGTH, "Levels/Hard/H_");
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												break;
										}
								}
						}
			LoadGameLevelPath ();
				}
	}



	/// <summary>
	/// In-place Fisher–Yates shuffle of the first arrayLength entries. Random.Range with int
	/// arguments excludes its upper bound, so r lies in i..arrayLength-1 and slot i swaps with
	/// itself or a later slot.
	/// </summary>
	private void SuffleLevels(string[] arrayName, int arrayLength){
		for (int i = 0; i < arrayLength ; i++) {
			int r = Random.Range(i, arrayLength);
			string temp = arrayName [i];
			arrayName [i] = arrayName [r];
			arrayName [r] = temp;
		}

	}

	/// <summary>
	/// Writes the prefix plus a 1-based number, discarding any earlier order. For example,
	/// "Levels/Hard/H_" with length 10 gives H_1 through H_10 in slots 0..9.
	/// </summary>
	private void FillEmptyArray(string[] arrayName, int arrayLength, string initLevelName){
		for (int i = 0; i < arrayLength ; i++) {
			string levelName = initLevelName + (i + 1);
			arrayName [i] = levelName;
		}
	}

	/// <summary>
	/// Each draw reads a pool at its Global counter and post-increments the counter; at the pool
	/// length it resets to 0 and reshuffles. Branches advance i themselves so one pass fills
	/// consecutive slots, and the loop's i++ then steps past the last one.
	/// </summary>
	public void LoadGameLevelPath(){

		if (Global.isFirstLoadGameLevel) {
						// Trace with 14 slots: i=0 fills slot 0 with very easy, i=1 fills 1-2 with
						// easy, and i=3 fills 3-5 with medium. i=6 fills 6-9 with hard, four
						// slots. From i=10 each pass fills a medium then a hard slot: 10 M, 11 H,
						// 12 M, 13 H.
						for (int i = 0; i < gameLeveArray_1.Length; i++) {
								if (i < 1) {
										gameLeveArray_1 [i] = veryEasyLevel [Global.v_LevelCounter++];
										if (Global.v_LevelCounter == Global.VERYEASY_LEVEL_LENGTH) {
												Global.v_LevelCounter = 0;
												SuffleLevels (veryEasyLevel, Global.VERYEASY_LEVEL_LENGTH);
										}


								} else if (i < 3) {
										gameLeveArray_1 [i++] = easyLevel [Global.e_LevelCounter++];
										if (Global.e_LevelCounter == Global.EASY_LEVEL_LENGTH) {
												Global.e_LevelCounter = 0;
												SuffleLevels (easyLevel, Global.EASY_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i] = easyLevel [Global.e_LevelCounter++];
										if (Global.e_LevelCounter == Global.EASY_LEVEL_LENGTH) {
												Global.e_LevelCounter = 0;
												SuffleLevels (easyLevel, Global.EASY_LEVEL_LENGTH);
										}
								} else if (i < 6) {
										gameLeveArray_1 [i++] = mediumLevel [Global.m_LevelCounter++];
										if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
												Global.m_LevelCounter = 0;
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i++] = mediumLevel [Global.m_LevelCounter++];
										if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
												Global.m_LevelCounter = 0;
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i] = mediumLevel [Global.m_LevelCounter++];
										if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
												Global.m_LevelCounter = 0;
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}
								} else if (i < 9) {
										gameLeveArray_1 [i++] = hardLevel [Global.h_LevelCounter++];
										if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
												Global.h_LevelCounter = 0;
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i++] = hardLevel [Global.h_LevelCounter++];
										if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
												Global.h_LevelCounter = 0;
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i++] = hardLevel [Global.h_LevelCounter++];
										if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
												Global.h_LevelCounter = 0;
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
										}

										gameLeveArray_1 [i] = hardLevel [Global.h_LevelCounter++];
										if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
												Global.h_LevelCounter = 0;
												SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
										}
								} else {
										gameLeveArray_1 [i++] = mediumLevel [Global.m_LevelCounter++];
										if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
												Global.m_LevelCounter = 0;
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}

										// Guards only the second slot of the pair, so an odd
										// length ends on a medium level.
										if (i  < gameLeveArray_1.Length) {
												gameLeveArray_1 [i] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}
										}
								}
						}

				} else {
						// First build for this instance. With 10 slots it gives M M M H H H H M H
						// M: medium 0-2, hard 3-6, then alternating from slot 7.
						if (loadGameLeveArrayFlag) {
								loadGameLeveArrayFlag = false;
								for (int i = 0; i < gameLeveArray_2.Length; i++) {

										if (i < 3) {
												gameLeveArray_2 [i++] = mediumLevel [Global.m_LevelCounter++];
												if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
														Global.m_LevelCounter = 0;
														SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
												}

												gameLeveArray_2 [i++] = mediumLevel [Global.m_LevelCounter++];
												if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
														Global.m_LevelCounter = 0;
														SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
												}

												gameLeveArray_2 [i] = mediumLevel [Global.m_LevelCounter++];
												if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
														Global.m_LevelCounter = 0;
														SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
												}

										} else if (i < 7) {
												gameLeveArray_2 [i++] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}

												gameLeveArray_2 [i++] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}

												gameLeveArray_2 [i++] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}

												gameLeveArray_2 [i] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}
										} else {
												gameLeveArray_2 [i++] = mediumLevel [Global.m_LevelCounter++];
												if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
														Global.m_LevelCounter = 0;
														SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
												}

												if (i < gameLeveArray_2.Length) {
														gameLeveArray_2 [i] = hardLevel [Global.h_LevelCounter++];
														if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
																Global.h_LevelCounter = 0;
																SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
														}
												}
										}
								}
						} else {

								// Later builds alternate from slot 0, with medium at even slots
								// and hard at odd ones.
								for (int i = 0; i < gameLeveArray_2.Length; i++) {
										gameLeveArray_2 [i++] = mediumLevel [Global.m_LevelCounter++];
										if (Global.m_LevelCounter == Global.MEDIUM_LEVEL_LENGTH) {
												Global.m_LevelCounter = 0;
												SuffleLevels (mediumLevel, Global.MEDIUM_LEVEL_LENGTH);
										}

										if (i < gameLeveArray_2.Length) {
												gameLeveArray_2 [i] = hardLevel [Global.h_LevelCounter++];
												if (Global.h_LevelCounter == Global.HARD_LEVEL_LENGTH) {
														Global.h_LevelCounter = 0;
														SuffleLevels (hardLevel, Global.HARD_LEVEL_LENGTH);
												}
										}
								}
						}
				}
		}
}
