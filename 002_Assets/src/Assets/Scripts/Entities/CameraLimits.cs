/// <summary>
/// Min and max bounds per axis; CameraLogic refreshes the X and Y pairs.
/// </summary>
public class CameraLimits{
		public float minX;
		public float maxX;
		public float minY;
		public float maxY;
		public float minZ;
		public float maxZ;
}
