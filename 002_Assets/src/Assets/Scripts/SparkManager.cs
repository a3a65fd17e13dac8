/*
 * Spawns one-shot particle effects at given positions. Each public Play method picks a prefab and
 * count, then routes through the PlayParticle overloads. A ParticleSystem prefab is instantiated
 * under this object, moved to the spark depth z, rotated and emitted; a coroutine then waits until
 * it stops playing and destroys it. A ParticleEmitter prefab is instantiated, placed and emitted
 * the same way, but no reference to it is kept afterwards. PlayHitScore only forwards points to
 * GameManager.
 */
using UnityEngine;
using System.Collections;

public class SparkManager : MonoBehaviour {
	public ParticleSystem sparkParticlesPrefab;
	public int sparkParticleCount;
	public ParticleSystem playerHitSparkParticlePrefab;
	public int playerHitSparkParticleCount;
	public ParticleSystem directionalParticlePrefab;
	public int directionalParticleCount;
	public ParticleSystem secondaryParticlePrefab;
	public int secondaryParticleCount;
	public ParticleSystem coinCollectParticlePrefab;
	public int coinCollectParticleCount;
	public ParticleSystem enemyHitSplashParticlePrefab;
	public int enemyHitSplashParticleCount;
	public ParticleEmitter boatSplashParticlePrefab;
	public ParticleEmitter boatSpamPaddleParticlePrefab;
	public ParticleEmitter boatPaddleParticlePrefab;
	public ParticleSystem chestDamageParticlePrefab;
	public ParticleSystem chestCoinExplosionParticlePrefab;
	public ParticleSystem superParticleRingPrefab;

	GameManager gameManager;
	Transform myTransform;
	float zPos;

	public void Awake(){
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		myTransform = transform;
		// The z offset is read once, and every effect's z is replaced by it, so a caller's z never
		// matters.
		zPos = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Spark);
	}

	public void PlayEnemySplashHitSpark(Vector3 pos){
		PlayParticle(pos, enemyHitSplashParticlePrefab, enemyHitSplashParticleCount);
	}

	public void PlaySpark(Vector3 pos){
		PlayParticle(pos, sparkParticlesPrefab, sparkParticleCount);
	}

	public void PlaySparkPlayerHit(Vector3 pos){
		PlayParticle(pos, playerHitSparkParticlePrefab, playerHitSparkParticleCount);
	}

	public void PlayCoinCollectSpark(Vector3 pos){
		PlayParticle(pos, coinCollectParticlePrefab, coinCollectParticleCount);
	}

	/// <summary>
	/// The position is not used; only the score update happens.
	/// </summary>
	public void PlayHitScore(Vector3 pos, int points, bool isHit){
		gameManager.SetScore(points,isHit);
	}

	public void PlayDirectionalParticle(Vector3 pos){
		PlayParticle(pos, directionalParticlePrefab, directionalParticleCount);
	}

	public void PlaySecondaryParticle(Vector3 pos){
		PlayParticle(pos, secondaryParticlePrefab, secondaryParticleCount);
	}

	public void PlayChestDamageParticle(Vector3 pos){
		PlayParticle(pos, chestDamageParticlePrefab);
	}

	public void PlayCoinExplosionParticle(Vector3 pos){
		PlayParticle(pos, chestCoinExplosionParticlePrefab);
	}

	public void PlayBoatSplashParticle(Vector3 left, Vector3 right){
		// The left splash is turned 180° about y so the two splashes mirror each other.
		PlayParticle(left, new Vector3(0, 180f, 0), boatSplashParticlePrefab);
		PlayParticle(right, Vector3.zero, boatSplashParticlePrefab);
	}

	public void PlaySpamPaddleParticle(Vector3 pos, Vector3 eulerRotation){
		PlayParticle(pos, eulerRotation, boatSpamPaddleParticlePrefab);
	}

	public void PlayPaddleParticle(Vector3 pos, Vector3 eulerRotation){
		PlayParticle(pos, eulerRotation, boatPaddleParticlePrefab);
	}

	public void PlaySuperRingParticle(Vector3 pos){
		PlayParticle(pos, superParticleRingPrefab);
	}

	//particle system
	void PlayParticle(Vector3 pos,ParticleSystem prefab){
		// Effects without a count field, such as chest damage, coin explosion and the super ring,
		// emit exactly one particle.
		PlayParticle(pos, prefab, 1);
	}

	void PlayParticle(Vector3 pos, ParticleSystem prefab, int emitCount){
		PlayParticle(pos, Vector3.zero, prefab, emitCount);
	}

	void PlayParticle(Vector3 pos, Vector3 eulerRotation, ParticleSystem prefab, int emitCount){
		StartCoroutine(PlayParticleHelper(pos, eulerRotation, prefab, emitCount));
	}

	IEnumerator PlayParticleHelper(Vector3 pos, Vector3 eulerRotation, ParticleSystem prefab, int emitCount){
		// Every call makes a new instance, so rapid calls create many live objects at once.
		ParticleSystem particle = (Instantiate(prefab) as ParticleSystem);
		Transform particleTransform = particle.transform;
		particleTransform.parent = myTransform;
		particleTransform.position = new Vector3(pos.x, pos.y, zPos);
		// Only the given Euler angles are applied, so a zero rotation replaces whatever rotation
		// the prefab had.
		Quaternion rot = particleTransform.rotation;
		rot.eulerAngles = eulerRotation;
		particleTransform.rotation = rot;
		particle.enableEmission = true;
		particle.Emit(emitCount);

		// This polls once per frame, so the instance lives as long as the prefab's system keeps
		// playing.
		while(particle.isPlaying){
			yield return 0;
		}

		Destroy(particle.gameObject);
	}

	//particle emitter
	void PlayParticle(Vector3 pos, ParticleEmitter prefab){
		PlayParticle(pos, Vector3.zero, prefab);
	}

	void PlayParticle(Vector3 pos, Vector3 eulerRotation, ParticleEmitter prefab){
		ParticleEmitter particle = (Instantiate(prefab) as ParticleEmitter);
		Transform particleTransform = particle.transform;
		particleTransform.parent = myTransform;
		particleTransform.position = new Vector3(pos.x, pos.y, zPos);
		Quaternion rot = particleTransform.rotation;
		rot.eulerAngles = eulerRotation;
		particleTransform.rotation = rot;
		// Emit() with no count lets the emitter's own settings decide how many particles appear.
		particle.Emit();
	}
}
