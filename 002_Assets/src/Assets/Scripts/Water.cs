/*
 * Drives a front and a back wave mesh from the sum of two AmbientWave instances cloned from one
 * prefab, and answers height, normal and pushback queries against that same sum. Each MyUpdate
 * displaces mesh vertices from their captured base shape and scrolls both textures by wave and
 * boat speed. It then advances both waves and plays a water sound whenever the height at either
 * mesh's x offset starts rising. SetColor tints both materials from a control transform's scale,
 * blending toward fixed colors while a super state is active. Awake needs the children wave and
 * waveBack and the scene objects Water_Tint_Ctrl and Boat.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	[SerializeField]
	private AmbientWave wave;

	/// <summary>
	/// Undisplaced vertex positions, copied on the first MyUpdate and never changed, so
	/// displacement is always applied to the original shape instead of accumulating frame over
	/// frame.
	/// </summary>
	private Vector3[] baseHeight;
	private MeshFilter waveMeshFilter;
	private Mesh waveMesh; 
	/// <summary>
	/// Write buffer reused every frame, allocated once in Awake to the mesh's vertex count.
	/// </summary>
	private Vector3[] vertices;
	private Vector3 vertex;
	
	private Vector3[] baseHeightBack;
	private Vector3[] verticesBack;
	private Vector3 vertexBack;

	private Transform myTransform;	
	
	private Material waveMaterial;
	private float waveTextureOffset;
	/// <summary>
	/// Static so the back-layer field initializers below can derive their rates from these values.
	/// </summary>
	private static float waveTextureSpeedFactor = 1.0999f;
	private static float waveTextureSpeedConstantFactor = 0.0001f;

	private Material waveBackMaterial;	
	private MeshFilter waveBackMeshFilter;
	private Mesh waveBackMesh; 
	private float waveBackTextureOffset;
	/// <summary>
	/// Works out to 1.0999 × 0.85 ≈ 0.9349 and 0.0001 / 5 = 0.00002.
	/// </summary>
	private float waveBackTextureSpeedFactor = waveTextureSpeedFactor * 0.85f;
	private float waveBackTextureSpeedConstantFactor = waveTextureSpeedConstantFactor / 5.0f;
	
	private AmbientWave wave1;
	private AmbientWave wave2;
	private Boat boat;
	
	private Transform waterTintControl;
	
	private SfxManager sfxManager;
	/// <summary>
	/// Local x positions of the two meshes, used as sample points for the rising-wave sound checks.
	/// </summary>
	private float frontWaveOffset;
	private float backWaveOffset;
	
	/// <summary>
	/// True when the height at that offset rose on the previous frame; a sound plays only on the
	/// frame when rising begins.
	/// </summary>
	private bool isFrontWaveClimbing;
	private bool isBackWaveClimbing;
	
	private float lastFrontWaveY;
	private float lastBackWaveY;
	
	public void Awake()
	{
		sfxManager = SfxManager.instance;

		myTransform = transform;

		Transform waveTransform = transform.Find("wave");
		// Renderer.material and MeshFilter.mesh give per-object instances, so color, offset and
		// vertex changes here affect only this water's meshes.
		waveMaterial = waveTransform.renderer.material;
		waveMeshFilter = waveTransform.GetComponent<MeshFilter>();
		waveMesh = waveMeshFilter.mesh;
		
		frontWaveOffset = waveTransform.localPosition.x;
		
		Transform waveBackTransform = transform.Find("waveBack");
		waveBackMaterial = waveBackTransform.renderer.material;
		waveBackMeshFilter = waveBackTransform.GetComponent<MeshFilter>();
		waveBackMesh = waveBackMeshFilter.mesh;
		
		backWaveOffset = waveBackTransform.localPosition.x;
			
		vertices = new Vector3[waveMeshFilter.mesh.vertices.Length];
		vertex = Vector3.zero;
			
		verticesBack = new Vector3[waveBackMeshFilter.mesh.vertices.Length];
		vertexBack = Vector3.zero;
		
		// Both waves come from the same prefab, placed at the water's x and parented to it, and
		// differ only through later RampTo calls.
		wave1 = Instantiate(wave, new Vector3(myTransform.position.x, 0, 0), Quaternion.identity) as AmbientWave;
		wave1.transform.parent = transform;
			
		wave2 = Instantiate(wave, new Vector3(myTransform.position.x, 0, 0), Quaternion.identity) as AmbientWave;
		wave2.transform.parent = transform;
		
		waterTintControl = GameObject.Find("Water_Tint_Ctrl").transform;
		
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		
		Restart ();
	}

	public void Restart()
	{
		// Only the front texture offset is reset here; the back offset keeps its value.
		waveTextureOffset = 0.0f;
	}
	
	public void MyUpdate(ref UpdateData updateData)
	{
		// Base shapes are captured on the first update, before any displacement has been written.
		if (baseHeight == null)
		{
			baseHeight = waveMesh.vertices;
			baseHeightBack = waveBackMesh.vertices;
		}
		
		// The vertex array is treated as two halves of equal length: vertex i and vertex i + j
		// share one height sampled at vertex i's local x. With an odd count the last buffer entry
		// is never written and keeps its zero value. The back mesh must have at least as many
		// vertices as the front.
		for (int j = (int)(baseHeight.Length * 0.5f), i = 0; i < j; i++)
		{
			vertex = baseHeight[i];
			vertexBack = baseHeightBack[i];		
			
			float posY = GetWaveY (baseHeight[i].x);
			
			vertex.z += posY;
			// The back vertex takes the front's displaced z rather than its own base z plus the
			// offset, so both meshes share one surface profile.
			vertexBack.z = vertex.z;
		
			vertices[i] = vertex;
			verticesBack[i] = vertexBack;
			
			vertex = baseHeight[i + j];
			vertexBack = baseHeightBack[i + j];
						
			vertex.z += posY;
			vertexBack.z = vertex.z;
		
			vertices[i + j] = vertex;
			verticesBack[i + j] = vertexBack;
		}
		
		// Meshes are built from the waves' state of the previous frame, since wave1 and wave2
		// advance only further below.
		waveMesh.vertices = vertices;
		waveMesh.RecalculateNormals();
		
		waveBackMesh.vertices = verticesBack;
		waveBackMesh.RecalculateNormals();
		
		SetWaveTextureOffset();
		SetWaveBackTextureOffset();

		// Subtracting a whole number keeps the offsets bounded and leaves their fractional part
		// unchanged.
		if (waveTextureOffset > 128.0f) {
			waveTextureOffset -= 128.0f;
		} 
		if (waveBackTextureOffset > 128.0f) {
			waveBackTextureOffset -= 128.0f;
		}

		wave1.MyUpdate(ref updateData);
		wave2.MyUpdate(ref updateData);
		
		float frontWaveY = GetCombinedWaveY(frontWaveOffset);
		float backWaveY = GetCombinedWaveY(backWaveOffset);
		float totalScale = GetCombinedWaveScale();
		
		// The sound fires on the frame the height starts to rise. The first argument grows with
		// total scale and is capped at 1, the second shrinks and is floored at 0.5; e.g.
		// totalScale 41 gives 0.45 and 1.05.
		if(!isFrontWaveClimbing && frontWaveY > lastFrontWaveY) {
			sfxManager.PlayWaterAmbient(
				Mathf.Min(1.0f, 0.25f + (totalScale - 1.0f) * 0.005f),
				Mathf.Max(0.5f, 1.25f - (totalScale - 1.0f) * 0.005f)
				);
		}
		
		// The back check uses a smaller first argument, capped at 0.5 and growing half as fast;
		// e.g. totalScale 41 gives 0.2.
		if(!isBackWaveClimbing && backWaveY > lastBackWaveY) {
			sfxManager.PlayWaterAmbient(
				Mathf.Min(0.5f, 0.1f + (totalScale - 1.0f) * 0.0025f),
				Mathf.Max(0.5f, 1.25f - (totalScale - 1.0f) * 0.005f)
				);
		}
		
		isFrontWaveClimbing = frontWaveY > lastFrontWaveY;
		isBackWaveClimbing = backWaveY > lastBackWaveY;
		
		lastFrontWaveY = frontWaveY;
		lastBackWaveY = backWaveY;
	}
	
	public Vector3 GetPosition()
	{
		return myTransform.position;
	}
	
	public float GetWaveY(float posX)
	{
		return GetCombinedWaveY(posX);
	}
	
	public Vector3 GetWaveNormal(float posX)
	{
		// Forward difference over 0.002 units: diff × 10^7 equals slope × 20000, so the vector
		// points along (2 × slope, −1) scaled by 10000 and is not normalized; e.g. slope 0.5 gives
		// (10000, −10000).
		float posY = GetCombinedWaveY(posX);
		float newPosX = posX + 0.002f;
		float newPosY = GetCombinedWaveY(newPosX);
		float diff = newPosY - posY;
		
		Vector3 normal = new Vector3(diff * 10000000, -10000, 0.0f);
		return normal;
	}

	private float GetCombinedWaveY(float posX)
	{
		float posY = 0.0f;
		
		posY += wave1.GetWaveYNew (posX);
		posY += wave2.GetWaveYNew (posX);
		
		return posY;
	}
	
	private float GetCombinedWaveScale()
	{
		return wave1.GetWaveScale() + wave2.GetWaveScale();
	}
	
	public float GetWavePushbackForce(float posX, int direction)
	{
		// Each wave computes its force on its own and the two are added.
		float wavePushBackForce = wave1.GetPushbackForce (posX, direction);
		wavePushBackForce += wave2.GetPushbackForce (posX, direction);
		
		return wavePushBackForce;
	}
	
	public void FillWaveYAndPushback(float posX, int direction, out float pushBackForceResult, out float wavePosY)
	{
		float newWavePushBackForceResult;
		float newWavePosY;
		// wave1 writes straight into the out parameters, then wave2's results are added to them.
		wave1.FillWaveYAndPushback(posX, direction, out pushBackForceResult, out wavePosY);
			
		wave2.FillWaveYAndPushback(posX, direction, out newWavePushBackForceResult, out newWavePosY);
		pushBackForceResult = pushBackForceResult + newWavePushBackForceResult;
		wavePosY = wavePosY + newWavePosY;
	}
	
	public float GetCombinedWaveSpeed()
	{
		// Returns the signed speed of the wave with the larger magnitude; a tie goes to wave2.
		if(Mathf.Abs(wave1.waveValues.speed) > Mathf.Abs(wave2.waveValues.speed)) {
			return wave1.waveValues.speed;
		} else {
			return wave2.waveValues.speed;
		}
	}
	
	private float GetSpeedWave1()
	{
		return wave1.waveValues.speed;
	}
	
	private float GetSpeedWave2()
	{
		return wave2.waveValues.speed;
	}
	
	private float GetWave2Y(float posX)
	{
		return wave2.GetWaveY (posX);
	}

	private void SetAmbientWave1(float speed, float minPerceivedSpeed, float wavelengthFactor, float scale, int shape, float wavePushback)
	{
		// Uses a fixed 0.01 s ramp; at frame times of 0.01 s or more it completes on the second
		// MyUpdate, after the first applies the start values.
		wave1.RampTo (wavelengthFactor, scale, speed, minPerceivedSpeed, 0.01f, wavePushback);
	}
	
	private void SetAmbientWave2(float speed, float minPerceivedSpeed, float wavelengthFactor, float scale, int shape, 
		float rampTime, float wavePushback)
	{
		wave2.RampTo (wavelengthFactor, scale, speed, minPerceivedSpeed, rampTime, wavePushback);
	}
	
	public void ResetAmbientTime1()
	{
		wave1.ResetMyTime();
	}
	
	public void ResetAmbientTime2()
	{
		wave2.ResetMyTime();
	}

	public void RampToWave1(float waveLengthFactor, float scale, float speed, float minPerceivedSpeed, float rampTime, float wavePushback)
	{
		wave1.RampTo (waveLengthFactor, scale, speed, minPerceivedSpeed, rampTime, wavePushback);
	}

	public void RampToWave2(float waveLengthFactor, float scale, float speed, float minPerceivedSpeed, float rampTime, float wavePushback)
	{
		wave2.RampTo (waveLengthFactor, scale, speed, minPerceivedSpeed, rampTime, wavePushback);
	}
	
	private bool IsWave1Reset()
	{
		// Exact-zero test, met after AmbientWave.MyUpdate snaps a nearly flat finished ramp to
		// zero.
		return wave1.waveValues.wavelengthFactor == 0.0f && 
				wave1.waveValues.scale == 0.0f && wave1.waveValues.speed == 0.0f;
	}
	
	private bool IsWave2Reset()
	{
		return wave2.waveValues.wavelengthFactor == 0.0f && 
				wave2.waveValues.scale == 0.0f && wave2.waveValues.speed == 0.0f;
	}

	public void SetColor(ref UpdateData updateData) 
	{
		// The control transform's localScale supplies the base RGB. In super mode each channel,
		// and alpha from 0.25, blends toward the super water colors by superFadeT.
		if (updateData.superActive) {
			SetWaveColor(
				MathS.Lerp(waterTintControl.localScale.x, SuperBase.SUPER_COLOR_WATER.r, updateData.superFadeT), 
				MathS.Lerp(waterTintControl.localScale.y, SuperBase.SUPER_COLOR_WATER.g, updateData.superFadeT), 
				MathS.Lerp(waterTintControl.localScale.z, SuperBase.SUPER_COLOR_WATER.b, updateData.superFadeT), 
				MathS.Lerp(0.25f, SuperBase.SUPER_COLOR_WATER.a, updateData.superFadeT));

			SetWaveBackColor(
				MathS.Lerp(waterTintControl.localScale.x * 0.25f, SuperBase.SUPER_COLOR_WATER_BACK.r, updateData.superFadeT), 
				MathS.Lerp(waterTintControl.localScale.y * 0.25f, SuperBase.SUPER_COLOR_WATER_BACK.g, updateData.superFadeT), 
				MathS.Lerp(waterTintControl.localScale.z * 0.25f, SuperBase.SUPER_COLOR_WATER_BACK.b, updateData.superFadeT), 
				MathS.Lerp(0.678f, SuperBase.SUPER_COLOR_WATER_BACK.a, updateData.superFadeT));
		}
		else {
			SetWaveColor (waterTintControl.localScale.x, waterTintControl.localScale.y, waterTintControl.localScale.z, 0.25f);
			// The back layer uses a quarter of the control RGB with alpha 0.678.
			SetWaveBackColor (waterTintControl.localScale.x * 0.25f, waterTintControl.localScale.y * 0.25f, waterTintControl.localScale.z * 0.25f, 0.678f);
		}
	}

	private void SetWaveColor(float valR, float valG, float valB, float valA)
	{
		waveMaterial.color = new Color (valR, valG, valB, valA);
	}
	
	private void SetWaveBackColor(float valR, float valG, float valB, float valA)
	{
		waveBackMaterial.color = new Color(valR, valG, valB, valA);
	}

	private void SetWaveTextureOffset()
	{
		// Scroll rate per second is (0.0001 + 1.0999 − combined wave speed) × 0.05 − boat speed ×
		// 0.35; e.g. wave speed 0.1 and boat speed 2 give 0.05 − 0.7 = −0.65.
		waveTextureOffset += ((waveTextureSpeedConstantFactor + waveTextureSpeedFactor - GetCombinedWaveSpeed ()) * 0.05f - 
			boat.GetBoatSpeed() * 0.35f) * Time.smoothDeltaTime;
		waveMaterial.mainTextureOffset = new Vector2 (waveTextureOffset, waveMaterial.mainTextureOffset.y);		  
	}
	
	private void SetWaveBackTextureOffset()
	{
		// Multipliers 0.03 and 0.21 are 0.6 of the front's, applied to the back base factors; e.g.
		// zero wave and boat speed give about 0.9349 × 0.03 ≈ 0.028 per second.
		waveBackTextureOffset += ((waveBackTextureSpeedConstantFactor + waveBackTextureSpeedFactor - GetCombinedWaveSpeed ()) * 0.03f - 
			boat.GetBoatSpeed() * 0.21f) * Time.smoothDeltaTime;
		waveBackMaterial.mainTextureOffset = new Vector2 (waveBackTextureOffset, waveBackMaterial.mainTextureOffset.y);
	}
}
