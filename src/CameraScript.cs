/*
 * Camera follow for the player car, run in LateUpdate after other movement. SetCameraToPlayer
 * snaps the camera to target plus offSet, starts the focus-image zoom and enables the component.
 * Each frame it switches orthographic size and popup scales when the orientation changes. Then,
 * unless time is paused, it starts track loading as the camera moves forward and eases toward the
 * target on z and x. The focus image grows until its scale passes 300 and is hidden.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    #region Variables

    public float cameraSpeed = 0.02f, playerFocusOutSpeed = 3f;
    public float cameraForwardOffsetLimit = 30f;
    /// <summary>
    /// Limits on the camera-minus-target x distance, checked in LateUpdate.
    /// </summary>
    public float playerLeftOutLimit = 12f, playerRightOutLimit = 11f, playerBackOutLimit = 37f;

    public Transform target;

    public Vector3 offSet, landscapeScale = new Vector3(1.4f, 1.4f, 1.4f), portraitScale = new Vector3(1f, 1f, 1f);

    public GameObject[] inGamePopups;

    public Transform focusImage;

    /// <summary>
    /// The camera z that starts the next track loading. It is first set 10 ahead of the camera and
    /// then 6 ahead each time it is reached.
    /// </summary>
    private float respawnPosition;

    public bool playerFocus;

    public PlayerScript playerScript;
    public GridLoader gridLoader;

    #endregion Variables

    #region Unity Methods

    public void SetCameraToPlayer()
    {
        // For example, a camera at z = 20 triggers the first load at z = 30.
        respawnPosition = transform.localPosition.z + 10f;

        target.gameObject.SetActive(true);
        transform.position = target.position + offSet;
        playerFocus = true;
        enabled = true;
    }

    void LateUpdate()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            // The exact size check acts as a flag: only a change from size 6 rescales the popups,
            // and this happens once per orientation switch.
            if (Camera.main.orthographicSize == 6f)
            {
                Camera.main.orthographicSize = 3.5f;

                for (int i = 0; i < inGamePopups.Length; i++)
                {
                    // Popup 3 and popup 12 get their own scales, and popup 12 is also raised by
                    // 200. The portrait branch puts popup 12 back at the origin.
                    if (i == 3)
                    {
                        inGamePopups[i].transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    }
                    else if (i == 12)
                    {
                        inGamePopups[i].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                        inGamePopups[i].transform.localPosition = new Vector3(0f, 200f, 0f);
                    }
                    else
                    {
                        inGamePopups[i].transform.localScale = landscapeScale;
                    }
                }
            }
        }
        else if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            if (Camera.main.orthographicSize == 3.5f)
            {
                Camera.main.orthographicSize = 6f;

                for (int i = 0; i < inGamePopups.Length; i++)
                {
                    inGamePopups[i].transform.localScale = portraitScale;
                    if (i == 12)
                    {
                        inGamePopups[i].transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                }
            }
        }

        // While paused, only the orientation handling above runs; tracking and the focus zoom are
        // skipped.
        if (Time.timeScale == 0f)
            return;

        if (Global.isGameStart && target != null)
        {
            if (transform.localPosition.z >= respawnPosition)
            {
                respawnPosition = transform.localPosition.z + 6f;
                // Each time respawnPosition is passed, a new repeating LoadTrack call starts after
                // 0.1 s and repeats every 0.15 s.
                gridLoader.InvokeRepeating("LoadTrack", 0.1f, 0.15f);
            }

            // The camera follows on z only while it is less than cameraForwardOffsetLimit ahead of
            // the target, lerping by 1.2 × deltaTime toward target z plus offSet.z.
            if (transform.position.z - target.position.z < cameraForwardOffsetLimit)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, target.position.z + offSet.z), Time.deltaTime * 1.2f);
            }

            // When neither edge flag is set, the camera moves on x at 2 units per second. With the
            // defaults, a distance of 15 is above 12, so it moves toward target.x − 3 × offSet.x.
            // A distance below 11 makes it move toward target.x + 3 × offSet.x.
            if (!playerScript.playerLeftLimitFlag && !playerScript.playerRightLimitFlag)
            {
                if (transform.position.x - target.position.x > playerLeftOutLimit)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x - (offSet.x * 3f), transform.position.y, transform.position.z), Time.deltaTime * 2f);
                }
                else if (transform.position.x - target.position.x < playerRightOutLimit)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x + (offSet.x * 3f), transform.position.y, transform.position.z), Time.deltaTime * 2f);
                }
            }

            // In the tutorial the camera also creeps forward at cameraSpeed units per second.
            if (Global.isTutorial)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + (cameraSpeed * Time.deltaTime));
            }
        }

        if (playerFocus && focusImage != null)
        {
            // The image grows by playerFocusOutSpeed per frame, not per second. For example,
            // starting from 0 with 3, it passes 300 after 101 frames.
            focusImage.localScale = new Vector3(focusImage.localScale.x + playerFocusOutSpeed, focusImage.localScale.y + playerFocusOutSpeed, focusImage.localScale.z + playerFocusOutSpeed);

            if (focusImage.localScale.x > 300f)
            {
                playerFocus = false;
                focusImage.gameObject.SetActive(false);
            }
        }
    }

    #endregion Unity Methods
}
