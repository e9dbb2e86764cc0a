/*
 * When a 2D collider enters the trigger, takes a pooled splash and places it at the entering
 * object's x and this surface's height, with a random uniform scale from 0.5 to 1.5. Another
 * splash can appear only after 0.2 seconds.
 */
using UnityEngine;

public class WaterSplashSystem : MonoBehaviour {

	float lastSplashTime = 0;

	const float MIN_SCALE = 0.5f;
	const float MAX_SCALE = 1.5f;
	const float SPLASH_DELTA_TIME = 0.2f;
	const string SPLASH_PATH = "FX/WaterSplash/WaterSplash";

	void OnTriggerEnter2D(Collider2D other) {
		if (Time.time - lastSplashTime > SPLASH_DELTA_TIME) {
			var splash = PoolManager.GetGameObject(SPLASH_PATH);
			splash.transform.position = new Vector3(other.transform.position.x, this.transform.position.y, this.transform.position.z);
			var scale = UnityEngine.Random.Range(MIN_SCALE, MAX_SCALE);
			splash.transform.localScale = new Vector3(scale, scale, scale);
			lastSplashTime = Time.time;
		}
	}
}
