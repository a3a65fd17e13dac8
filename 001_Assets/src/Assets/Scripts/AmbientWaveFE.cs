using UnityEngine;

// One sine wave of the menu's sea (WaterFE adds two): speed, wavelength factor and height, moving with time.
public class AmbientWaveFE : MonoBehaviour
{
	public WaveValues waveValues;

	private float currentSpeed;

	public void SetWave(float speed, float wavelengthFactor, float scale)
	{
		waveValues.speed = speed;
		waveValues.wavelengthFactor = wavelengthFactor;
		waveValues.scale = scale;
	}

	public void MyUpdate()
	{
		currentSpeed += waveValues.speed * Time.smoothDeltaTime;
	}

	public float GetWaveYNew(float posX)
	{
		return waveValues.scale * Mathf.Sin(currentSpeed + posX * waveValues.wavelengthFactor);
	}

	public float GetWaveScale()
	{
		return waveValues.scale;
	}
}
