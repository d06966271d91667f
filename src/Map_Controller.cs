/*
 * Builds the endless map from segment objects grouped into three stages of six slots. Each time
 * the static zenMap flag is raised, Update calls Gen_Map once, which moves the next slot's segment
 * to posZenMap, activates it and re-raises the spawn-shuffle and enemy flags. When a stage's slots
 * run out, levelUp pauses placement and the next stage's range is shuffled. The segment that next
 * reaches the camera calls MediateMap to lay bridging pieces, and the last bridge clears levelUp
 * and requests a segment.
 */
using UnityEngine;

public class Map_Controller : MonoBehaviour {

	#region Map Start

	/// <summary>
	/// Stage mapBig owns slots 6*(mapBig-1) up to 6*mapBig, e.g. stage 2 is 6 to 11; startIndexMap
	/// and endIndexMap bound the current stage, with the end exclusive.
	/// </summary>
	public GameObject[] maps;
	public GameObject[] stratMap;
	private int indexStartMap;
	public GameObject[] startBackground;
	private int indexstartBackground;
	public GameObject[] mediateMap;
	private int indexCurrentMap;
	private int startIndexMap;
	private int endIndexMap;
	/// <summary>
	/// Static one-shot request for a segment, raised by CheckZenMap and MediateMap and cleared by
	/// Update.
	/// </summary>
	public static bool zenMap;
	public Transform posZenMap;
	[HideInInspector]
	public int countMapInLevel = 6;
	private int countRandomMapInLevel = 1;
	private int rememberMapBig;
	private int mapBig = 3;
	[HideInInspector]
	public bool levelUp;
	public static bool _LevelUpEnemy;
	public static int _CurrentLevel = 1;
	public GameObject[] groundFirst;
	private int indexGroundFirst;
	private int mapFirst;
	private GameObject mapRemember;
	private bool isMapFirst;
	/// <summary>
	/// Starts at 1 and grows per placement; at 15 Update raises _LevelUpEnemy and resets it, so this
	/// happens every 14 placements.
	/// </summary>
	private int currentMapPass = 1;
	public GameObject[] backGroundsMap;
	public GameObject posZenBackGround;
	public static int indexMediateMap;
	public Transform posZenMediaMap;
	public GameObject[] backGroundmapNext;
	public static int indexBackGroundMapNext;

	#endregion

	#region Call Funticon
	private void Awake () {
		levelUp = false;
		zenMap = false;
		Random_BackGround_First ();
		Random_MapChir ();
		countMapInLevel = 6;
		if (mapBig == 1) {
			indexGroundFirst = 0;
			indexStartMap = 0;
			indexstartBackground = 0;
		} else if (mapBig == 2) {
			indexGroundFirst = 1;
			indexStartMap = 1;
			indexstartBackground = 1;
		} else if (mapBig == 3) {
			indexGroundFirst = 2;
			indexStartMap = 2;
			indexstartBackground = 2;
		}

		isMapFirst = true;
	}
	void Start () {
		groundFirst [indexGroundFirst].SetActive (true);
		stratMap [indexStartMap].SetActive (true);
		startBackground [indexstartBackground].SetActive (true);
		maps [indexCurrentMap].SetActive (true);
		maps [indexCurrentMap].GetComponent<CheckZenMap> ().checkZenMap = true;
		SpamController.randomSpam = true;
		EnemyData.enemyAppear = true;
		// isMapFirst is still true here, so ZenBackGround places nothing for the first segment.
		ZenBackGround ();
		isMapFirst = false;
		indexCurrentMap++;
		// Bridge indices depend on the starting stage, e.g. starting at slot 12 selects mediate
		// piece 4 and background 2.
		if (startIndexMap == 6) {
			indexMediateMap = 0;
			indexBackGroundMapNext = 1;
		} else if (startIndexMap == 12) {
			indexMediateMap = 4;
			indexBackGroundMapNext = 2;
		} else if (startIndexMap == 0) {
			indexMediateMap = 8;
			indexBackGroundMapNext = 0;
		}
	}
	void Update () {
		if (zenMap) {
			Gen_Map ();
			EnemyContain.enemyAppear = true;
			zenMap = false;
		}
		if (currentMapPass % 15 == 0) {
			_LevelUpEnemy = true;
			currentMapPass = 1;
		}
	}
	#endregion

	#region Fuction
	private void Random_BackGround_First(){
		// Picks a stage from 1 to 3; a result equal to rememberMapBig moves to the next stage,
		// wrapping 3 to 1.
		int _random = Random.Range (1,mapBig + 1);
		if (_random == rememberMapBig) {
			if (_random >= mapBig) {
				_random = 1;
			} else {
				_random++;
			}
		}
		switch (_random) {
		case 1:
			mapBig = 1;
			indexCurrentMap = 0;
			startIndexMap = indexCurrentMap;
			endIndexMap = mapBig * 6;
			break;
		case 2:
			mapBig = 2;
			indexCurrentMap = 6;
			startIndexMap = indexCurrentMap;
			endIndexMap = mapBig * 6;
			break;
		case 3:
			mapBig = 3;
			indexCurrentMap = 12;
			startIndexMap = indexCurrentMap;
			endIndexMap = mapBig * 6;
			break;
		}
		mapFirst = _random;
	}

	private void Random_MapChir(){
		// Swaps random pairs only inside the current stage's range, once per slot, so other stages
		// keep their order.
		for (int i = startIndexMap; i < endIndexMap; i++) {
			int rand = Random.Range (startIndexMap, endIndexMap);
			int randIndexOther = Random.Range (startIndexMap, endIndexMap);
			GameObject temp = maps [rand];
			maps [rand] = maps [randIndexOther];
			maps [randIndexOther] = temp;
		}
		// If the segment that ended the previous pass now comes first, it is swapped with the
		// second so it is not shown twice running.
		if (mapRemember == maps [startIndexMap] && mapRemember != null) {
			GameObject temp = maps [startIndexMap];
			maps [startIndexMap] = maps [startIndexMap + 1];
			maps [startIndexMap + 1] = temp;
		}
	}

	void Gen_Map(){
		// While a bridge is being laid, the request is dropped; Update still clears zenMap.
		if (levelUp)
			return;
		currentMapPass++;
		EnemyData.enemyAppear = true;
		SpamController.randomSpam = true;
		// Only x moves; each segment keeps its own height and depth.
		maps [indexCurrentMap].transform.position = new Vector3 (posZenMap.position.x, maps [indexCurrentMap].transform.position.y, maps [indexCurrentMap].transform.position.z);
		maps [indexCurrentMap].SetActive (true);
		_LevelUpEnemy = false;
		ZenBackGround ();
		if (indexCurrentMap < endIndexMap)
			indexCurrentMap++;
		// With countRandomMapInLevel at 1, the first branch reshuffles and drops it to 0, and the
		// second branch then runs in the same call, moving to the next stage or wrapping from
		// stage 3 to stage 1.
		if (indexCurrentMap == endIndexMap) {
			mapRemember = maps [endIndexMap - 1];
			//Chir_Map
			if (countRandomMapInLevel > 0) {
				Random_MapChir ();
				countRandomMapInLevel--;
				indexCurrentMap = startIndexMap;
			}
			if (countRandomMapInLevel <= 0){
				if(mapBig < 3)
					Level_Up ();
				else if (mapBig == 3){
					if (startIndexMap == 12) {
						indexMediateMap = 4;
						indexBackGroundMapNext = 2;
					}
					levelUp = true;
					mapBig = 1;
					indexCurrentMap = 0;
					startIndexMap = indexCurrentMap;
					endIndexMap = mapBig * 6;
					Random_MapChir ();
					countRandomMapInLevel = 1;
				}
			}
		}
	}

	void ZenBackGround(){
		if (isMapFirst)
			return;
		// Uses the slot just placed: the first, third and fifth slot of a stage place
		// backGroundsMap[3*(mapBig-1) + offset/2], e.g. stage 2, slot 8 gives element 4.
		if (mapBig == 1) {
			if (indexCurrentMap == 0) {
				backGroundsMap [0].transform.position = posZenBackGround.transform.position;
				backGroundsMap [0].SetActive (true);
			} else if (indexCurrentMap == 2) {
				backGroundsMap [1].transform.position = posZenBackGround.transform.position;
				backGroundsMap [1].SetActive (true);
			} else if (indexCurrentMap == 4) {
				backGroundsMap [2].transform.position = posZenBackGround.transform.position;
				backGroundsMap [2].SetActive (true);
			}
		} else if (mapBig == 2) {
			if (indexCurrentMap == 6) {
				backGroundsMap [3].transform.position = posZenBackGround.transform.position;
				backGroundsMap [3].SetActive (true);
			} else if (indexCurrentMap == 8) {
				backGroundsMap [4].transform.position = posZenBackGround.transform.position;
				backGroundsMap [4].SetActive (true);
			} else if (indexCurrentMap == 10) {
				backGroundsMap [5].transform.position = posZenBackGround.transform.position;
				backGroundsMap [5].SetActive (true);
			}
		} else if (mapBig == 3) {
			if (indexCurrentMap == 12) {
				backGroundsMap [6].transform.position = posZenBackGround.transform.position;
				backGroundsMap [6].SetActive (true);
			} else if (indexCurrentMap == 14) {
				backGroundsMap [7].transform.position = posZenBackGround.transform.position;
				backGroundsMap [7].SetActive (true);
			} else if (indexCurrentMap == 16) {
				backGroundsMap [8].transform.position = posZenBackGround.transform.position;
				backGroundsMap [8].SetActive (true);
			}
		}
	}

	void Level_Up(){
		levelUp = true;
		// Bridge indices follow the stage being left: startIndexMap 0 gives piece 0 and background
		// 0, and 6 gives piece 2 and background 1.
		if (startIndexMap == 6) {
			indexBackGroundMapNext = 1;
			indexMediateMap = 2;
		} else if (startIndexMap == 12) {
			indexBackGroundMapNext = 2;
			indexMediateMap = 4;
		}
		else if (startIndexMap == 0) {
			indexBackGroundMapNext = 0;
			indexMediateMap = 0;
		}
		mapBig++;
		startIndexMap += countMapInLevel;
		indexCurrentMap = startIndexMap;
		endIndexMap += countMapInLevel;
		Random_MapChir ();
		countRandomMapInLevel = 1;
	}

	/// <summary>
	/// Called by CheckZenMap while levelUp is set; arming the placed piece's MediaMapCheck_0 lets
	/// it place the following bridge piece.
	/// </summary>
	public void MediateMap(){
		mediateMap [indexMediateMap].transform.position = posZenMediaMap.position;
		mediateMap [indexMediateMap].GetComponent<MediaMapCheck_0>().checkZenMediateMap_0 = true;
		mediateMap [indexMediateMap].SetActive (true);
		backGroundmapNext [indexBackGroundMapNext].transform.position = posZenBackGround.transform.position;
		backGroundmapNext [indexBackGroundMapNext].SetActive (true);
	}
	#endregion
}
