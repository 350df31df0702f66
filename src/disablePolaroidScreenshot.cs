using UnityEngine;

public class disablePolaroidScreenshot : MonoBehaviour {

	public AudioSource screenShotAudioSource;
	public AudioClip photo;
	public Transform topPivotPosition; //To be added as inspector property.
	public BoxCollider [] allDeathMenuButtons;
	public UITexture screenshotTexture;
	public CaptureScreenShot captureScreenshotScript;
	public GameObject bgMask;
	public Share shareScript;
	private bool isScreenshotSaved;

	/// <summary>
	/// The back key closes the card and mask and cancels Share's pending invokes.
	/// </summary>
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			disableScreenshot();
			bgMask.SetActive(false);
			shareScript.disableInvokeMethods();
		}
	}

	/// <summary>
	/// Rewinds both tweens and restores the Animator so the next showing starts fresh, and
	/// re-enables the buttons blocked in playPhotoSound.
	/// </summary>
	public void disableScreenshot() {
		gameObject.SetActive(false);
		GetComponent<Animator>().enabled = true;
		GetComponent<TweenPosition>().enabled = false;
		GetComponent<TweenScale>().enabled = false;
		GetComponent<TweenPosition>().ResetToBeginning();
		GetComponent<TweenScale>().ResetToBeginning();
		for( int i = 0 ; i < allDeathMenuButtons.Length ; i++) {
			allDeathMenuButtons[i].enabled = true;
		}
	}

	public void playPhotoSound() {
		if(Global.isSoundOn) {
			screenShotAudioSource.PlayOneShot(photo);
		}

		// The death-menu buttons stay disabled until disableScreenshot runs.
		for( int i = 0 ; i < allDeathMenuButtons.Length ; i++) {
			allDeathMenuButtons[i].enabled = false;
		}
	}

	// Method to call when we have to shift polaroid from center to fb corner.
	public void moveToFacebook () {
		// The Animator goes off first so it does not overwrite the tween's position and scale.
		GetComponent<Animator>().enabled = false;
		GetComponent<TweenScale>().enabled = true;
		GetComponent<TweenPosition>().enabled = true;
		
		// The tween starts from wherever the Animator left the card.
		GetComponent<TweenPosition>().from = transform.localPosition;
		GetComponent<TweenPosition>().to = topPivotPosition.localPosition;
		
		//Disable this gameObject when we reach the facebook position.
		EventDelegate.Add(GetComponent<TweenPosition>().onFinished,disableScreenshot);
	}

	//Method to call to move polaroid to center.
	public void moveToCenter () {
		bgMask.SetActive(true);
		screenshotTexture.mainTexture = Global.screenImage;
		// Fixed card size whatever the capture's resolution.
		screenshotTexture.SetDimensions( 842, 893);
		GetComponent<Animator>().enabled = true;
		gameObject.SetActive(true);
	}
}
