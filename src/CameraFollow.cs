/*
 * Moves the camera horizontally with the player within per-level bounds and spawns pooled enemies
 * around it on timers. Start fills pools of inactive enemy objects. Update computes temp, the
 * clamped camera position, and raises phase flags from it, while FixedUpdate picks which spawners
 * run for the current level. Each spawner waits while its static counter is zero or below,
 * accumulates time, then repositions pooled objects through their ResetStatusEnemy calls and
 * raises the counter to the number placed. Spawners read temp, so they rely on Update having run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFollow : MonoBehaviour {

	[SerializeField]
	private Transform startPos;
	private Transform player;
	public int level = 1;
	public float minX, maxX;
	
	
	public float kcBetweenX;
	public float kcBetweenY;

	public List<GameObject> listEnemy;
	public List<GameObject> listDao;
	public List<GameObject> listEge;

	public GameObject prefab;
	public GameObject prefabDao;
	public GameObject prefabGreen;
	public GameObject pfEge1;
	public GameObject pfEge2;
	public GameObject pfEge3;
	public GameObject EnemyGreen;

	private GameObject BoxOng1, BoxOng2;
	bool showEnemylv2;
	
	private Vector3 temp;
	
	private float enemyTimer ;
	private float timerMax = 7;
	
	private	float daoTimer ;
	
	private bool showEnemy;
	private	bool showDao;
	public bool showBoss;

	private Vector3 pos;
	
	public static int countE;
	public static int countD;
	public static int countG;
	
	private	float GTimer ;
	private bool showGreen;
	
	public bool showEge;
	private float egeTimer;
	public static int countEge;
	private Vector3 posE;
	
	void Awake(){
		// Requires a GameObject named GamePlayController carrying that component; level selects
		// the camera rules in Update and the spawners in FixedUpdate.
		level = GameObject.Find("GamePlayController").GetComponent<GamePlayController>().LevelCurrent;
		if (level == 4) {
			// Level 4 waits 2 seconds before its first wave and the other levels wait 7.
			// SetPosEnemy and SetPosEge later drop timerMax to 1, and because SetPosDao and
			// SetPosGreen share it, their waits shrink too.
			timerMax = 2;
		} else {
			timerMax = 7;
		}
		if (level == 4) {
			BoxOng1 = GameObject.Find("BoxOng1");
			BoxOng2 = GameObject.Find("BoxOng2");
		}

	}

	
	// Use this for initialization
	void Start () {
		showEnemylv2 = false;
		showBoss = false;
		// Static fields keep their values across scene loads, so they are zeroed here to let the
		// first waves start.
		countD =0;
		countE =0;
		countEge =0;
		countG =0;
		
		player = GameObject.Find("Player").transform;
		
		listEnemy = new List<GameObject>();
		// Records how far startPos sits from the camera at load; Update keeps startPos at this
		// offset, and the spawners place enemies kcBetweenX to the side and kcBetweenY below.
		kcBetweenX = Mathf.Abs(startPos.position.x - transform.position.x);
		kcBetweenY = Mathf.Abs(startPos.position.y - transform.position.y);
		
		CreateEnemy();
		
		if (level == 2) {
			CreateEge();
		} else if (level == 3 || level == 4 || level == 5) {
			// Levels 3 to 5 use a single green enemy, kept inactive until SetPosGreen places it.
			EnemyGreen = Instantiate(prefabGreen,Vector3.zero,Quaternion.identity) as GameObject;
			EnemyGreen.SetActive(false);
		}



	}
	
	/// <summary>
	/// Pools four enemies from prefab and two from prefabDao; listDao is appended to without being
	/// cleared, so any entries assigned in the Inspector stay ahead of the new ones.
	/// </summary>
	void CreateEnemy(){
		listEnemy.Clear();
		for (int i = 0; i < 4; i++) {
			GameObject enemy = Instantiate(prefab,Vector3.zero,Quaternion.identity) as GameObject;
			enemy.SetActive(false);
			listEnemy.Add(enemy);
		}
		for (int i = 0; i < 2; i++) {
			GameObject enemy = Instantiate(prefabDao,Vector3.zero,Quaternion.identity) as GameObject;
			enemy.SetActive(false);
			listDao.Add(enemy);
		}
	}
	
	/// <summary>
	/// Leaves listEge in the order pfEge1, pfEge2, pfEge3, which SetPosEge relies on when it picks
	/// a script with i % 3.
	/// </summary>
	void CreateEge(){
		GameObject enemy1 = Instantiate(pfEge1,Vector3.zero,Quaternion.identity) as GameObject;
		GameObject enemy2 = Instantiate(pfEge2,Vector3.zero,Quaternion.identity) as GameObject;
		GameObject enemy3 = Instantiate(pfEge3,Vector3.zero,Quaternion.identity) as GameObject;
		listEge.Add(enemy1);
		listEge.Add(enemy2);
		listEge.Add(enemy3);
		enemy1.SetActive(false);
		enemy2.SetActive(false);
		enemy3.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(player != null)
		{
			temp = transform.position;
			// Only x follows the player; y and z keep the camera's current values.
			temp.x = player.position.x;
			if (level == 1 || level == 3 || level == 5) {

				if(temp.x < minX)
				{
					temp.x = minX;
				}
				if(temp.x > maxX)
				{
					temp.x = maxX;
				}
				// On these levels, once x reaches -42 the boss flag stops every spawner, and once
				// it reaches -16 the second phase begins.
				if(temp.x <= -42){
					showBoss = true;
				}
				if (temp.x <= -16) {
					showEnemylv2 = true;
				}
				// The move is applied only strictly between -58 and 0, yet temp keeps the clamped
				// value either way, and the spawners use temp.
				if(temp.x < 0 && temp.x > -58)
				{
					transform.position = temp;
					startPos.position = temp + new Vector3(kcBetweenX,-kcBetweenY,10);
				}
				
			} else if(level == 2 || level == 4){
				// These levels overwrite maxX with 6 every frame, replacing the Inspector value.
				maxX = 6;
				if(temp.x < minX)
				{
					temp.x = minX;
				}
				if(temp.x > maxX)
				{
					temp.x = maxX;
				}
				// Here the second phase starts at x -24 or greater, and nothing in this class
				// clears the flag again.
				if (temp.x >= -24) {
					showEnemylv2 = true;
				}

				if(temp.x < 6 && temp.x > -58)
				{
					transform.position = temp;
					startPos.position = temp + new Vector3(kcBetweenX,-kcBetweenY,10);
				}

				// On level 4, past x -10 both boxes are hidden every frame; Awake must have found
				// them or this throws.
				if (level == 4 && temp.x > -10) {
					BoxOng1.SetActive(false);
					BoxOng2.SetActive(false);
				}
			}
		}
	
	}

	void FixedUpdate(){
		if(player != null){
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the spawn timers
			// advance in fixed steps. Example: on level 5, SetPosGreen runs until showEnemylv2
			// turns true and then SetPosDao takes over, while SetPosEnemy runs throughout.
			switch(level){
			case 1: 
				SetPosEnemy();
				SetPosDao();
					break;
				
			case 2: 
				if (!showEnemylv2) {
					SetPosEge();
				} else {
					SetPosEnemy();
				}
					break;
				
			case 3: 
				SetPosGreen();
				SetPosEnemy();
					break;
				
			case 4: 
				if (showEnemylv2) {
					SetPosGreen();
					SetPosEnemy();
				}
					break;
				
			case 5: 
				if (!showEnemylv2) {
					SetPosGreen();
				} else {
					SetPosDao();	
				}
				SetPosEnemy();
					break;

			default:
					break;
			}
		
		}
	
	}
	
	void SetPosEnemy(){
		
		// The timer advances only while no enemies are counted; once it passes timerMax the wave
		// flag is raised and timerMax drops to 1 for every later wait.
		if(countE <= 0){
			enemyTimer += Time.deltaTime;
			if(enemyTimer > timerMax){
				timerMax = 1;
				
				showEnemy = true;
				enemyTimer = 0;
			}
		}
		
		if (showEnemy && countE <= 0 && !showBoss) {
			int value = -1;
			// Integer Random.Range excludes its upper bound, so val is 1 to 9. Values 1 to 4 set
			// value to 1 and spread the enemies to both sides, while the rest send them all left.
			// Only 9 uses all four pooled enemies; every other roll uses three.
			int val = Random.Range(1,10);
			if (val <= 4) {
				value = 1;
			} else {
				value = -1;
			}
			if (val > 8) {
				countE = listEnemy.Count;
			} else {
				countE = listEnemy.Count-1;
			}
			
			for (int i = 0; i < countE; i++) {
				GameObject enemy = listEnemy[i];
				if(enemy != null)
				{
					if (value == 1) {
						if (i % 2 == 0) {
							// The offset grows with index: for i = 2 with Random.Range(1, 3)
							// returning 2, x is temp.x plus kcBetweenX + (2 + deltaTime) * 2,
							// about kcBetweenX + 4. Odd indices mirror to the other side, and i =
							// 0 sits at kcBetweenX alone.
							pos = temp + new Vector3(value*(kcBetweenX + (Random.Range(1, 3) + Time.deltaTime) * i),-kcBetweenY,10);
						} else {
							pos = temp + new Vector3(-value*(kcBetweenX + (Random.Range(1, 3) + Time.deltaTime) * i),-kcBetweenY,10);
						}
					} else {
						pos = temp + new Vector3(value*(kcBetweenX + (Random.Range(1, 3) + Time.deltaTime) * i),-kcBetweenY,10);	
					}
					
					enemy.GetComponent<EnemyT9000>().ResetStatusEnemy(pos);
				}
			}
			
			showEnemy = false;
		}
	}
	
	void SetPosDao(){
		if(countD <= 0){
			daoTimer += Time.deltaTime;
			if(daoTimer > timerMax){
				showDao = true;
				daoTimer = 0;
			}
		}
		if (showDao && countD <= 0 && !showBoss) {
			// val is 1 to 4, so three rolls in four place nothing, yet showDao is still cleared
			// and the timer must run out again.
			int val = Random.Range(1,5);
			if (val > 3) {
				if (val > 4) {
					countD = listDao.Count;
				} else {
					countD = listDao.Count-1;
				}
				for (int i = 0; i < countD; i++) {
					GameObject enemy = listDao[i];
					if(enemy != null)
					{
						if (i % 2 == 0) {
							// Even indices go left and odd ones right, each about kcBetweenX + 4
							// from the camera.
							pos = temp + new Vector3((-1)* (kcBetweenX + (2 + Time.deltaTime) * 2),-kcBetweenY,10);
						} else {
							pos = temp + new Vector3(1*(kcBetweenX + (2 + Time.deltaTime) * 2),-kcBetweenY,10);
						}
						
						enemy.GetComponent<EnemyDao>().ResetStatusEnemy(pos);
					}
				}
			}
			showDao = false;
		}
	}
	
	void SetPosGreen(){
		
		if(countG <= 0){
			GTimer += Time.deltaTime;
			if(GTimer > timerMax){
				showGreen = true;
				GTimer = 0;
			}
		}
		
		if(showGreen && countG <= 0 && !showBoss){
			// Only one green enemy exists, so the counter is set to 1 and the next placement waits
			// until it drops back to zero.
			countG = 1;
			pos = temp + new Vector3((-1)* (kcBetweenX + (3 + Time.deltaTime) * 2),-kcBetweenY,10);
			EnemyGreen.GetComponent<EnemyGreen>().ResetStatusEnemy(pos);
			showGreen = false;
		}
	}
	
	void SetPosEge(){
		if(countEge <= 0){
			egeTimer += Time.deltaTime;
			if(egeTimer > timerMax){
				timerMax = 1;
				
				Debug.Log("SHOWEGE TRUE++++++++++++++++++++++++++++++++++++++++-----------------");
				showEge = true;
				egeTimer = 0;
			}
			// Unlike the other spawners, this check sits inside the countEge guard and always uses
			// the whole pool. The x offset is i * (valR + 5) with valR from -1 to 2; for example,
			// i = 2 and valR = 1 give 12 units right, at a fixed 1.7 above temp.
			if (showEge && !showBoss) {
				int val = Random.Range(1,3);
				countEge = listEge.Count;
				for (int i=0; i < listEge.Count; i++) {
					GameObject enemy = listEge[i];
					int valR = Random.Range(-1,3);
					posE = temp + new Vector3(i*(valR + 5),1.7f,10);
					// i % 3 follows the pool order from CreateEge; the Ege1 and Ege3 scripts are
					// looked up on child objects and Ege2 on the root object.
					if (i % 3 == 0) {
						enemy.GetComponentInChildren<Ege1Script>().ResetStatusEnemy(posE);
					} else if (i % 3 == 1) {
						enemy.GetComponent<Ege2Script>().ResetStatusEnemy(posE);
					} else {
						enemy.GetComponentInChildren<Ege3Script>().ResetStatusEnemy(posE);
					}
					
				}
				showEge = false;
			}
		}
		
	}
}
