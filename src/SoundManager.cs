/*
 * Plays sounds on two AudioSources that Awake adds to the manager's object. Effects go through one
 * source with PlayOneShot, so several can overlap. Loops go through the other source, which holds
 * one clip at a time, so starting a loop replaces any loop already playing. Clips are loaded by
 * name from Resources/Sounds on every call.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds from Resources/Sounds. Effects play once; the shampoo rub, mask and
/// steam sounds loop until StopInGameLoop.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	private AudioSource effects;
	private AudioSource inGameLoop;

	void Awake ()
	{
		effects = gameObject.AddComponent<AudioSource>();
		inGameLoop = gameObject.AddComponent<AudioSource>();
		inGameLoop.loop = true;
	}

	private void PlayEffect(string clipName)
	{
		effects.PlayOneShot(Resources.Load("Sounds/" + clipName) as AudioClip);
	}

	private void PlayInGameLoop(string clipName)
	{
		// Play starts from the beginning, so calling this again restarts the loop even when the
		// same clip is already playing.
		inGameLoop.clip = Resources.Load("Sounds/" + clipName) as AudioClip;
		inGameLoop.Play();
	}

	public void StopInGameLoop()
	{
		inGameLoop.Stop();
	}

	public void PlayButtonClickSound() { PlayEffect("ButtonClick"); }
	public void PlayPopUpSound() { PlayEffect("PopUp"); }
	public void PlayFeedBackSounds() { PlayEffect("FeedBack"); }
	public void PlaySpaFeedBackSoundTwo() { PlayEffect("SpaFeedBackTwo"); }
	public void PlayFairySelectionInstruction() { PlayEffect("FairySelectionInstruction"); }
	public void PlayShowerInstruction() { PlayEffect("ShowerInstruction"); }
	public void PlayMakeupSceneInstruction() { PlayEffect("MakeupSceneInstruction"); }
	public void PlayDressupSceneInstruction() { PlayEffect("DressupSceneInstruction"); }
	public void PlayShampooRubSound() { PlayInGameLoop("ShampooRub"); }
	public void PlayMaskApplySound() { PlayInGameLoop("MaskApply"); }
	public void PlaySteamSound() { PlayInGameLoop("Steam"); }
}
