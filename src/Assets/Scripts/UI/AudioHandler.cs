using UnityEngine;
using System.Collections;

public class AudioHandler : MonoBehaviour
{
	[SerializeField]
	private AudioSource _AudioSourceRef;
	[SerializeField]
	private float _FadeTime = 1f;

	private float _Volume;

	void Awake()
	{
		if (_AudioSourceRef == null)
		{
			_AudioSourceRef = GetComponent<AudioSource>();
		}
		_Volume = _AudioSourceRef.volume;
	}

	public void FadeOut()
	{
		StopAllCoroutines();
		StartCoroutine(FadeOutVolume());
	}

	/// <summary>
	/// Lowers the volume to nothing over the fade time, then stops the source and gives it its volume back for the next play.
	/// </summary>
	private IEnumerator FadeOutVolume()
	{
		float time = 0f;
		while (time < _FadeTime)
		{
			time += Time.unscaledDeltaTime;
			_AudioSourceRef.volume = Mathf.Lerp(_Volume, 0f, time / _FadeTime);
			yield return null;
		}
		_AudioSourceRef.Stop();
		_AudioSourceRef.volume = _Volume;
	}
}
