/*
 * Trigger handler shared by two objects told apart by their GameObject name, ShakeTiles and
 * CollapseTiles. It does nothing until Global.isGameStart. A track strip entering ShakeTiles
 * starts its Animator and is remembered; if the player's collapse collider enters there, the
 * player is parented to that strip. A strip reaching CollapseTiles loses its Animator, tweens 60
 * units down while rotating and is destroyed. When the player reaches CollapseTiles, its parent
 * chain decides which GameFinish reason is reported.
 */
using UnityEngine;

public class CameraDeathCollapse : MonoBehaviour
{


    /// <summary>
    /// Fields are per instance: only the ShakeTiles object sets shakeObject, and only the
    /// CollapseTiles object sets collapseObject.
    /// </summary>
    private Transform shakeObject;
    private Transform collapseObject;
    public Collider shakeCollier;


    void OnTriggerEnter(Collider strips)
    {

        if (!Global.isGameStart)
            return;

        if (name == "CollapseTiles")
        {
            if (strips.tag == "Strips")
            {
                try
                {
                    collapseObject = strips.transform;
                    // The Animator is destroyed so it can no longer write the strip's transform
                    // while the tweens move it.
                    Destroy(strips.GetComponent<Animator>());
                    TweenPosition tp = strips.GetComponent<TweenPosition>();
                    tp.from = strips.transform.localPosition;
                    tp.to = new Vector3(strips.transform.localPosition.x, strips.transform.localPosition.y - 60f, strips.transform.localPosition.z);

                    tp.enabled = true;
                    strips.GetComponent<TweenRotation>().enabled = true;
					// Destroying the strip after 0.5 s also ends its tweens.
					Destroy(strips.gameObject, 0.5f);
                }
                catch (System.Exception)
                {
                }
            }
            else if (strips.tag == "PlayerCarCollapse")
            {
                try
                {
                    shakeCollier.enabled = false;
                    if (Global.selectedPlayerCar.GetComponent<Animator>() != null)
                    {
                        Global.selectedPlayerCar.GetComponent<Animator>().enabled = false;
                    }
                    // The collider's parent is the car root holding PlayerScript. With no
                    // grandparent, the car rode no strip and CameraSuction is reported. If the
                    // grandparent is the strip last collapsed here, CameraDeath is reported.
                    // Otherwise the car is detached and SuctionDeath is reported.
                    if (strips.transform.parent.parent == null)
                    {
                        strips.transform.parent.GetComponent<PlayerScript>().GameFinish("CameraSuction");
                    }
                    else if (collapseObject == strips.transform.parent.parent)
                    {
                        strips.transform.parent.GetComponent<PlayerScript>().GameFinish("CameraDeath");
                    }
                    else
                    {
                        strips.transform.parent.parent = null;
                        strips.transform.parent.GetComponent<PlayerScript>().GameFinish("SuctionDeath");
                    }

                }
                catch (System.Exception)
                {
                }
            }


        }

        if (name == "ShakeTiles")
        {
            try
            {
                if (strips.tag == "Strips")
                {
                    shakeObject = strips.transform;
                    if(strips.GetComponent<Animator>() != null)
                    strips.GetComponent<Animator>().enabled = true;
                    // Water strips hide their second child when they start shaking.
                    if (strips.name == "water_01(Clone)")
                    {
                        strips.transform.GetChild(1).gameObject.SetActive(false);
                    }
                }
                else if (strips.tag == "PlayerCarCollapse")
                {
                    strips.transform.parent.GetComponent<AudioManager>().PlayAudio("Rumble");
                    // The car root is parented to the last strip that entered ShakeTiles, so it
                    // moves with that strip; CollapseTiles later compares against this parent.
                    strips.transform.parent.parent = shakeObject;
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

}
