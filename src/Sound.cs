/*
 * Plays sound effects through the one AudioSource on this object, cached in Start; PlayOneShot
 * lets clips overlap instead of cutting each other off.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public AudioClip tapSE;
	public AudioClip printSE;
	public AudioClip depositSE;
	public AudioClip LevelUpSE;
	public AudioClip coinSE;
	public AudioClip openSE;
	public AudioClip closeSE;

	private AudioSource audioSource;

	private void Start()
	{
		// Start must run before any sound method is called.
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void TapSound()
	{
		audioSource.PlayOneShot(tapSE);
	}

	public void PrintSound()
	{
		audioSource.PlayOneShot(printSE);
	}

	public void DepositSound()
	{
		audioSource.PlayOneShot(depositSE);
	}

	public void LevelUpSound()
	{
		audioSource.PlayOneShot(LevelUpSE);
	}

	public void CoinSound()
	{
		audioSource.PlayOneShot(coinSE);
	}

	public void OpenPassbookSound()
	{
		audioSource.PlayOneShot(openSE);
	}

	public void ClosePassbookSound()
	{
		audioSource.PlayOneShot(closeSE);
	}
	
}
