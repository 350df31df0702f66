/*
 * Drives the selected player car's Animator and its per-car effects. Start reads
 * Global.selectedPlayerCar and Global.playerCarID once. It caches the car's Animator and sets up
 * car-specific audio, repeating calls and props. The Move methods set currentState, and
 * CheckAnimationState turns that state into at most one true movement bool; Update forces idle
 * while the animator is in its hovering state. Each death method first calls CancelInvokeMethod to
 * stop repeating calls and car audio, then starts the screenshot coroutine on captureSscreenShot,
 * then runs extra steps for particular car IDs.
 */
using System.Collections;
using UnityEngine;

public class AnimationHandler : MonoBehaviour
{
  #region Variables

  /// <summary>
  /// These values must equal the IDs stored in Global.playerCarID, because Start and the death
  /// methods switch on them.
  /// </summary>
  private const int SPUICK_BLUE_ID = 0;
  private const int BULLY_BIG_KAHUNA_ID = 1;
  private const int RANGO_RANGER_ID = 2;
  private const int KNOCK_KNOCK_ID = 3;
  private const int IMPALER_JELLO_ID = 4;
  private const int FLOWER_POWER_ID = 5;
  private const int IMPALER_PURPLE_SODA_ID = 6;
  private const int RNAGO_REDHOT_ID = 7;
  private const int BULLY_BEEMER_ID = 8;
  private const int HOMIE_CAR_ID = 9;
  private const int SPUICK_CHROME_ID = 10;
  private const int SELFIE_CAR_ID = 11;
  private const int BULLY_HERB_ID = 12;
  private const int IMPALER_DREAD_RED_ID = 13;
  private const int RANGO_RASTA_ID = 14;

  private const int BULLY_FIRETRUCK_ID = 15;
  private const int EL_MACHO_CAR_ID = 16;
  private const int RANGO_REPTILE_ID = 17;
  private const int IMPALER_MOOSHINE_SYRUP_ID = 18;
  private const int BSOD_CAR_ID = 19;

  private const int WASHING_MACHINE_ID = 20;
  private const int VET_CAR_ID = 21;
  private const int UFO_CAR_ID = 22;

  /// <summary>
  /// CheckAnimationState maps every value except IDLE to one Animator bool; IDLE clears all four
  /// bools.
  /// </summary>
  public enum Animstate
  {
    IDLE,
    FORWARD,
    BACKWARD,
    LEFT,
    RIGHT
  }
  private Animstate currentState;

  private Animator playerAnim;

  // Death flow values.
  public GameObject collisionDeathPatical;

  public Collider playerChildCollider;

  public TrailRenderer suctiondeathTrail;
  public GridLoader gridLoader;
  // Death flow values.
  public ParticleSystem selfihashTagparticle;
  public GameObject[] glitchBSOD;
  public GameObject screenFlash;

  public GameObject dreadRedFlashCone;

  public ParticleSystem[] selfiCarDeathParticles;

  public Animator selfiStand;

  public PlayerScript player;
  public GameObject VetCarShellDrop;
  /// <summary>
  /// Only SuctionDeath sets this, and this class never clears it. While it is true, Update sinks
  /// this object every frame.
  /// </summary>
  private bool isPlay;

  protected Texture2D lastResponseTexture;
  public CaptureScreenShot captureSscreenShot;
  protected string lastResponse = string.Empty;
  #endregion

  #region Unity Methods

  // Use this for initialization
  void Start()
  {
    // Some cars have no Animator, so playerAnim can stay null; every use of it checks for this.
    if (Global.selectedPlayerCar.GetComponent<Animator>() != null)
    {
      playerAnim = Global.selectedPlayerCar.GetComponent<Animator>();
    }

    currentState = Animstate.IDLE;

    // Cars whose ID has no case here get no extra setup.
    switch (Global.playerCarID)
    {
      case BULLY_BIG_KAHUNA_ID:
        {
          // The camera's AudioSource is disabled for this car even when music is off. The car's
          // own source is enabled at 0.3 only when music is on and the car has an AudioSource.
          Camera.main.GetComponent<AudioSource>().enabled = false;
          if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null && Global.isMusicOn)
          {
            Global.selectedPlayerCar.GetComponent<AudioSource>().enabled = true;
            Global.selectedPlayerCar.GetComponent<AudioSource>().volume = 0.3f;
          }
          break;
        }
      case BULLY_BEEMER_ID:
        {
          Camera.main.GetComponent<AudioSource>().enabled = false;
          if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null && Global.isMusicOn)
          {
            Global.selectedPlayerCar.GetComponent<AudioSource>().enabled = true;
            Global.selectedPlayerCar.GetComponent<AudioSource>().volume = 0.3f;
          }
          break;
        }
      case RANGO_RASTA_ID:
        {
          // The source is enabled but set to volume 0, so it stays muted.
          if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null && Global.isMusicOn)
          {
            Global.selectedPlayerCar.GetComponent<AudioSource>().enabled = true;
            Global.selectedPlayerCar.GetComponent<AudioSource>().volume = 0f;
          }
          break;
        }
      case BSOD_CAR_ID:
        {
          // The first call comes after 2 s. The interval is drawn once: the int overload gives 15
          // to 19 because 20 is excluded, and that value stays fixed for the run.
          InvokeRepeating("ShowBSODGlitch", 2f, Random.Range(15, 20));
          break;
        }
      case VET_CAR_ID:
        {
          VetCarShellDrop.SetActive(true);
          break;
        }
      case UFO_CAR_ID:
        {
          // This restarts the car's AudioSource at once and then every 10 to 14 s until
          // CancelInvokeMethod cancels PlayCarSound.
          InvokeRepeating("PlayCarSound", 0.0f, Random.Range(10, 15));
          break;
        }
      case BULLY_FIRETRUCK_ID:
        {
          InvokeRepeating("PlayCarSound", 0.0f, Random.Range(10, 15));
          if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null && Global.isMusicOn)
          {
            // Only the volume is changed here; whether the source is enabled is left as it is.
            Global.selectedPlayerCar.GetComponent<AudioSource>().volume = 0.5f;
          }
          break;
        }
      case IMPALER_DREAD_RED_ID:
        {
          dreadRedFlashCone.SetActive(true);
          if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null && Global.isMusicOn)
          {
            Global.selectedPlayerCar.GetComponent<AudioSource>().enabled = true;
            Global.selectedPlayerCar.GetComponent<AudioSource>().volume = 0f;
          }
          break;
        }
    }
  }

  /// <summary>
  /// This runs through InvokeRepeating by its string name, so renaming it breaks the strings in
  /// Start and CancelInvokeMethod.
  /// </summary>
  private void PlayCarSound()
  {
    Global.selectedPlayerCar.GetComponent<AudioSource>().Play();
  }

  /// <summary>
  /// Shows screenFlash for 0.2 s. CancelInvokeMethod cancels any Invoke of this method by name.
  /// </summary>
  private void ShowScreenFlash()
  {
    StartCoroutine(AnimateScreenFalsh());
  }

  #region Update Method

  // Update is called once per frame
  void Update()
  {
    if (playerAnim != null)
    {
      // Layer 0 is checked. On every frame that state is active, all movement bools are cleared
      // again.
      if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("BMH_Hovering"))
      {
        currentState = Animstate.IDLE;
        CheckAnimationState();
      }
    }

    if (isPlay)
    {
      // The target is always 60 below the current position, so the object keeps sinking rather
      // than settling. For example, at 60 fps t is 2/60, so each frame moves 60 × 2/60 = 2 units
      // down.
      transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y - 60, transform.localPosition.z), 2 * Time.deltaTime);
    }
  }
  #endregion

  /// <summary>
  /// Callers must check playerAnim for null first; CheckAnimationState does this before calling
  /// here.
  /// </summary>
  private void resetanims()
  {
    playerAnim.SetBool("MoveForward", false);
    playerAnim.SetBool("MoveBack", false);
    playerAnim.SetBool("MoveLeft", false);
    playerAnim.SetBool("MoveRight", false);
  }

  /// <summary>
  /// Each call resets all bools and then sets one, so at most one movement bool is true. Cars
  /// without an Animator return here with no effect.
  /// </summary>
  private void CheckAnimationState()
  {
    if (playerAnim == null)
    {
      return;
    }

    switch (currentState)
    {
      case Animstate.IDLE:

        resetanims();
        break;

      case Animstate.FORWARD:

        resetanims();
        playerAnim.SetBool("MoveForward", true);
        break;
      case Animstate.BACKWARD:

        resetanims();
        playerAnim.SetBool("MoveBack", true);
        break;
      case Animstate.LEFT:

        resetanims();
        playerAnim.SetBool("MoveLeft", true);
        break;
      case Animstate.RIGHT:
        resetanims();
        playerAnim.SetBool("MoveRight", true);
        break;
    }
  }

  /// <summary>
  /// The if only skips a redundant assignment. CheckAnimationState runs on every call and rewrites
  /// the Animator bools even when the state is unchanged.
  /// </summary>
  public void MoveForward()
  {
    if (currentState != Animstate.FORWARD)
    {
      currentState = Animstate.FORWARD;
    }

    CheckAnimationState();
  }

  public void MoveBack()
  {
    if (currentState != Animstate.BACKWARD)
    {
      currentState = Animstate.BACKWARD;
    }

    CheckAnimationState();
  }
  public void MoveLeft()
  {
    if (currentState != Animstate.LEFT)
    {
      currentState = Animstate.LEFT;
    }

    CheckAnimationState();
  }
  public void MoveRight()
  {
    if (currentState != Animstate.RIGHT)
    {
      currentState = Animstate.RIGHT;
    }

    CheckAnimationState();
  }

  /// <summary>
  /// true freezes the car's Animator and scales the whole car to 0.88. false re-enables the
  /// Animator and restores scale 1.
  /// </summary>
  public void PlayerSwipeAnimation(bool status)
  {
    if (status)
    {
      if (playerAnim != null)
      {
        playerAnim.enabled = false;
      }

      Global.selectedPlayerCar.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
    }
    else
    {
      if (playerAnim != null)
      {
        playerAnim.enabled = true;
      }

      Global.selectedPlayerCar.transform.localScale = new Vector3(1f, 1f, 1f);
    }
  }

  #region Collision Death Flow

  /// <summary>
  /// The particle is spawned at player.newPos shifted +0.2 on x and +0.4 on z, at a fixed height of
  /// 0.8.
  /// </summary>
  public void CollisionDeath()
  {
    CancelInvokeMethod();
    // The car is hidden for every ID. The selfie and vet cases below show it again.
    Global.selectedPlayerCar.SetActive(false);

    playerChildCollider.enabled = false;

    Instantiate(collisionDeathPatical,
      new Vector3(player.newPos.x + 0.2f, 0.8f, player.newPos.z + 0.4f), Quaternion.identity);

    // CaptureScreenshot waits 0.16 s before rendering into its texture, so effects started below
    // within that time can appear in the capture.
    StartCoroutine(captureSscreenShot.CaptureScreenshot());

    switch (Global.playerCarID)
    {
      case EL_MACHO_CAR_ID:
        {
          // For this car and the UFO car, DestroyObstacles clears all of gridLoader's objects 0.2
          // s after the crash.
          Invoke("DestroyObstacles", 0.2f);
          break;
        }
      case UFO_CAR_ID:
        {
          Invoke("DestroyObstacles", 0.2f);
          break;
        }
      case SELFIE_CAR_ID:
        {
          SelfieCarCollision();
          break;
        }
      case VET_CAR_ID:
        {
          VetCarShellDrop.SetActive(false);
          // The vet car is shown again for 0.7 s, and then VetCarCollision hides it.
          Global.selectedPlayerCar.SetActive(true);
          Invoke("VetCarCollision", 0.7f);

          break;
        }
    }
  }
  /// <summary>
  /// WaitForEndOfFrame lets the frame finish rendering before ReadPixels copies the full screen.
  /// The texture goes to Global.screenImage, and its PNG goes into a new form field named image.
  /// </summary>
  IEnumerator TakeScreenshot()
  {
    yield return new WaitForEndOfFrame();

    int width = Screen.width;
    int height = Screen.height;
    Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
    // Read screen contents into the texture
    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
    tex.Apply();

    Global.screenImage = tex;

    byte[] screenshot = tex.EncodeToPNG();

    yield return new WaitForEndOfFrame();

    Global.deathScreenShot = new WWWForm();
    Global.deathScreenShot.AddBinaryData("image", screenshot, "InteractiveConsole.png");
  }

  #endregion Collision Death Flow

  #region Suction Death Flow

  /// <summary>
  /// Unlike CollisionDeath, the car stays visible. The trail turns on, autodestruct removes the
  /// trail's GameObject once its points fade, isPlay makes Update sink this object, and the car's
  /// Animator is frozen.
  /// </summary>
  public void SuctionDeath()
  {
    CancelInvokeMethod();

    StartCoroutine(captureSscreenShot.CaptureScreenshot());
    suctiondeathTrail.enabled = true;
    suctiondeathTrail.autodestruct = true;
    isPlay = true;

    if (Global.selectedPlayerCar.GetComponent<Animator>() != null)
    {
      Global.selectedPlayerCar.GetComponent<Animator>().enabled = false;
    }

    switch (Global.playerCarID)
    {
      case VET_CAR_ID:
        {
          VetCarShellDrop.SetActive(false);
          break;
        }
      case UFO_CAR_ID:
        {
          CancelInvoke("PlayUFOSound");
          break;
        }
    }
  }
  #endregion Suction Death Flow
  #region camera Death Flow

  /// <summary>
  /// Same as SuctionDeath without the trail or the sinking; the car simply freezes where it is.
  /// </summary>
  public void CameraDeath()
  {
    CancelInvokeMethod();

    StartCoroutine(captureSscreenShot.CaptureScreenshot());
    if (Global.selectedPlayerCar.GetComponent<Animator>() != null)
    {
      Global.selectedPlayerCar.GetComponent<Animator>().enabled = false;
    }

    switch (Global.playerCarID)
    {
      case VET_CAR_ID:
        {
          VetCarShellDrop.SetActive(false);
          break;
        }
      case UFO_CAR_ID:
        {
          CancelInvoke("PlayUFOSound");
          break;
        }
    }
  }
  #endregion camera Death Flow

  #region Special Car - Death Flow

  /// <summary>
  /// Invoked by name 0.7 s after a vet-car collision.
  /// </summary>
  public void VetCarCollision()
  {
    Global.selectedPlayerCar.SetActive(false);
  }

  /// <summary>
  /// The isPlaying check keeps repeated calls from restarting the particle effect.
  /// </summary>
  public void SelfiCarHashTag()
  {
    if (!selfihashTagparticle.isPlaying)
    {
      selfihashTagparticle.Play();
    }
  }

  /// <summary>
  /// Flips Global.selfiCarDeathHashTagFlag on each death so the two effects alternate: true plays
  /// element 0 and sets the flag false, false plays element 1 and sets it true.
  /// selfiCarDeathParticles needs at least two entries.
  /// </summary>
  private void SelfieCarCollision()
  {
    Global.selectedPlayerCar.SetActive(true);
    if (Global.selfiCarDeathHashTagFlag)
    {
      Global.selfiCarDeathHashTagFlag = !Global.selfiCarDeathHashTagFlag;
      selfiCarDeathParticles[0].Play();
    }
    else
    {
      Global.selfiCarDeathHashTagFlag = !Global.selfiCarDeathHashTagFlag;
      selfiCarDeathParticles[1].Play();
    }
    if (playerAnim != null)
    {
      playerAnim.SetBool("Collision", true);
    }
    selfiStand.SetBool("SelfiDeathFlash", true);
  }

  #endregion Special Death Flow Cars

  #region UFO Car - Methods

  /// <summary>
  /// Invoked by name from CollisionDeath.
  /// </summary>
  private void DestroyObstacles()
  {
    gridLoader.DestroyAllObjects();
  }

  #endregion UFO Car - Methods

  #region Co-routine Methods

  private void ShowBSODGlitch()
  {
    StartCoroutine(AnimateBSODScreen());
  }

  // Animate Screen Flash for the Impaler Dread red car
  private IEnumerator AnimateScreenFalsh()
  {
    screenFlash.SetActive(true);
    yield return new WaitForSeconds(0.2f);
    screenFlash.SetActive(false);
  }

  /// <summary>
  /// Shows one random glitch object for 0.5 s. If glitchBSOD is empty, Random.Range(0, 0) returns 0
  /// and indexing throws.
  /// </summary>
  private IEnumerator AnimateBSODScreen()
  {
    // With ints the upper bound is excluded, so any of the glitch objects can be picked.
    int randomGlitchID = Random.Range(0, glitchBSOD.Length);
    glitchBSOD[randomGlitchID].SetActive(true);
    yield return new WaitForSeconds(0.5f);
    glitchBSOD[randomGlitchID].SetActive(false);
  }

  #endregion Co-routine Methods

  #region Cancel Invoke

  /// <summary>
  /// Every death flow calls this first. It cancels the named repeating calls, hides the vet shell
  /// prop and disables the car's AudioSource when there is one.
  /// </summary>
  public void CancelInvokeMethod()
  {
    CancelInvoke("ShowScreenFlash");

    CancelInvoke("PlayCarSound");

    VetCarShellDrop.SetActive(false);
    if (Global.selectedPlayerCar.GetComponent<AudioSource>() != null)
    {
      Global.selectedPlayerCar.GetComponent<AudioSource>().enabled = false;
    }
  }

  #endregion Cancel Invoke

  #endregion
}
