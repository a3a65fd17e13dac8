/*
 * Animates a front and a back water mesh by moving the z of their original vertices by the sum of
 * two AmbientWaveFE waves. It also scrolls their textures and plays an ambient water sound
 * whenever the surface at either mesh starts rising. Awake finds the two child meshes and spawns
 * the waves, and Start configures them. MyUpdate is not a Unity message and has to be called from
 * elsewhere each frame. GetWaveY and GetWaveNormal give the same combined surface for any x.
 */
using UnityEngine;

public class WaterFE : MonoBehaviour 
{
	[SerializeField]
	AmbientWaveFE wave;
	
	float waveTextureSpeedFactor = 1.0999f;
	float waveTextureSpeedConstantFactor = 0.0001f;
	
	float waveBackTextureSpeedFactor;
	float waveBackTextureSpeedConstantFactor;
	
	/////////////// FRONT WATER STUFF
	Vector3[] baseHeight;
	MeshFilter waveMeshFilter;
	Mesh waveMesh;
	Vector3[] vertices;
	Vector3 vertex;
	
	/////////////// BACK WATER STUFF
	Vector3[] baseHeightBack;
	Vector3[] verticesBack;
	Vector3 vertexBack;
	
	Transform myTransform;
	Material waveMaterial;
	float waveTextureOffset;
	Material waveBackMaterial;
	MeshFilter waveBackMeshFilter;
	Mesh waveBackMesh;
	float waveBackTextureOffset;
	
	AmbientWaveFE wave1;
	AmbientWaveFE wave2;
	
	float frontWaveOffset;
	float backWaveOffset;
	
	bool isFrontWaveClimbing;
	bool isBackWaveClimbing;
	
	float lastFrontWaveY;
	float lastBackWaveY;
	
	SfxManager sfxManager;
	
	
	public void Awake()
	{
		sfxManager = SfxManager.instance;
		
		myTransform = transform;
		
		// The back texture scrolls slower: 1.0999 * 0.85 = 0.934915, and its constant is 0.0001 /
		// 5 = 0.00002.
		waveBackTextureSpeedFactor = waveTextureSpeedFactor * 0.85f;
		waveBackTextureSpeedConstantFactor = waveTextureSpeedConstantFactor / 5f;
		
		Transform waveTransform = transform.Find( "wave" );
		// renderer.material returns an instance for this renderer, so the render queue and offset
		// changes affect only this water.
		waveMaterial = waveTransform.renderer.material;
		waveMaterial.renderQueue = (int)NGUIDepthHelper.RenderQueue.Queue_WaterFront;
		waveMeshFilter = waveTransform.GetComponent<MeshFilter>();
		waveMesh = waveMeshFilter.mesh;
		
		// The child's local x is where the wave height is sampled for the sound triggers.
		frontWaveOffset = waveTransform.localPosition.x;
		
		Transform waveBackTransform = transform.Find( "waveBack" );
		waveBackMaterial = waveBackTransform.renderer.material;
		waveBackMaterial.renderQueue = (int)NGUIDepthHelper.RenderQueue.Queue_WaterBack;
		waveBackMeshFilter = waveBackTransform.GetComponent<MeshFilter>();
		waveBackMesh = waveBackMeshFilter.mesh;
		
		backWaveOffset = waveBackTransform.localPosition.x;
		
		// The back mesh is later indexed using the front mesh's vertex count, so it needs at least
		// as many vertices.
		vertices = new Vector3[ waveMeshFilter.mesh.vertices.Length ];
		vertex = Vector3.zero;
		verticesBack = new Vector3[ waveBackMeshFilter.mesh.vertices.Length ];
		vertexBack = Vector3.zero;
		
		// Two copies of the wave prefab, whose heights are added wherever the surface is sampled.
		wave1 = Instantiate( wave, new Vector3( myTransform.position.x, 0, 0 ), Quaternion.identity ) as AmbientWaveFE;
		wave1.transform.parent = transform;
		wave2 = Instantiate( wave, new Vector3( myTransform.position.x, 0, 0 ), Quaternion.identity ) as AmbientWaveFE;
		wave2.transform.parent = transform;
	}
	
	
	public void Start()
	{
		wave1.SetWave( -2.5f, 0.0042f, 0 );
		wave2.SetWave( -5, 0.012f, 7 );
	}
	
	
	public void MyUpdate()
	{
		// The first call caches the unmodified vertices. Each frame displaces from these, so
		// offsets never accumulate.
		if( baseHeight==null )
		{
			baseHeight = waveMesh.vertices;
			baseHeightBack = waveBackMesh.vertices;
		}
		
		int i;
		int vertsBound;
		float waveY;
		
		// Vertex i and vertex i+half get the same offset, taken from vertex i's x. With 40
		// vertices, vertices 3 and 23 both move by GetWaveY of vertex 3's x.
		vertsBound = (int)( baseHeight.Length * 0.5f );
		for( i=0; i<vertsBound; i++ )
		{
			vertex = baseHeight[i];
			vertexBack = baseHeightBack[i];
			waveY = GetWaveY( baseHeight[i].x );
			vertex.z += waveY;
			// The back mesh copies the front's displaced z but keeps its own x and y.
			vertexBack.z = vertex.z;
			vertices[i] = vertex;
			verticesBack[i] = vertexBack;
			vertex = baseHeight[i+vertsBound];
			vertexBack = baseHeightBack[i+vertsBound];
			vertex.z += waveY;
			vertexBack.z = vertex.z;
			vertices[i+vertsBound] = vertex;
			verticesBack[i+vertsBound] = vertexBack;
		}
		
		waveMesh.vertices = vertices;
		waveMesh.RecalculateNormals();
		waveBackMesh.vertices = verticesBack;
		waveBackMesh.RecalculateNormals();
		
		SetWaveTextureOffset();
		SetWaveBackTextureOffset();
		
		// Subtracting 128 keeps the accumulated offset from growing without bound.
		if( waveTextureOffset>128 )
			waveTextureOffset -= 128;
		
		if( waveBackTextureOffset>128 )
			waveBackTextureOffset -= 128;
		
		// The waves advance after the mesh is rebuilt, so the mesh shows the previous step while
		// the sound checks below use the new one.
		wave1.MyUpdate();
		wave2.MyUpdate();
		
		float frontWaveY = GetCombinedWaveY( frontWaveOffset );
		float backWaveY = GetCombinedWaveY( backWaveOffset );
		
		float waveScale = GetCombinedWaveScale();
		
		// Sound fires only on the frame a point switches to rising. The first argument grows with
		// the combined scale and the second shrinks: a scale of 41 gives min(1, 0.25 + 40 * 0.005)
		// = 0.45 and max(0.5, 1.25 - 0.2) = 1.05.
		if( !isFrontWaveClimbing && frontWaveY>lastFrontWaveY )
		{
			sfxManager.PlayWaterAmbient( Mathf.Min( 1f, 0.25f + (waveScale-1f)* 0.005f ), Mathf.Max( 0.5f, 1.25f - (waveScale-1f)* 0.005f ) );
		}
		
		// The back water uses half the slope for the first argument and caps it at 0.5.
		if( !isBackWaveClimbing && backWaveY>lastBackWaveY )
		{
			sfxManager.PlayWaterAmbient( Mathf.Min( 0.5f, 0.1f + (waveScale-1f)* 0.0025f ), Mathf.Max( 0.5f, 1.25f - (waveScale-1f)* 0.005f ) );
		}
		
		isFrontWaveClimbing = frontWaveY>lastFrontWaveY;
		isBackWaveClimbing = backWaveY>lastBackWaveY;
		
		lastFrontWaveY = frontWaveY;
		lastBackWaveY = backWaveY;
	}
	
	
	public Vector3 GetPosition()
	{
		return myTransform.position;
	}
	
	
	public float GetWaveY( float posX )
	{
		return GetCombinedWaveY( posX );
	}
	
	
	/// <summary>
	/// Forward difference over 0.002 in x. The result is not normalized, and its y is always
	/// -10000.
	/// </summary>
	public Vector3 GetWaveNormal( float posX )
	{
		float waveY = GetCombinedWaveY( posX );
		float nextX = posX + 0.002f;
		float nextWaveY = GetCombinedWaveY( nextX );
		float slope = nextWaveY - waveY;
		Vector3 normal = new Vector3( slope*10000000f, -10000f, 0 );
		return normal;
	}
	
	
	Vector3 GetWaveTangent( float posX )
	{
		float waveY = GetCombinedWaveY( posX );
		float nextX = posX + 0.001f;
		float nextWaveY = GetCombinedWaveY( nextX );
		float slope = nextWaveY - waveY;
		return new Vector3( 10000, slope*10000000f, 0 );
	}
	
	
	float GetCombinedWaveY( float posX )
	{
		float combinedWaveY = 0;
		combinedWaveY += wave1.GetWaveYNew( posX );
		combinedWaveY += wave2.GetWaveYNew( posX );
		return combinedWaveY;
	}
	
	
	float GetCombinedWaveScale()
	{
		float combinedWave = 0;
		combinedWave += wave1.GetWaveScale();
		combinedWave += wave2.GetWaveScale();
		return combinedWave;
	}
	
	
	void SetWaveTextureOffset()
	{
		// Rate per second is (0.0001 + 1.0999 - speed) * 0.05. With a combined speed of 0 that
		// gives 0.055, and any speed above 1.1 reverses the scroll.
		waveTextureOffset += (waveTextureSpeedConstantFactor+waveTextureSpeedFactor - GetCombinedWaveSpeed())*0.05f*Time.smoothDeltaTime;
		waveMaterial.mainTextureOffset = new Vector2( waveTextureOffset, waveMaterial.mainTextureOffset.y );
	}
	
	
	void SetWaveBackTextureOffset()
	{
		waveBackTextureOffset += (waveBackTextureSpeedConstantFactor+waveBackTextureSpeedFactor - GetCombinedWaveSpeed())*0.03f*Time.smoothDeltaTime;
		waveBackMaterial.mainTextureOffset = new Vector2( waveBackTextureOffset, waveBackMaterial.mainTextureOffset.y );
	}
	
	
	public float GetCombinedWaveSpeed()
	{
		// Returns the signed speed of the wave with the larger magnitude. On a tie, wave2's speed
		// is returned.
		if( Mathf.Abs( wave1.waveValues.speed ) > Mathf.Abs( wave2.waveValues.speed ) )
			return wave1.waveValues.speed;
		
		return wave2.waveValues.speed;
	}
}
