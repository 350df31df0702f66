/*
 * Turns on each chip's Animator after a random delay of 0.1 to 1 s, so copies start out of step.
 */
using UnityEngine;

public class ChipAnimation : MonoBehaviour
{
  private void Start()
  {
    Invoke("StartChipAnimation", Random.Range(0.1f, 1f));
  }

  private void StartChipAnimation()
  {
    GetComponent<Animator>().enabled = true;
  }
}
