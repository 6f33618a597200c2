/*
 * Pools traffic vehicles. Prefab instances are created in timed waves and parked at z -2000 in the
 * passive list. Every 0.2 s FixedUpdate picks a random parked car and a random lane and spawn
 * position, and activates the car only if no active car in that lane is too close. disableTraffic
 * moves a car back to the passive pool for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomCarSpawnerC : MonoBehaviour {
	
	public Transform[] tanks;
	public Transform ambulance;
	public Transform[] traffics;
	public float[] lanes;
	private float nextSpawnTime;
	private float spawnInterval = .2f;
	private List<TrafficMoverC> activeTrafficList;
	private List<TrafficMoverC> passiveTrafficList;
	
	void Awake () {
		activeTrafficList = new List<TrafficMoverC>();
		passiveTrafficList = new List<TrafficMoverC>();
		nextSpawnTime = Time.time + spawnInterval;
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine("waitAndInit");
	}
	
	/// <summary>
	/// The pool grows in three waves 9 s apart: the tanks and one of each traffic prefab, then the
	/// ambulance and a second copy of each prefab, then copies of the first five prefabs.
	/// </summary>
	IEnumerator waitAndInit() {
		if(tanks != null && tanks.Length>0)
			initTanks();
		
		initTraffic(traffics.Length);
		yield return new WaitForSeconds(9f);
		
		initAmbulance();
		initTraffic(traffics.Length);
		yield return new WaitForSeconds(9f);
		
		initTraffic(5);
	}
	
	/// <summary>
	/// count must not exceed traffics.Length, because prefab i is indexed directly.
	/// </summary>
	void initTraffic(int count) {
		Transform tr;
		TrafficMoverC tm;
		for (int i = 0;  i < count; i++) {
			tr = (Transform)Instantiate(traffics[i]);
			tm = tr.gameObject.GetComponent<TrafficMoverC>();
			tm.setPosZ(-2000);
			passiveTrafficList.Add(tm);
		}
	}
	
	void initTanks() {
		Transform tr;
		TrafficMoverC tm;
		for (int i = 0;  i < tanks.Length; i++) {
			tr = (Transform)Instantiate(tanks[i]);
			tm = tr.gameObject.GetComponent<TrafficMoverC>();
			tm.setPosZ(-2000);
			passiveTrafficList.Add(tm);
		}
	}
	
	void initAmbulance() {
		Transform tr;
		TrafficMoverC tm;
		tr = (Transform)Instantiate(ambulance);
		tm = tr.gameObject.GetComponent<TrafficMoverC>();
		tm.setPosZ(-2000);
		passiveTrafficList.Add(tm);
	}
	
	
	
	void FixedUpdate () {
		if(passiveTrafficList.Count > 0 && Time.time > nextSpawnTime) {
			nextSpawnTime = Time.time+spawnInterval;
			// Random.Range with ints excludes the upper bound. The lane is 0 to 3, so lanes needs
			// at least four entries, and the offset is -50 to 29. Lanes 0 and 1 are shifted by
			// 800: an offset of -10 gives 790 in lane 1 but -10 in lane 2.
			int laneNo = Random.Range(0, 4);
			TrafficMoverC destTraffic=null;
			int rand =Random.Range(0,passiveTrafficList.Count);
			
			destTraffic = passiveTrafficList[rand];
			
			float randomSpawnPosZ = Random.Range(-50, 30);
			float checkPosZ = (laneNo<2) ?800f+randomSpawnPosZ :randomSpawnPosZ;
			// If the spot is taken this attempt is dropped, but nextSpawnTime has already moved
			// on, so the next try comes 0.2 s later.
			if(isAreaEmpty(laneNo, checkPosZ, destTraffic)) {
				SpawnCar(destTraffic, laneNo, checkPosZ);
			}
		}
	}
	
	void SpawnCar(TrafficMoverC traffic, int laneNo, float spawnPosZ) {
		
		float newSpeed;
		if(laneNo == 0 || laneNo == 3) {
			//hard lane
			newSpeed = 17f;
		} else {
			//easy lane
			newSpeed = 22f;
		}
		
		traffic.setInitSpeed(newSpeed);
		traffic.setLaneNo(laneNo);
		traffic.setPosX(lanes[laneNo]);
		traffic.setPosZ(spawnPosZ);
		traffic.enabled=true;
		activeTrafficList.Add(traffic);
		passiveTrafficList.Remove(traffic);
		
		if(laneNo < 2) {
			traffic.setDirection(-1);
		} else {
			traffic.setDirection(1);
		}
		
	}
	
	/// <summary>
	/// Returns false when the new car's span overlaps any active car in the same lane or comes
	/// within 5 units of it. Example: ours spans 97 to 103 and the other spans 108 to 112; 103 &lt;
	/// 108 - 5 is false, so the area is not empty.
	/// </summary>
	bool isAreaEmpty(int laneNo, float checkPosZ, TrafficMoverC ourTrafficMoverC) {
		float ourFrontZ = checkPosZ+ourTrafficMoverC.getFrontLength();
		float ourBackZ = checkPosZ-ourTrafficMoverC.getBackLength();
		
		for (int i = 0; i < activeTrafficList.Count; i++) {
			if(activeTrafficList[i].getLaneNo()== laneNo) {
				float trCenterZ = activeTrafficList[i].getPosZ();
				float trFrontZ = trCenterZ+activeTrafficList[i].getFrontLength();
				float trBackZ = trCenterZ-activeTrafficList[i].getBackLength();
				if(ourBackZ > trFrontZ+5 || ourFrontZ < trBackZ - 5) {
					//we are not in trafficBox
				} else {
					return false;
				}
			}
		}
		
		return true;
	}
	
	public float[] getLanes() {
		return lanes;
	}
	
	/// <summary>
	/// Remove does nothing if tm is not in the active list, but tm is still added to the passive
	/// list.
	/// </summary>
	public void disableTraffic(TrafficMoverC tm) {
		activeTrafficList.Remove(tm);
		passiveTrafficList.Add(tm);
	}
	
	public int getActiveTrListSize() {
		return activeTrafficList.Count;
	}
	
	public int getPassiveTrListSize() {
		return passiveTrafficList.Count;
	}
}
