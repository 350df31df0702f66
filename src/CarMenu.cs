/*
 * Car picker entry. Clicking the object reads a car index from its own GameObject name and stores
 * it in Global.purchaseCarId. It hides the play and buy buttons, every Cars_HUD child and every
 * marker, then shows the chosen HUD child and this object's first child.
 */
using UnityEngine;

public class CarMenu : MonoBehaviour
{

    public int carIndex;

    public GameObject Cars_HUD;
    public GameObject carSet;
    public GameObject playButton;
    public GameObject buyButton;
    public GameObject[] markers;

    public UILabel currencyLabel;

    public void OnMouseDown()
    {
        // The name must be an integer such as "4", or int.Parse throws. It then indexes Cars_HUD's
        // children, so it must be below their count.
        carIndex = int.Parse(name);
        Global.purchaseCarId = carIndex;
        playButton.SetActive(false);
        buyButton.SetActive(false);

        for (int i = 0; i < Cars_HUD.transform.childCount; i++)
        {
            Cars_HUD.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < markers.Length; i++)
        {
            markers[i].SetActive(false);
        }

        Cars_HUD.transform.GetChild(carIndex).gameObject.SetActive(true);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
}
