/*
 * A pooled sea mine that, once sent, drifts left riding the wave surface and explodes on contact
 * with the guy, the boat, a paddle strike or a laser. Send places it at the right screen edge and
 * arms its collider, and MyUpdate moves it each frame. The trigger handler chooses between hurting
 * the guy, exploding harmlessly or latching a laser hit. PlayExplosion marks it dead, and
 * SetExplosionColor fades the blast before calling Reset, which parks the mine off-screen, ready
 * for another Send.
 */
using UnityEngine;
using System; 

public class SeaMineEnemy : EntityBase
{
	private SeaMineEnemyVO seaMineEnemyVO;
	private PopCanManager popCanManager;

	private Rigidbody myRigidbody;
	
	private Transform explosionAnimTransform;
	
	private GameStateManager gameStateManager;
	private SfxManager sfxManager;
	private Boat boat;
	private ScreenFlash flash;
	private GameManager gameManager;
	private CameraLogic cameraControl;
	private Guy guy;
	private Water water;
	private Camera cameraCamera;
	
	private float explosionFadeTime = 0.5f;
	
	private float cameraPixelWidth;
	private float waterPositionY;
	private float boatSpeedFactor;
	private float updateFactor;
	
	private CharSpriteAnimation mineSprite;
	private CharSpriteAnimation explosionAnim;
	private float explosionTime;
	
	private float timeInvisible;
	
	private bool isDead;
	private bool isActive;
	private bool fadeExplosion;
	private bool lasered = false;
	private Vector3 gotLaseredPos;
	
	private Color myColor;
	private Color explosionColor;

	private UpdateData mUpdateData;
	
	
    /// <summary>
    /// 
    /// unity fxns
    /// 
    /// </summary>
	
	private SphereCollider mCollider;
	
	public void Awake () 
	{
		seaMineEnemyVO = new SeaMineEnemyVO () ; 
		
		myRigidbody = rigidbody;
		myTransform = transform;
		
		myColor = Color.white;
		
		animTransform = myTransform.Find ("mineAnim");
		
		mineSprite = animTransform.Find ("mine_sprite").GetComponent<CharSpriteAnimation>();
		
		explosionAnimTransform = myTransform.Find ("explosionAnim");
		
		explosionAnim = explosionAnimTransform.Find ("explosion_anim").GetComponent<CharSpriteAnimation>();
		
		Vector3 explosionAnimTransformPosition = explosionAnim.transform.position;
		explosionAnimTransformPosition.z = NGUIDepthHelper.GetZOffset ( NGUIDepthHelper.Object_Depth.Depth_Explosion ) ;
		explosionAnim.transform.position = explosionAnimTransformPosition;
		
		mCollider = GetComponentInChildren<SphereCollider>();

		boat = GameObject.Find ("Boat").GetComponent<Boat> ();
		cameraControl = GameObject.Find ("Camera").GetComponent<CameraLogic> ();
		gameStateManager = GameObject.Find ("GameStateManager").GetComponent<GameStateManager>();
		guy = GameObject.Find ("Guy").GetComponent<Guy> ();
		water = GameObject.Find ("Water").GetComponent<Water> ();
		flash = cameraControl.GetComponent<ScreenFlash>();
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		popCanManager = GameObject.Find ("PopCanManager").GetComponent<PopCanManager> ();

		timeInvisible = 0;
		
		isActive = false;
		mCollider.enabled = false;//to avoid hitting guy on Send
	}
	
	public void Start ()
	{
		sfxManager = SfxManager.instance;
		waterPositionY = water.GetPosition ().y ;
		cameraCamera = cameraControl.GetCamera();
		cameraPixelWidth = cameraCamera.pixelWidth;
		
		explosionAnim.depth = (int)NGUIDepthHelper.Object_Depth.Depth_Explosion;//to be above mine
		
		// Reset parks the mine at this spot far off-screen to the left; z keeps it at the sea-mine
		// draw depth.
		_initialPosition = new Vector3(-12000.0f, 0, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_SeaMine));
	}
	
	public override void MyUpdate ( ref UpdateData updateData )
	{
		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME)
		{
		if ( !isActive || isDead ) 
		{
			return;
		}
		
		mUpdateData = updateData;
		
		Vector3 tempPosition = myTransform.position;
		
		if(lasered)
		{
			if(guy.IsLasering())
			{
				// While the laser holds it, the mine shakes within ±5 units of where it was hit
				// instead of drifting.
				tempPosition.x = gotLaseredPos.x + 10f*(UnityEngine.Random.value - 0.5f);
				tempPosition.y = gotLaseredPos.y + 10f*(UnityEngine.Random.value - 0.5f);
			}
			else
			{
				lasered = false;
				// Once the laser is released, the kill is scored and coins spawn 50 units above
				// the mine.
				Lasered(new Vector3(tempPosition.x, tempPosition.y + 50f, tempPosition.z));
			}
		}
		else
		{
			// Horizontal speed is the wave and boat scroll plus the mine's own drift scaled by
			// difficulty. For example, waveSpeed 100, boatSpeed 200, boat factor 0.5, driftRate 20
			// and difficulty 1.5 give -100 - 100 + 30 = -170 units per second, so the mine moves
			// left.
			float boatSpeed = -updateData.waveSpeed - updateData.boatSpeed * boat.GetBoatSpeedFactor ();
			float updateFactor = boatSpeed  + seaMineEnemyVO.driftRate * _difficultyFactor ;
			
			tempPosition.x += updateFactor * Time.smoothDeltaTime;
			// Height ignores the previous y and follows the wave at the new x, offset by the VO's
			// water line.
			tempPosition.y = water.GetWaveY (tempPosition.x) + waterPositionY + seaMineEnemyVO.waterLine;
			
			
			if (!mineSprite.isVisible)
			{
				timeInvisible += Time.deltaTime;
				
				// A mine unseen for more than 3 seconds is returned to the pool.
				if (timeInvisible> 3.0f)
				{
					Reset ();
				}
			}
			else
			{
				timeInvisible = 0;
			}
		}
		myTransform.position = tempPosition;
		}
	}

	public override void Send(BaseVO vo, float difficultyFactor, int xOffset)
	{
		// A mine already in play is not re-sent, and no mine spawns once the guy is dead.
		if(isActive || guy.IsDead())
		{
			return;
		}
		
		seaMineEnemyVO = vo as SeaMineEnemyVO;
		_vo = vo as SeaMineEnemyVO;
		_difficultyFactor = difficultyFactor ; 
		
		if (seaMineEnemyVO == null)
		{
			return;
		}
		
		myTransform.localScale = Vector3.one * seaMineEnemyVO.scaleFactor;
		
		isActive = true;
		
		mCollider.enabled = true;
		
		Vector3 screenCorner = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0, cameraControl.GetPosition().z));
		
		Vector3 temp = myTransform.position;
		
		// Lines the right edge of the scaled sprite up with the screen's right edge, then shifts
		// it by the spawn offset and xOffset; MyUpdate sets y on the next frame.
		temp.x = (screenCorner.x - (mineSprite.width * myTransform.localScale.x * 0.5f)) - EntityBase.screenXOffsetSpawn - xOffset;
		
		
		myTransform.position = temp;
		
		explosionAnimTransform.RotateAroundLocal ( Vector3.forward , UnityEngine.Random.Range( 0 , 359) );
		
		timeInvisible = 0.0f;
		
		myRigidbody.useGravity = false;
	}
	
	public override void Reset()
	{
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.Sleep();
		myTransform.position    = _initialPosition;
		myTransform.localRotation = Quaternion.identity;
		
		animTransform.localPosition = Vector3.zero;
		animTransform.localRotation = Quaternion.identity;
		
		explosionColor = explosionAnim.color;
		explosionColor.a = 1.0f;
		explosionAnim.color = explosionColor;
		
		timeInvisible = 0;
		
		explosionTime = 0;
		
		isActive = false;
		
		fadeExplosion = false;
		
		isDead = false;
		
		lasered = false;
		
		mCollider.enabled = false;
		
		explosionAnim.Stop(false, 0);
		mineSprite.Stop(true, 0);
	}
	
	public override void SetColor( Color color )
	{
		if ( mineSprite.showSprite )
		{
		    myColor = color * seaMineEnemyVO.tint;
			mineSprite.color = myColor;
		}
		
		// Applying the color is also what advances the explosion fade.
		SetExplosionColor();
	}
	
	private void SetExplosionColor()
	{
		if ( explosionAnim.isPlaying || fadeExplosion )
		{
			explosionColor = explosionAnim.color;
			// Fades linearly from 1 to 0 over explosionFadeTime after PlayExplosion. For example,
			// 0.2 s after a 0.5 s blast, alpha is 0.3 / 0.5 = 0.6.
			explosionColor.a = Time.time > explosionTime ? 0.0f : ( explosionTime - Time.time ) / explosionFadeTime ;
			explosionAnim.color = explosionColor;
			
			if (explosionColor.a == 0.0f)
			{
				fadeExplosion = false;
				explosionAnim.Stop (false, 0);
				// An exploded mine only returns to the pool here, so SetColor must keep being
				// called.
				Reset();
			}
		}
	}

	public override bool IsActive()
	{
		return isActive;
	}
	
	
	public void Lasered( Vector3 coinOrigin )
	{
		if(isDead)
		{
			return;
		}
		
		gameManager.IncrementKills();
		
		PlayExplosion ();
		
		SpawnCoin( coinOrigin );
		
		guy.SetLaserKilledMine();
	}
	
	public void HurtGuy()
	{
		if(isDead)
		{
			return;
		}
		
		PlayExplosion();
		
		Vector3 toBoat = boat.GetTransform().position - myTransform.position;
		// Replaces the vertical part with the horizontal distance times explosionYMultiple, so the
		// boat is pushed away from the mine and tilted by that multiple. For example, a boat 30 to
		// the right with multiple 0.5 gives (30, 15, 0), which is normalized and then scaled by
		// explosionForce.
		toBoat.y = Mathf.Abs (toBoat.x) * seaMineEnemyVO.explosionYMultiple;
		toBoat.z = 0;
		
		boat.AddExplosionForce(toBoat.normalized * seaMineEnemyVO.explosionForce);
		
		flash.FadeOutTexture( ScreenFlash.FADE_TEXTURE.TEXTURE_DAMAGE );
		cameraControl.ShakeCamera ();
		guy.TakeDamage (seaMineEnemyVO.attackDamage, "mine");
		
		Vibration.PlayVibration () ;
	}
	
	// Manual call for watch explode all power up ( no damage to guy )
	// for mines that are active
	public bool ManualExplode()
	{
		if ( !isActive || isDead )
		{
			return false;
		}
		
		PlayExplosion () ;
		
		// Returns true only when this call started an explosion, so the caller can tell which
		// mines blew up.
		return true ;
	}
	
	public void PlayExplosion()
	{
		// isDead stays set until Reset and blocks repeat explosions and repeat damage from this
		// mine.
		isDead = true;
		mCollider.enabled = false;
		fadeExplosion = true;
		
		mineSprite.Stop(false, 0);
		
		explosionAnim.Play (0, true);
		
		// Sets the deadline that the fade in SetExplosionColor counts down to.
		explosionTime = Time.time + explosionFadeTime;
		
		sfxManager.PlayMineExplode();
	}
	
	public void SpawnCoin( Vector3 pos )
	{
		popCanManager.SendGroup( pos , seaMineEnemyVO.numSpawnedCoins ) ; 
	}

	// Triggerstay
	public void OnHandleTriggerStay( CollisionData data )
	{
		OnHandleTriggerStay(data.other);
	}

	public void OnHandleTriggerStay (Collider other)
	{
		// Uses flags cached by the last MyUpdate, so contact is ignored while the guy is dead or
		// in the sticky or heart animation.
		if(mUpdateData.guyIsDead || mUpdateData.guyIsStickyAnim || mUpdateData.guyIsHeartAnim)
		{
			return;
		}

		switch((CollisionHelper.CollisionLayer) other.gameObject.layer)
		{
		case CollisionHelper.CollisionLayer.layer_attack:
			// Paddle contact counts only on the strike frame. A whacked mine still hurts the guy
			// unless he is invincible, in which case it just explodes.
			if(mUpdateData.guyIsPaddleWhackBangFrame)
			{
				if(!isDead)
				{
					sfxManager.PlayAttackHitMine();
				}
				
				if(!guy.IsInvincible())
				{
					HurtGuy();
				}
				else
				{
					PlayExplosion();
				}
			}
			break;
		case CollisionHelper.CollisionLayer.layer_guy:
		case CollisionHelper.CollisionLayer.layer_boat:
			// While the guy is invincible, this contact leaves the mine untouched.
			if(!guy.IsInvincible())
			{
				HurtGuy();
			}
			break;
		case CollisionHelper.CollisionLayer.layer_laser:
			// Records only the first hit position; MyUpdate jitters the mine around it until the
			// laser stops.
			if(!lasered)
			{
				lasered = true;
				gotLaseredPos = myTransform.position;
			}
			break;
		}
	}
	
		public override void SetSpriteDepth(int val)
		{
			// Sets only the mine sprite's depth; the explosion keeps the depth set in Start.
			mineSprite.depth = val;
		}
}
