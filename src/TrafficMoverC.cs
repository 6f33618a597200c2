using UnityEngine;

/// <summary>
/// One traffic car: while enabled it drives along z. Once past the far end of its lane it parks at
/// z -2000, disables itself and goes back to RandomCarSpawnerC's pool.
/// </summary>
public class TrafficMoverC : MonoBehaviour {
	
	// The lanes run from z 0 to 800; a car has left once it is this far past either end.
	private const float roadMargin = 100f;
	
	public float frontLength = 5f;
	public float backLength = 5f;
	private float speed;
	private int laneNo;
	private int direction = 1;
	private RandomCarSpawnerC spawner;
	
	void Start () {
		spawner = FindObjectOfType<RandomCarSpawnerC>();
	}
	
	void FixedUpdate () {
		transform.Translate(0, 0, direction * speed * Time.deltaTime);
		float posZ = getPosZ();
		if((direction < 0 && posZ < -roadMargin) || (direction > 0 && posZ > 800 + roadMargin)) {
			setPosZ(-2000);
			enabled = false;
			spawner.disableTraffic(this);
		}
	}
	
	public void setPosZ(float z) {
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
	}
	
	public void setPosX(float x) {
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void setInitSpeed(float newSpeed) {
		speed = newSpeed;
	}
	
	public void setLaneNo(int no) {
		laneNo = no;
	}
	
	public void setDirection(int dir) {
		direction = dir;
	}
	
	public float getFrontLength() {
		return frontLength;
	}
	
	public float getBackLength() {
		return backLength;
	}
	
	public int getLaneNo() {
		return laneNo;
	}
	
	public float getPosZ() {
		return transform.localPosition.z;
	}
}
