/*
 * Samples the spectrum of one AudioSource every frame into two public arrays: channel 0 goes into
 * leftChannel and channel 1 into rightChannel. The last instance to run Awake is exposed through a
 * static accessor.
 */
using UnityEngine;

public class AudioSpectrum :MonoBehaviour {
	
	protected static AudioSpectrum mInstance = null;
	
	public AudioSource audioSource;

	[HideInInspector]
	public float[] leftChannel;
	[HideInInspector]
	public float[] rightChannel;
	
	public int resolution = 64;

	public static AudioSpectrum Instance{
		get { 
			return mInstance; 
		}
	}
	
	void Awake(){
		mInstance = this;
		leftChannel = new float[resolution];
		rightChannel = new float[resolution];
	}

	void Update () {
		// Reallocates when resolution was changed after Awake, so both buffers always match it.
		if(leftChannel == null || leftChannel.Length != resolution){
			leftChannel = new float[resolution];
		}

		if(rightChannel == null || rightChannel.Length != resolution){
			rightChannel = new float[resolution];
		}

		audioSource.GetSpectrumData(leftChannel, 0, FFTWindow.BlackmanHarris);
		audioSource.GetSpectrumData(rightChannel, 1, FFTWindow.BlackmanHarris);
	}
}
